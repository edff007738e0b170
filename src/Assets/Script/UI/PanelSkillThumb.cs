using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

/// <summary>
/// Shows the focused soldier's skills, at most four, with the description and cost of the chosen
/// skill. It also upgrades the chosen skill by spending badges.
/// </summary>
public class PanelSkillThumb : MonoBehaviour 
{
	// manager levelup reference
	public ManagerLevelup mLevelup;
	// focused soldier
	public Soldier soldier;
	// 4 buttons
	public List<ButtonSkill> buttonSkillList;
	// description text
	public Transform description;
	// highlight
	public Transform highlight;
	// black
	public Transform black;
	// cost text
	public Transform cost;
	// small badge aside the cost
	public Transform badgeSmall;
	// empty thumb for skill button
	public Sprite thumbSkillEmpty;
	// currently selected skill
	public ButtonSkill selectedSkillButton;
	// upgrade button
	public ButtonUpgrade buttonUpgrade;
	// button iap
	public Transform buttonIAP;
	// audio
	public AudioSource audioButton;
	public AudioSource audioUpgrade;
	public AudioSource audioError;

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
	// load new soldier and skills
	public void LoadSoldierAndSkill(Soldier newSoldier)
	{
		// hide the original soldier's sprite renderer
		if (soldier != null)
		{
			// The previous soldier is hidden and set Silent before the swap, so only the new one
			// is shown in Demo state.
			ManagerGeneral.HideSpriteRenderers(soldier.transform);
			soldier.ChangeState(Soldier.State.Silent);
		}
		// hide the highlight and description
		highlight.GetComponent<Image>().enabled = false;
		description.GetComponent<Text>().text = string.Empty;
		// hide the badge and cost
		badgeSmall.GetComponent<Image>().enabled = false;
		cost.GetComponent<Text>().text = string.Empty;
		buttonUpgrade.OnHide();
		buttonIAP.gameObject.SetActive(false);

		if (newSoldier != null)
		{
			// a valid new soldier. then load him, and set him a different state
			soldier = newSoldier;
			soldier.ChangeState(Soldier.State.Demo);
			ManagerGeneral.ShowSpriteRenderers(soldier.transform);
			
			// set teh selected skill null
			selectedSkillButton = null;
			
			// load skill buttons
			for (int i=0; i<4; i++)
			{
				// set empty til index reach skill count
				if (i >= soldier.skillList.Count)
				{
					// set null thumb and hide stars
					buttonSkillList[i].gameObject.GetComponent<Image>().sprite = thumbSkillEmpty;
					// Slots at or past the skill count get the empty thumb. For example, 2 skills
					// leave slots 2 and 3 empty.
					buttonSkillList[i].HideAllStars();
				}
				// load new thumb
				else
				{
					// Only the first four skills are shown, and buttonSkillList needs at least
					// four entries.
					buttonSkillList[i].LoadNewThumb(soldier.skillList[i].GetComponent<Skill>(), true);
					buttonSkillList[i].ShowAllStars();
				}
			}
		}
		// invalid soldier, no skill list. now set all buttons to empty
		else
		{
			// the newSoldier is null. this situation happens when updating canvas holding no soldier	
			// set the soldier null
			soldier = null;
			// set thumb to empty
			foreach (ButtonSkill button in buttonSkillList)
			{
				// With no soldier, every slot is emptied and soldier is cleared.
				button.gameObject.GetComponent<Image>().sprite = thumbSkillEmpty;
				button.HideAllStars();
			}
		}
	}

	// load skill description in text. take button index as parameter
	public void LoadSkillDescription(int buttonIndex)
	{
		// A null soldier or an index past the skill count resets the panel instead of throwing.
		if (soldier != null && buttonIndex < soldier.skillList.Count)
		{
			// calculate the effect of each skill toward the soldier
			soldier.CalculateStats();

			// load the description of skill
			description.GetComponent<Text>().text = soldier.skillList[buttonIndex].GetComponent<Skill>().dscpt;
			// show the buttons by calling OnShow
			buttonUpgrade.OnShow();
			buttonIAP.gameObject.SetActive(true);
			// show the badge and cost. also load cost text
			badgeSmall.GetComponent<Image>().enabled = true;
			// This shows the skill's current cost, the amount the next upgrade spends.
			cost.GetComponent<Text>().text = "Cost: " + soldier.skillList[buttonIndex].GetComponent<Skill>().cost.ToString();

			// if in tutorial, invoke tutorial panel
			if (mLevelup.mGeneral.panelTutorial.isInTutorial)
			{
				// During the tutorial, choosing a skill moves on to the upgrade step.
				mLevelup.mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.UpgradeSkill);
			}
		}
		else
		{
			// otherwise, set the description empty and hide highlight
			highlight.GetComponent<Image>().enabled = false;
			description.GetComponent<Text>().text = string.Empty;
			// also hide badge and cost
			badgeSmall.GetComponent<Image>().enabled = false;
			cost.GetComponent<Text>().text = string.Empty;
			// hide the buttons by calling OnHide for button upgrade, and hide button iap
			buttonUpgrade.OnHide();
			buttonIAP.gameObject.SetActive(false);
		}
	}

	// load skill 1 description
	public void OnButtonClickSkill_1()
	{
		audioButton.Play();
		int buttonIndex = 0;
		LoadSkillDescription(buttonIndex);
		// show highlight when the button is meaningful. otherwise, hide it
		if (soldier != null && buttonIndex < soldier.skillList.Count)
		{
			// This repeats the test in LoadSkillDescription so the highlight and selection match
			// the description shown.
			highlight.GetComponent<Image>().enabled = true;
			// move the highlight to proper position
			Transform buttonTransform = GameObject.Find("ButtonSkill1").GetComponent<Transform>();
			// GameObject.Find sees only active objects. Renaming this button, or having a second
			// object with its name, breaks the lookup.
			highlight.GetComponent<Highlight>().Reposition(buttonTransform.position);
			// set the current selected skill
			selectedSkillButton = buttonTransform.GetComponent<ButtonSkill>();
		}
		else
		{
			// With no selection, a Buy click only plays the button sound.
			selectedSkillButton = null;
			highlight.GetComponent<Image>().enabled = false;
		}
	}

	// load skill 2 description
	public void OnButtonClickSkill_2()
	{
		audioButton.Play();
		int buttonIndex = 1;
		LoadSkillDescription(buttonIndex);
		// show highlight when the button is meaningful. otherwise, hide it
		if (soldier != null && buttonIndex < soldier.skillList.Count)
		{
			highlight.GetComponent<Image>().enabled = true;
			// move the highlight to proper position
			Transform buttonTransform = GameObject.Find("ButtonSkill2").GetComponent<Transform>();
			// Works like skill 1, using the object named ButtonSkill2.
			highlight.GetComponent<Highlight>().Reposition(buttonTransform.position);
			// set the current selected skill
			selectedSkillButton = buttonTransform.GetComponent<ButtonSkill>();
		}
		else
		{
			selectedSkillButton = null;
			highlight.GetComponent<Image>().enabled = false;
		}
	}

	// load skill 3 description
	public void OnButtonClickSkill_3()
	{
		audioButton.Play();
		int buttonIndex = 2;
		LoadSkillDescription(buttonIndex);
		// show highlight when the button is meaningful. otherwise, hide it
		if (soldier != null && buttonIndex < soldier.skillList.Count)
		{
			highlight.GetComponent<Image>().enabled = true;
			// move the highlight to proper position
			Transform buttonTransform = GameObject.Find("ButtonSkill3").GetComponent<Transform>();
			// Works like skill 1, using the object named ButtonSkill3.
			highlight.GetComponent<Highlight>().Reposition(buttonTransform.position);
			// set the current selected skill
			selectedSkillButton = buttonTransform.GetComponent<ButtonSkill>();
		}
		else
		{
			selectedSkillButton = null;
			highlight.GetComponent<Image>().enabled = false;
		}
	}

	// load skill 4 description
	public void OnButtonClickSkill_4()
	{
		audioButton.Play();
		int buttonIndex = 3;
		LoadSkillDescription(buttonIndex);
		// show highlight when the button is meaningful. otherwise, hide it
		if (soldier != null && buttonIndex < soldier.skillList.Count)
		{
			highlight.GetComponent<Image>().enabled = true;
			// move the highlight to proper position
			Transform buttonTransform = GameObject.Find("ButtonSkill4").GetComponent<Transform>();
			// Works like skill 1, using the object named ButtonSkill4.
			highlight.GetComponent<Highlight>().Reposition(buttonTransform.position);
			// set the current selected skill
			selectedSkillButton = buttonTransform.GetComponent<ButtonSkill>();
		}
		else
		{
			selectedSkillButton = null;
			highlight.GetComponent<Image>().enabled = false;
		}
	}

	// the kernel part of upgrading a skill
	// 1. reduce the badge
	// 2. upgrade the selected skill
	// 3. possibly add new text
	// 4. possibly add new star
	public void OnButtonClickBuy()
	{
		// play audio
		audioButton.Play();
		// Nothing is bought until a skill button has been selected.
		if (selectedSkillButton != null)
		{
			// A cost equal to the badge count is allowed and leaves zero badges. The popup and
			// SpendBadge read the cost before Levelup; the cost text is re-read afterwards. Moving
			// Levelup earlier would charge and display the value it leaves.
			if (selectedSkillButton.skill.cost <= mLevelup.mGeneral.numBadge)
			{
				// play audio
				this.audioUpgrade.Play();
				// play pop-up animation at top panel
				mLevelup.mGeneral.panelTop.popupText.GetComponent<PopupText>().OnAppear("-"+selectedSkillButton.skill.cost.ToString()+"              .  ");
				// spend badge
				mLevelup.mGeneral.SpendBadge(selectedSkillButton.skill.cost);
				// upgrade selected skill
				selectedSkillButton.skill.Levelup(true);
				// refresh skill description
				description.GetComponent<Text>().text = selectedSkillButton.skill.dscpt;
				// if it is not at MAX level already, add star
				selectedSkillButton.IncrementStar();
				// refresh new cost
				this.cost.GetComponent<Text>().text = "Cost: " + selectedSkillButton.skill.cost.ToString();
				// if in tutorial, invoke tutorial panel
				if (mLevelup.mGeneral.panelTutorial.isInTutorial)
					mLevelup.mGeneral.panelTutorial.StartTutUpgradeDoneDelayed();
			}
			else
			{
				// not enough badge, skill upgrade refused

				// play audio
				this.audioError.Play();
				// play pop-up animation at top panel
				mLevelup.mGeneral.panelTop.popupText.GetComponent<PopupText>().OnAppear("Not Enough Badges.");
				// show panel not enough but it was chosen to be hided default
				mLevelup.mGeneral.panelDeploy.panelNotEnough.gameObject.SetActive(true);
				// slide in panel not enough
				mLevelup.mGeneral.panelDeploy.panelNotEnough.OnSlideIn();
			}
		}
	}
	#endregion
}
