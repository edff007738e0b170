using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class PanelSoldierThumb : MonoBehaviour 
{
	// manager levelup reference
	public ManagerLevelup mLevelup;
	// 4 buttons
	public List<ButtonSoldierThumb> thumbList;
	public Transform highlight;
	// audio
	public AudioSource audioButton;
	public AudioSource audioWoosh;

	// Use this for initialization
	void Awake () 
	{
	}

	// Use this for initialization
	void Start () 
	{
		GameObject goManager = GameObject.Find("ManagerLevelup");
		mLevelup = goManager.GetComponent<ManagerLevelup>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	#region Command Function
	// check whether or not there is a button deploy owning nothing
	public ButtonDeploy CheckWhetherToDeploy()
	{
		// Returns the first deploy button in the Highlighed state. Null means no slot is waiting
		// for a soldier.
		foreach (Transform button in mLevelup.mGeneral.panelDeploy.buttonList)
		{
			if (button.GetComponent<ButtonDeploy>().state == ButtonDeploy.State.Highlighed)
			{
				return button.GetComponent<ButtonDeploy>();
			}
		}

		return null;
	}

	// called when any of 4 buttons is clicked
	public void OnClick(int index)
	{
		// play audio
		audioButton.Play();
		// first check whether all buttons are taken. if so, no assemble any more
		ButtonDeploy button = CheckWhetherToDeploy();
		// If a slot is waiting, the click assembles this soldier into it. Otherwise it only shows
		// the soldier's skills.
		if (button != null)
		{
			// play audio
			this.audioWoosh.Play();
			// deploy
			button.OnAssemble(thumbList[index].soldier, thumbList[index]);
			// stop popping all thumbs
			foreach (ButtonSoldierThumb one in thumbList)
			{
				// Every thumb stops popping after any one deployment.
				one.StopPopping();
			}
		}
		else
		{
			// load skill thumb
			mLevelup.panelSkillThumb.LoadSoldierAndSkill(thumbList[index].soldier.GetComponent<Soldier>());
			// enable highlight and move it to the right position
			highlight.GetComponent<Image>().enabled = true;
			// The highlight moves onto the clicked thumb, not onto the deploy slot.
			highlight.GetComponent<Highlight>().Reposition(thumbList[index].transform.position);

			// if in the tutorial, invoke tutorial panel
			if(mLevelup.mGeneral.panelTutorial.isInTutorial)
			{
				mLevelup.mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.SelectSkill);
			}
		}
	}
	#endregion
}
