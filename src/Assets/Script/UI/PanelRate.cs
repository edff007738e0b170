using UnityEngine;
using AssemblyCSharp;

public class PanelRate : AnimatedObject
{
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
		base.Awake();
		pInitial = this.transform.position;
		// The panel rests 8 units below its Awake position.
		pFinal = pInitial + new Vector2(0f, -8f);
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
		StartMovingBounce(pInitial, pFinal, 0.5f, true);
		isShowing = true;
		black.gameObject.SetActive(true);
	}
	
	public void OnSlideAway()
	{
		// Unlike the other panels, sliding away never deactivates this object; it stays active at
		// pInitial.
		StartMovingBounce(pFinal, pInitial, 0.5f, true);
		isShowing = false;
		black.gameObject.SetActive(false);
	}
	
	public void onClickRate()
	{
		OnSlideAway();

		// rate us
		WP8CallBack.FireOpenUrlRate(string.Empty);
	}
	#endregion
}
