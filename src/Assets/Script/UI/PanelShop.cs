/*
 * Runs the badge shop dialog, which slides up 8 units and hides itself after closing, in the same
 * way as the other panels. Prices come back asynchronously: OnQueryPrice asks the store about four
 * product IDs, and the static ObtainPriceInfo stores each reply. While the shop is showing, Update
 * copies those prices into the four labels every frame. The purchase buttons send product IDs to
 * the store, using different IDs on Android for the first three items.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class PanelShop : AnimatedObject 
{
	// black band
	public Transform black;
	// position
	public Vector2 pInitial;
	public Vector2 pFinal;
	// indicator of whether or not this dialog is showing
	public bool isShowing;

	// price of each item
	public static string priceItem1;
	public static string priceItem2;
	public static string priceItem3;
	public static string priceItem4;
	// text price
	public Transform textPrice1;
	public Transform textPrice2;
	public Transform textPrice3;
	public Transform textPrice4;

	#region Override Function
	// Use this for initialization
	public override void Awake() 
	{
		base.Awake();
		pInitial = this.transform.position;
		// The position read from the scene is discarded; the slide always starts from (0, -7.88).
		pInitial = new Vector2(0f, -7.88f);
		pFinal = pInitial + new Vector2(0f, 8f);
		isShowing = false;
	}
	
	// Use this for initialization
	public override void Start () 
	{
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () 
	{
		base.Update();
		if (isMoving)
		{
			this.transform.position = new Vector3(pCurrent.x, pCurrent.y, this.transform.position.z);
		}

		// show the price of each item when showing
		if (isShowing)
		{
			// A null price means the store has not replied yet, so a fixed fallback label is shown
			// instead.
			if (priceItem1 != null)
			{
				this.textPrice1.GetComponent<Text>().text = priceItem1;
			}
			else
			{
				this.textPrice1.GetComponent<Text>().text = "0.99 USD";
			}
			if (priceItem2 != null)
			{
				this.textPrice2.GetComponent<Text>().text = priceItem2;
			}
			else
			{
				this.textPrice2.GetComponent<Text>().text = "1.99 USD";
			}
			if (priceItem3 != null)
			{
				this.textPrice3.GetComponent<Text>().text = priceItem3;
			}
			else
			{
				this.textPrice3.GetComponent<Text>().text = "3.49 USD";
			}
			// The fourth item has no fallback, so its label keeps its scene text until a price
			// arrives.
			if (priceItem4 != null)
			{
				this.textPrice4.GetComponent<Text>().text = priceItem4;
			}
		}
	}
	#endregion
	
	// Functions
	#region Command Function
	public void OnSlideIn()
	{
		// This cancels a pending OnHide from an earlier slide-away that would otherwise deactivate
		// the panel during this slide-in.
		CancelInvoke("OnHide");
		StartMovingBounce(pInitial, pFinal, 0.5f, true);
		isShowing = true;
		black.gameObject.SetActive(true);
	}

	public void OnSlideInDelay(float delay)
	{
		Invoke("OnSlideIn", delay);
	}
	
	public void OnSlideAway()
	{
		StartMovingBounce(pFinal, pInitial, 0.5f, true);
		Invoke("OnHide", 0.5f);
		isShowing = false;
		black.gameObject.SetActive(false);
	}

	public void OnHide()
	{
		this.gameObject.SetActive(false);
	}
	
	public void OnShow()
	{
		pInitial = this.transform.position;
		pFinal = pInitial + new Vector2(0f, 8f);
		isShowing = true;
	}
	
	public void OnClickCancel()
	{
		OnSlideAway();
	}

	// query product info
	public void OnQueryPrice()
	{
		WP8CallBack.QueryPrice("6Badge");
		WP8CallBack.QueryPrice("15Badge");
		WP8CallBack.QueryPrice("30Badge");
		WP8CallBack.QueryPrice("60Badge");
	}

	// obtain price info
	public static void ObtainPriceInfo(string productID, string price)
	{
		// Product IDs that don't match any case are ignored and leave all four prices unchanged.
		switch (productID)
		{
		case "6Badge":
			priceItem1 = price;
			break;
		case "15Badge":
			priceItem2 = price;
			break;
		case "30Badge":
			priceItem3 = price;
			break;
		case "60Badge":
			priceItem4 = price;
			break;
		}
	}

	// click button
	public void OnClick_6Badge()
	{
		// On Android the first three items are bought under different product IDs than the ones
		// used for price queries.
		if (ManagerGeneral.isAndroid)
		{
			WP8CallBack.Purchase("badge10");
		}
		else
		{
			WP8CallBack.Purchase("6Badge");
		}
	}

	public void OnClick_15Badge()
	{
		if (ManagerGeneral.isAndroid)
		{
			WP8CallBack.Purchase("badge25");
		}
		else
		{
			WP8CallBack.Purchase("15Badge");
		}
	}

	public void OnClick_30Badge()
	{
		if (ManagerGeneral.isAndroid)
		{
			WP8CallBack.Purchase("badge50");
		}
		else
		{
			WP8CallBack.Purchase("30Badge");
		}
	}

	public void OnClick_60Badge()
	{
		// The 60-badge item uses the same ID on every platform.
		WP8CallBack.Purchase("60Badge");
	}
	#endregion
}
