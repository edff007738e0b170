/*
 * Slides a failure panel down 7.8 units from where it sits in the scene, and back up, using the
 * bouncing move inherited from AnimatedObject. Its two buttons hand control to the shared
 * ManagerGeneral: one returns to the mission screen, the other restarts gameplay.
 */
using UnityEngine;
using AssemblyCSharp;

public class PanelFail : AnimatedObject 
{
	// manager general
	public ManagerGeneral mGeneral;
	public Vector3 pInitial;
	public Vector3 pFinal;

	// Use this for initialization
	public override void Awake ()
	{
		base.Awake();
		GameObject goManager = GameObject.Find("ManagerGeneral");
		mGeneral = goManager.GetComponent<ManagerGeneral>();
		this.pInitial = this.transform.position;
		// For example, a resting y of 5 gives a shown y of -2.8.
		this.pFinal = pInitial - new Vector3(0f, 7.8f, 0f);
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

	#region Command Function
	public void OnSlideIn()
	{
		// A slide requested while a move is still running is dropped, not queued.
		if (!isMoving)
		{
			StartMovingBounce(pInitial, pFinal, 0.5f, true);
		}
	}

	public void OnSlideInDelayed(float delay)
	{
		// Invoke finds the method by its name string, so renaming OnSlideIn would silently break
		// this delayed slide.
		Invoke("OnSlideIn", delay);
	}

	public void OnSlideAway()
	{
		if (!isMoving)
		{
			StartMovingBounce(pFinal, pInitial, 0.5f, true);
		}
	}

	public void OnClickBack()
	{
		OnSlideAway();
		mGeneral.OnChangeState(ManagerGeneral.State.Mission, 1f);
	}

	public void OnClickReplay()
	{
		// Gameplay is reset before the panel starts leaving.
		mGeneral.mGameplay.OnInitialize();
		OnSlideAway();
	}
	#endregion
}
