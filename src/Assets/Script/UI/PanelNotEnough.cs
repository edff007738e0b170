/*
 * A "not enough badges" dialog that rises 8 units into view, turns on a black band behind it, and
 * deactivates itself once it has slid away. Cancel only closes it. Buy More closes it and opens
 * the shop panel after the same half-second delay.
 */
using UnityEngine;
using AssemblyCSharp;

public class PanelNotEnough : AnimatedObject 
{
	// Manager reference
	public ManagerGeneral mGeneral;

	// black band
	public Transform black;
	// position
	public Vector2 pInitial;
	public Vector2 pFinal;
	// indicator of whether or not this dialog is showing
	public bool isShowing;
	#region Override Function
	// Use this for initialization
	public override void Awake() 
	{
		GameObject goManager = GameObject.Find("ManagerGeneral");
		mGeneral = goManager.GetComponent<ManagerGeneral>();

		base.Awake();
		pInitial = this.transform.position;

		// The position just read is overwritten, so the slide always starts from this fixed point
		// (0, -7.88). Only OnShow recomputes the start from the live position.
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
	}
	#endregion

	// Functions
	#region Command Function
	public void OnSlideIn()
	{
		// This clears a pending OnHide left by a recent slide-away, which would otherwise
		// deactivate the panel in the middle of sliding in.
		CancelInvoke("OnHide");
		StartMovingBounce(pInitial, pFinal, 0.5f, true);
		isShowing = true;
		black.gameObject.SetActive(true);
	}
	
	public void OnSlideAway()
	{
		StartMovingBounce(pFinal, pInitial, 0.5f, true);
		// The 0.5 s delay matches the slide duration, so the panel is hidden only after it has
		// moved off.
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
		isShowing = false;
	}
	
	public void OnClickCancel()
	{
		OnSlideAway();
	}

	public void OnClickBuyMore()
	{
		OnSlideAway();

		// show panel shop
		mGeneral.panelDeploy.panelShop.gameObject.SetActive(true);
		// The shop is activated first, and its 0.5 s delay lets this panel finish leaving before
		// the shop arrives.
		mGeneral.panelDeploy.panelShop.OnSlideInDelay(0.5f);
	}
	#endregion
}
