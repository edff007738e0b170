/*
 * A sliding unlock panel. OnSlideIn bounces it up 8 units, shows a dark overlay, and displays the
 * unlock cost of the given deploy button. Cancel or unlock slides it back down and deactivates it
 * after 0.5 s; unlock also unlocks the button and spends its cost in badges.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelUnlock : AnimatedObject
{
	public Transform textCost;
	public Transform black;
	public Transform buttonDeploy;
	public Vector2 pInitial;
	public Vector2 pFinal;
	public bool isShowing;

	public override void Awake()
	{
		base.Awake();
		pInitial = transform.position;

		// The position read from the transform is overwritten, so the panel always moves between y
		// -7.88 and y 0.12.
		pInitial = new Vector2(0f, -7.88f);
		pFinal = pInitial + new Vector2(0f, 8f);
		isShowing = false;

	}

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();

		if(isMoving)
		{
			transform.position = new Vector3(pCurrent.x, pCurrent.y, transform.position.z);
		}
	}

	public void OnSlideIn(Transform buttonDeploy)
	{
		// Cancelling a pending OnHide stops an earlier slide-away from deactivating a panel that
		// has just been reopened.
		CancelInvoke("OnHide");
		StartMovingBounce(pInitial, pFinal, 0.5f);
		isShowing = true;
		black.gameObject.SetActive(true);
		this.buttonDeploy = buttonDeploy;
		textCost.GetComponent<Text>().text = buttonDeploy.GetComponent<ButtonDeploy>().costToUnlock.ToString();
	}

	public void OnSlideAway()
	{
		StartMovingBounce(pFinal, pInitial, 0.5f);
		Invoke("OnHide", 0.5f);
		isShowing = false;
		black.gameObject.SetActive(false);
	}

	public void OnHide()
	{
		gameObject.SetActive(false);
	}

	public void OnClickCancel()
	{
		OnSlideAway();
	}

	public void OnClickUnlock()
	{
		OnSlideAway();
		if(buttonDeploy != null)
		{
			buttonDeploy.GetComponent<ButtonDeploy>().Unlock();
			// The cost spent is read from the same button the panel was opened with.
			buttonDeploy.GetComponent<ButtonDeploy>().panelDeploy.mGeneral.SpendBadge(buttonDeploy.GetComponent<ButtonDeploy>().costToUnlock);
		}
	}

}
