using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

/// <summary>
/// One page of mission buttons. Page panelIndex holds missions panelIndex*24 through
/// panelIndex*24+23.
/// </summary>
public class PanelMission : AnimatedObject 
{
	// manager general
	public ManagerGeneral mGeneral;
	
	// list of mission buttons
	public List<Transform> buttonList;
	// thumbnail for locked and released mission
	public Sprite thumbLocked;
	public Sprite thumbOpen;
	// 24 buttons for each panel
	public int panelIndex;
	// audio button
	public AudioSource audioButton;


	// Use this for initialization
	public override void Awake () 
	{
		base.Awake();
		GameObject goManager = GameObject.Find("ManagerGeneral");
		mGeneral = goManager.GetComponent<ManagerGeneral>();
	}
	
	// Use this for initialization
	public override void Start () 
	{
		base.Start();
		// refresh mission button based on animation status
		RefreshMissionButtonFromRecord();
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
	public void OnMoveLeft()
	{
		// Each page move shifts the panel 12 units sideways over 0.4 s.
		StartMovingBounce(new Vector2(this.transform.position.x, this.transform.position.y), 
		                  new Vector2(this.transform.position.x-12f, this.transform.position.y),
		                  0.4f, true);
	}

	public void OnMoveRight()
	{
		StartMovingBounce(new Vector2(this.transform.position.x, this.transform.position.y), 
		                  new Vector2(this.transform.position.x+12f, this.transform.position.y),
		                  0.4f, true);
	}
	
	public override void OnFinishMoving ()
	{
		base.OnFinishMoving ();
		// Once the move ends, the panel is set exactly to pEnd, keeping its own z.
		this.transform.position = new Vector3(pEnd.x, pEnd.y, this.transform.position.z);
	}

	// refresh all mission buttons according to the record
	public void RefreshMissionButtonFromRecord()
	{
		for (int i=0; i<this.buttonList.Count; i++)
		{
			if (buttonList[i].GetComponent<ButtonMission>().status != ButtonMission.Status.UnReleased)
			{
				// The saved value is the badge count, keyed by global mission index. For example,
				// page 1, button 2 reads "mission26". A missing key gives 0, so the mission is
				// locked.
				int numBadge = PlayerPrefs.GetInt("mission" + (i+panelIndex*24).ToString(), 0);
				buttonList[i].GetComponent<ButtonMission>().numBadge = numBadge;
				if (numBadge == 0)
				{
					// locked
					buttonList[i].GetComponent<ButtonMission>().button.GetComponent<Image>().sprite = thumbLocked;
					buttonList[i].GetComponent<ButtonMission>().text.gameObject.SetActive(false);
					buttonList[i].GetComponent<ButtonMission>().status = ButtonMission.Status.Locked;
				}
				else
				{
					// open
					buttonList[i].GetComponent<ButtonMission>().button.GetComponent<Image>().sprite = thumbOpen;
					buttonList[i].GetComponent<ButtonMission>().text.gameObject.SetActive(true);
					buttonList[i].GetComponent<ButtonMission>().status = ButtonMission.Status.Open;
					// display badges
					for (int j=0; j<numBadge; j++)
					{
						// badgeList must have at least numBadge entries, or a larger stored count
						// throws.
						buttonList[i].GetComponent<ButtonMission>().badgeList[j].gameObject.SetActive(true);
					}
				}
			}
			else
			{
				// An unreleased button only gets the locked look; its status is left as
				// UnReleased.
				buttonList[i].GetComponent<ButtonMission>().button.GetComponent<Image>().sprite = thumbLocked;
				buttonList[i].GetComponent<ButtonMission>().text.gameObject.SetActive(false);
			}
		}
		
		// if this is the first page OR last level on previous page has been cleared, 
		// figure out which is an unlock-able button and set interactable
		if (panelIndex == 0 ||
		    mGeneral.mMission.panelList[panelIndex-1].GetComponent<PanelMission>().buttonList[23].GetComponent<ButtonMission>().numBadge > 0)
		{
			// This runs only on page 0, or when button 23 of the previous page has a badge. That
			// previous page must have at least 24 buttons.
			for (int i=0; i<buttonList.Count; i++)
			{
				// Only the first released button with no badges is opened, then the loop stops.
				// This is how clearing a mission unlocks exactly the next one.
				if (buttonList[i].GetComponent<ButtonMission>().status != ButtonMission.Status.UnReleased &&
				    buttonList[i].GetComponent<ButtonMission>().numBadge == 0)
				{
					// released
					buttonList[i].GetComponent<ButtonMission>().button.GetComponent<Image>().sprite = thumbOpen;
					buttonList[i].GetComponent<ButtonMission>().text.gameObject.SetActive(true);
					buttonList[i].GetComponent<ButtonMission>().status = ButtonMission.Status.Open;
					
					// invoke rate panel
					if (i==3 || i==10)
					{
						// The rate panel appears whenever the newly opened button sits at index 3
						// or 10 on any page.
						mGeneral.mMission.panelRate.OnSlideIn();
					}
					
					break;
				}
			}
		}
	}
	
	public void OnClickButtonMission(int index)
	{
		audioButton.Play();
		// index is the global mission index, so the page offset is removed. For example, index 30
		// on page 1 is button 6.
		if (buttonList[index-(panelIndex*24)].GetComponent<ButtonMission>().status == ButtonMission.Status.Open)
		{
			// update the index
			mGeneral.iMission = index;
			
			// close the door
			mGeneral.OnCloseDoor();
			
			// load new level
			mGeneral.OnChangeState(ManagerGeneral.State.Levelup, 2f);
		}
	}
	#endregion
}
