using UnityEngine;
using AssemblyCSharp;

public class PanelNewSoldier : AnimatedObject 
{
	public Transform soldier;
	public Transform textDes;
	public Transform textPara;
	public Transform textSpecial;
	// black band
	public Transform black;
	// position
	public Vector2 pInitial;
	public Vector2 pFinal;
	// indicator of whether or not this dialog is showing
	public bool isShowing;

	// audio
	public AudioSource audioSlide;

	// Override all functions
	#region Override Function
	// Use this for initialization
	public override void Awake() 
	{
		base.Awake();
		pInitial = this.transform.position;
		// The panel rests 7 units below its Awake position.
		pFinal = pInitial + new Vector2(0f, -7f);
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

		// play audio
		audioSlide.Play();
	}
	
	public void OnSlideAway()
	{
		StartMovingBounce(pFinal, pInitial, 0.5f, true);
		// OnHide runs after 0.5 s, the same as the slide length, so the panel deactivates once it
		// is back.
		Invoke("OnHide", 0.5f);
		isShowing = false;
		black.gameObject.SetActive(false);

		// play audio
		audioSlide.Play();
	}

	public void OnHide()
	{
		// The displayed soldier is destroyed every time the panel hides, so soldier must be
		// reassigned before the next showing.
		GameObject.Destroy(soldier.gameObject);
		this.gameObject.SetActive(false);
	}
	#endregion
}
