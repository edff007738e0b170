/*
 * Remove button that pops up 0.9 units above its starting height over the highlighted deploy slot,
 * stays up for 2 s unless clicked, then slides back down. Clicking it empties that slot through
 * ButtonDeploy.OnRemove. yOriginal is read once in Awake, so the button's resting height must be
 * in place by then.
 */
using UnityEngine;

public class ButtonDeployRemove : AnimatedObject {
	
	public PanelDeploy panelDeploy;
	
	public Transform buttonDeployHighlighed;
	
	public float yOriginal;
	public float yFinal;
	
	public bool isUp;
	public float t0Up;

	public override void Awake()
	{
		base.Awake();

		GameObject objPanelDeploy = GameObject.Find("PanelDeploy");
		panelDeploy = objPanelDeploy.GetComponent<PanelDeploy>();

		Initialize();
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
		
		if(isUp)
		{
			// Auto-dismiss two seconds after OnPopup.
			if(Time.time - t0Up > 2.0f)
			{
				OnPopdown();
			}
		}
	}
	
	public override void OnFinishMoving()
	{
		base.OnFinishMoving();
		// Applies pEnd directly, because the isMoving branch above no longer runs once the base
		// has finished the move.
		transform.position = new Vector3(pEnd.x, pEnd.y, transform.position.z);
	}
	
	public void OnClick()
	{
		buttonDeployHighlighed.GetComponent<ButtonDeploy>().OnRemove();
		
		OnPopdown();
	}
	
	public void Initialize()
	{
		yOriginal = transform.position.y;
		yFinal = yOriginal + 0.9f;
		isUp = false;
	}
	
	public void OnPopup()
	{
		isUp = true;
		
		StartMovingBounce(new Vector2(buttonDeployHighlighed.position.x, yOriginal),
			new Vector2(buttonDeployHighlighed.position.x, yFinal), 0.2f, true);
		
		t0Up = Time.time;
	}
	
	public void OnPopdown()
	{
		// The guard makes repeated calls, such as the click followed by the timeout, start the
		// slide down only once.
		if(isUp)
		{
			isUp = false;
			
			// Starts from the current x and lands under the slot's x at the resting height.
			StartMoving(new Vector2(transform.position.x, yFinal),
				new Vector2(buttonDeployHighlighed.transform.position.x, yOriginal), 0.2f, true);
		}
	}
}
