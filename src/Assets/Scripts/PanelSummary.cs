/*
 * Shows an end-of-mission summary panel that slides from its start position 7.8 units down and
 * back, using AnimatedObject's bounce movement. Badges appear one at a time after the slide. The
 * Next and Replay buttons route play back through ManagerGeneral.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelSummary : AnimatedObject 
{
	public ManagerGeneral mGeneral;
	public Transform text;
	public Vector3 pInitial;
	public Vector3 pFinal;
	
	public List<Transform> badgeList;
	public int numBadgeAwarded = 3;

	public override void Awake()
	{
		base.Awake ();

		GameObject tGeneral = GameObject.Find ("ManagerGeneral");
		this.mGeneral = tGeneral.GetComponent<ManagerGeneral> ();

		this.pInitial = new Vector3(transform.position.x,transform.position.y,transform.position.z);
		this.pFinal = new Vector3(this.pInitial.x,this.pInitial.y-7.8f,this.pInitial.z);
	}

	// Use this for initialization
	public override void Start () 
	{
		base.Start ();
	}

	// Update is called once per frame
	public override void Update () 
	{
		base.Update ();
		
		if(this.isMoving)
		{
			// Copies only x and y from the animated pCurrent and keeps this object's own z.
			this.transform.position = new Vector3(this.pCurrent.x,this.pCurrent.y,this.transform.position.z);
		}
	}

	public void OnSlideIn()
	{		
		if(!this.isMoving)
		{
			this.StartMovingBounce(this.pInitial,this.pFinal,0.5f,true);
			// Schedules one badge reveal per awarded badge. With the default of 3, they fire at 1,
			// 1.3 and 1.6 seconds.
			for(int i = 0; i < this.numBadgeAwarded; i++)
			{
				Invoke("OnShowNextBadge",1f+i*0.3f);
			}
		}
	}	

	public void OnSlideInDelayed(float delay)
	{
		Invoke("OnSlideIn",delay);
	}

	public void OnSlideAway()
	{
		// Slides back when idle, or when the current movement is heading to pFinal (an interrupted
		// slide-in). The comparison casts to Vector2, so z is ignored.
		if(!this.isMoving || this.pEnd == (Vector2)this.pFinal)
		{
			this.StartMovingBounce(this.pFinal,this.pInitial,0.5f,true);
		}		
		// Cancels reveals still pending from OnSlideIn so badges don't pop up on a panel that is
		// leaving.
		CancelInvoke("OnShowNextBadge");
		this.OnHideBadges();
	}

	public void OnShowNextBadge()
	{
		// Reveals the first badge whose Image is disabled. Once all are shown, the call does
		// nothing.
		for(int i = 0; i < badgeList.Count; i++)
		{
			if(badgeList[i].GetComponent<Image>().enabled == false)
			{
				badgeList[i].GetComponent<Image>().enabled = true;								
				badgeList[i].GetComponent<BadgeLarge>().OnAppear(1f,1f,0.3f);
				break;
			}
		}
	}

	public void SetText(string txt)
	{
		this.text.GetComponent<Text>().text = txt;			
	}

	public void OnHideBadges()
	{
		foreach(Transform badge in badgeList)
		{
			badge.GetComponent<Image>().enabled = false;
		}
	}

	public void OnClickNext()
	{
		this.OnSlideAway();
		// The first mission (iMission 0) leads to the level-up state and advances iMission. Every
		// later mission leads to the Mission state.
		if(this.mGeneral.iMission == 0)
		{
			mGeneral.OnChangeState(ManagerGeneral.State.Levelup,1f);
			this.mGeneral.iMission ++;
		}
		else{
			this.mGeneral.OnChangeState(ManagerGeneral.State.Mission,1f);
		}
	}

	public void OnClickReplay()
	{
		this.mGeneral.mGameplay.OnInitialize();
		OnHideBadges();
		OnSlideAway();
	}
}
