/*
 * Runs the in-game tutorials as a state machine over Step. Awake loads which tutorials are already
 * finished from PlayerPrefs. Update polls ManagerGeneral's state and mission index to start a
 * tutorial and to leave the timed wait steps, and OnClick advances the tap-through narration
 * steps. Every transition goes through StartTutorial, which first calls OnShow (overlay on, game
 * paused) and then sets up the arrow, dimming overlay and text for the new step. Finishing steps
 * save a PlayerPrefs flag and call OnHide, which clears isInTutorial so Update can start the next
 * tutorial when its mission comes up.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTutorial : MonoBehaviour {
	/// <summary>
	/// Steps grouped by tutorial: the gameplay intro, the levelup tutorial, retreat, sub machine
	/// gun and a free-text message. The levelup tutorial also starts from InitialWait and branches
	/// on game state in Update. A step only gets its behaviour from StartTutorial's switch, so a
	/// new value needs a case there and, if tapping should advance it, one in OnClick.
	/// </summary>
	public enum Step {
		InitialWait,
		Intro,
		YourOrder,
		LetsStart,
		SelectSoldierThumb,
		DeployToSpot,
		CompleteIntro,

		LetsStartSecond,
		SelectSoldierThumbSecond,
		DeployToSpotSecond,
		PromptToReload,
		ClickToReload,
		CompleteTutGameplay,
		PickUpGoldDelay,
		PickUpGold,
		PickZombieTarget,
		PickGanmanTarget,
		IntroLevelup,
		LetsUpgrade,
		SelectSoldierUpgrade,
		SelectSkill,
		UpgradeSkill,
		UpgradeDone,
		Assemble,
		StartBattle,
		CompleteTutLevelup,

		InitialWaitRetreat,
		IntroRetreat,
		InstructionRetreat,
		BenefitRetreat,
		CompleteRetreat,

		LetsDeploySubM,
		ClickToDeploySubM,
		SelectSubM,
		CompleteSubM,

		CustomizedMessage
	}
	/// <summary>
	/// Found by name in Awake, so any inspector assignment is overwritten.
	/// </summary>
	public ManagerGeneral mGeneral;
	public TextTutorial textTutorial;
	public Transform black;
	public Transform arrow;
	public Transform textTap;
	/// <summary>
	/// True while a step is active; Update only looks for a tutorial to start while this is false.
	/// </summary>
	public bool isInTutorial;
	/// <summary>
	/// Loaded from PlayerPrefs in Awake and set again by the finishing steps, so a finished
	/// tutorial is not started again in this session either.
	/// </summary>
	public bool isCompleteIntro;
	public bool isCompleteLevelup;
	public bool isCompleteRetreat;
	/// <summary>
	/// Time.time when the current wait began; with tWait it times InitialWait, InitialWaitRetreat
	/// and CompleteIntro in Update.
	/// </summary>
	public float t0Wait;
	public float tWait;
	public AudioSource audioZombie;

	public Step step;
	public void Awake() {
		GameObject oGeneral = GameObject.Find ("ManagerGeneral");
		mGeneral = oGeneral.GetComponent<ManagerGeneral> ();
		isInTutorial = false;
		// Only the exact string FALSE, or a missing key read as that default, leaves a tutorial
		// unfinished; any other stored value marks it complete.
		string complete = PlayerPrefs.GetString("CompleteIntro", "FALSE");
		if (complete == "FALSE") {
			isCompleteIntro = false;
		} else{
			isCompleteIntro = true;
		}

		complete = PlayerPrefs.GetString("CompleteLevelup", "FALSE");
		if (complete == "FALSE") {
			isCompleteLevelup = false;
		} else{
			isCompleteLevelup = true;
		}

		complete = PlayerPrefs.GetString("CompleteRetreat", "FALSE");
		if (complete == "FALSE") {
			isCompleteRetreat = false;
		} else{
			isCompleteRetreat = true;
		}

		// Only a starting value: each wait step sets its own tWait before Update reads it.
		tWait = 4;
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The three start checks need different mission indexes (0, 1, 2), so at most one fires in
		// a frame, and each completion flag keeps a finished tutorial from restarting.
		if (!isInTutorial) {

			if(mGeneral.state == ManagerGeneral.State.Gameplay && mGeneral.iMission == 0 && !isCompleteIntro){
				StartTutorial (Step.InitialWait);
			}

			if( mGeneral.state == ManagerGeneral.State.Levelup && mGeneral.iMission == 1 && !isCompleteLevelup)
			{
				StartTutorial(Step.InitialWait);
			}

			if(mGeneral.state == ManagerGeneral.State.Gameplay && mGeneral.iMission == 2 && !isCompleteRetreat)
			{
				StartTutorial(Step.InitialWaitRetreat);
			}
			
		} else {
			// InitialWait is shared by the intro and levelup tutorials, and the current game state
			// picks which one follows. With the tWait of 3 set in StartTutorial, a wait begun at
			// Time.time 10 ends on the first frame after 13.
			if(step == Step.InitialWait && (Time.time-t0Wait) > tWait ) {
				if(mGeneral.state == ManagerGeneral.State.Gameplay) {
					StartTutorial (Step.Intro);
				}else if(mGeneral.state == ManagerGeneral.State.Levelup) {
					StartTutorial(Step.IntroLevelup);
				}
			}

			// Leaves the retreat wait only while in Gameplay state; otherwise the step stays
			// pending until the state returns.
			if(step == Step.InitialWaitRetreat && (Time.time - t0Wait) > tWait && mGeneral.state == ManagerGeneral.State.Gameplay)
			{
				StartTutorial( Step.IntroRetreat);
			}

			// CompleteIntro keeps isInTutorial true so this check runs. After 4 seconds, fewer
			// than two units in soldierLists[0] sends the player through the second deployment
			// prompts; otherwise the intro tutorial ends.
			if(step == Step.CompleteIntro && (mGeneral.state == ManagerGeneral.State.Gameplay) && (Time.time - t0Wait > tWait)) {
				if(mGeneral.mGameplay.soldierLists[0].Count < 2) {
					StartTutorial(Step.LetsStartSecond);
				}else{
					StartTutorial(Step.CompleteTutGameplay);
				}
			}


		}
	}

	/// <summary>
	/// Starts the wait at once; the delay is the 3-second InitialWait timer polled in Update.
	/// </summary>
	public void StartFirstTutorialDelayed() {
		StartTutorial (Step.InitialWait);

	}
	public void StartTutUpgradeDoneDelayed() {
		// Invoke finds the method by its name string, so renaming StartTutUpgradeDone breaks this
		// without a compile error.
		Invoke("StartTutUpgradeDone", 1f);
	}
	public void StartTutUpgradeDone() {
		StartTutorial (Step.UpgradeDone);
	}
	/// <summary>
	/// Sets the step and its visuals. OnShow runs first for every step, so the overlay and text are
	/// on and the game is paused; steps that must not block play switch these off or unpause below.
	/// Steps missing from OnClick only change when this method is called again with another step.
	/// </summary>
	public void StartTutorial(Step iStep) {
		OnShow ();
		step = iStep;
		switch (step) {
		case Step.InitialWait:
			// Undoes OnShow's pause at once so play continues during the wait; the overlay is
			// active but fully transparent.
			mGeneral.mGameplay.UnPauseGameDelay (0);
			tWait = 3;
			t0Wait = Time.time;
			isInTutorial = true;
			// A higher sortingOrder draws this canvas over canvases with a lower order; steps set
			// 0, 2 or 4.
			GetComponent<Canvas> ().sortingOrder = 2;
			textTutorial.GetComponent<Text>().text = string.Empty;
			black.gameObject.SetActive(true);
			black.GetComponent<Image> ().color = new Color (0, 0, 0, 0);
			break;
		case Step.Intro:
			audioZombie.Play();
			GetComponent<Canvas> ().sortingOrder = 2;
			textTutorial.GetComponent<Text>().text = "The small town of 'Zomberg' is hit by a zombie outbreak. ";
			textTutorial.OnAppear(1, 1, 0.2f);
			black.GetComponent<Image> ().color = new Color (0, 0, 0, 0.7f);
			textTap.gameObject.SetActive(true);
			break;
		case Step.YourOrder:
			GetComponent<Canvas> ().sortingOrder = 2;
			textTutorial.GetComponent<Text>().text = "Captain, your order is clear: Defend the town and stop the zombie hordes.";
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.LetsStart:
			GetComponent<Canvas> ().sortingOrder = 2;
			textTutorial.GetComponent<Text>().text = "Now let's start deploying gunmen.";
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.SelectSoldierThumb:
			GetComponent<Canvas> ().sortingOrder = 0;
			arrow.gameObject.SetActive(true);
			// Fixed local pose for the arrow, tied to the layout it points at;
			// SelectSoldierThumbSecond repeats the same values.
			arrow.localPosition = new Vector3(-473, -281.6f, 1.32f);
			arrow.localEulerAngles = new Vector3(0, 0, -0);
			arrow.localScale = new Vector3(0.01f, 0.01f, 1);
			textTutorial.GetComponent<Text>().text = "Select Rifleman below.";
			textTutorial.OnAppear(1, 1, 0.2f);
			textTap.gameObject.SetActive(false);
			break;
		case Step.DeployToSpot:
			GetComponent<Canvas> ().sortingOrder = 0;
			black.gameObject.SetActive(false);
			arrow.gameObject.SetActive(false);
			// Relative move: each entry to this step shifts the text another 1.5 units down, until
			// CompleteIntro sets an absolute local position.
			textTutorial.transform.position += new Vector3(0, -1.5f, 0);
			textTutorial.GetComponent<Text>().text = "Deploy Rifleman to battle.";
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.PromptToReload:
			GetComponent<Canvas> ().sortingOrder = 0;
			black.gameObject.SetActive(false);
			arrow.gameObject.SetActive(false);
			textTutorial.gameObject.SetActive(false);
			// Hides all hints and resumes play after 0.3 seconds, while isInTutorial stays true
			// from OnShow.
			mGeneral.mGameplay.UnPauseGameDelay (0.3f);
			break;
		case Step.ClickToReload:
			GetComponent<Canvas> ().sortingOrder = 0;
			black.gameObject.SetActive(false);
			arrow.gameObject.SetActive(true);
			arrow.localEulerAngles = new Vector3(0, 0, 42);
			textTutorial.gameObject.SetActive(true);
			// Each soldier waiting to reload moves the arrow, so with several the last in the list
			// wins; with none the arrow keeps its previous position.
			foreach (Transform soldier in mGeneral.mGameplay.soldierLists[0]) {
				if (soldier.GetComponent<Soldier>().isWaitingToReload) {
					arrow.position = soldier.position + new Vector3 (-1.2f, 1.2f, 0.0f);
					arrow.localScale = new Vector3 (0.006f, 0.006f, 1.0f);
					// Text goes 0.5 right of the soldier at a fixed height of 1, keeping its own
					// z.
					textTutorial.transform.position = new Vector3 (soldier.position.x + 0.5f, 1.0f, textTutorial.transform.position.z);

				}
			}
			textTutorial.GetComponent<Text>().text = "Click to reload";
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.PickUpGoldDelay:
			GetComponent<Canvas> ().sortingOrder = 0;
			black.gameObject.SetActive(false);
			arrow.gameObject.SetActive(false);
			textTutorial.gameObject.SetActive(false);
			mGeneral.mGameplay.UnPauseGameDelay (0.3f);
			break;
		case Step.PickUpGold:
			GetComponent<Canvas> ().sortingOrder = 0;
			black.gameObject.SetActive(false);
			arrow.gameObject.SetActive(true);
			arrow.localEulerAngles = new Vector3(0, 0, 42);
			textTutorial.gameObject.SetActive(true);
			// Needs at least one entry in goldList; the arrow points at the first one, offset up
			// and to the left.
			arrow.position = mGeneral.mGameplay.goldList[0].position + new Vector3 (-0.6f, 0.6f, 0.0f);
			arrow.localScale = new Vector3 (0.006f, 0.006f, 1.0f);
			textTutorial.transform.position = new Vector3 (mGeneral.mGameplay.goldList[0].position.x + 0.5f, 1.0f, textTutorial.transform.position.z);
			textTutorial.GetComponent<Text>().text = "Collect gold";
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.PickZombieTarget:
			GetComponent<Canvas> ().sortingOrder = 0;
			textTutorial.gameObject.SetActive(true);
			textTutorial.GetComponent<Text>().text = "Pick Zombie Targets";
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.PickGanmanTarget:
			GetComponent<Canvas> ().sortingOrder = 0;
			textTutorial.gameObject.SetActive(true);
			textTutorial.GetComponent<Text>().text = "Pick a Gunman";
			textTutorial.transform.localPosition = new Vector3(-467.5f, -278.3f, -2.0f);
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.CompleteIntro:
			// The flag is saved here, so after a restart from this point the intro is skipped even
			// if the second deployment prompts never finished.
			PlayerPrefs.SetString("CompleteIntro", "TRUE");
			textTutorial.transform.localPosition = new Vector3(-467.5f, -279.2f, 1.32f);
			arrow.localScale = new Vector3 (0.01f, 0.01f, 1.0f);
			isCompleteIntro = true;
			// OnHide clears isInTutorial, so it is set back to true afterwards to keep Update's
			// CompleteIntro check running on a 4-second timer.
			OnHide();
			isInTutorial = true;
			tWait = 4;
			t0Wait = Time.time;
			break;
		case Step.LetsStartSecond:
			GetComponent<Canvas> ().sortingOrder = 2;
			textTutorial.GetComponent<Text>().text = "Now let's send more men to the field.";
			textTap.gameObject.SetActive(true);
			break;
		case Step.SelectSoldierThumbSecond:
			GetComponent<Canvas> ().sortingOrder = 0;
			arrow.gameObject.SetActive(true);
			arrow.localPosition = new Vector3(-473, -281.6f, 1.32f);
			arrow.localEulerAngles = new Vector3(0, 0, -0);
			arrow.localScale = new Vector3(0.01f, 0.01f, 1);
			textTutorial.GetComponent<Text>().text = "Select Rifleman below.";
			textTutorial.OnAppear(1, 1, 0.2f);
			textTap.gameObject.SetActive(false);
			break;
		case Step.DeployToSpotSecond:
			GetComponent<Canvas> ().sortingOrder = 0;
			black.gameObject.SetActive(false);
			arrow.gameObject.SetActive(false);
			textTutorial.GetComponent<Text>().text = "Deploy Rifleman to battle.";
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.CompleteTutGameplay:
			PlayerPrefs.SetString("CompleteIntro", "TRUE");
			// Another relative move of 1.5 units down from wherever the text is now.
			textTutorial.transform.position += new Vector3(0, -1.5f, 0);
			isCompleteIntro = true;
			OnHide();
			isInTutorial = false;
			break;

		case Step.IntroLevelup:
			GetComponent<Canvas> ().sortingOrder = 4;
			black.GetComponent<Image> ().color = new Color (0, 0, 0, 0.7f);
			textTutorial.GetComponent<Text>().text = "Congratulations on defeating the zombies. However, more of them are out there.";
			textTutorial.OnAppear(1, 1, 0.2f);
			textTap.gameObject.SetActive(true);
			break;
		case Step.LetsUpgrade:
			GetComponent<Canvas> ().sortingOrder = 4;
			textTutorial.GetComponent<Text>().text = "Let's upgrade your Riflemen before they go into next battle";
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.SelectSoldierUpgrade:
			GetComponent<Canvas> ().sortingOrder = 2;
			black.gameObject.SetActive(false);
			// The text box is resized per step, and later steps resize it again, so its size
			// depends on which step ran last.
			textTutorial.GetComponent<RectTransform> ().sizeDelta = new Vector2 (600, 450);
			arrow.gameObject.SetActive(true);
			arrow.localPosition = new Vector3(-472.1f, -281, -1.64f);
			arrow.localEulerAngles = new Vector3(0, 0, -143);
			// A negative x scale mirrors the arrow horizontally; StartBattle mirrors it vertically
			// with a negative y scale.
			arrow.localScale = new Vector3(-0.01f, 0.01f, 1);
			textTutorial.GetComponent<Text>().text = "Select Rifleman.";
			textTutorial.OnAppear(1, 1, 0.2f);
			textTap.gameObject.SetActive(false);
			break;
		case Step.SelectSkill:
			GetComponent<Canvas> ().sortingOrder = 2;
			black.gameObject.SetActive(false);
			arrow.gameObject.SetActive(true);
			arrow.localPosition = new Vector3(-463, -279.5f, -1.64f);
			arrow.localEulerAngles = new Vector3(0, 0, -140);
			arrow.localScale = new Vector3(0.01f, 0.01f, 1);
			textTutorial.GetComponent<Text>().text = "Select Upgrade Damage.";
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.UpgradeSkill:
			GetComponent<Canvas> ().sortingOrder = 2;
			black.gameObject.SetActive(false);
			textTutorial.GetComponent<RectTransform> ().sizeDelta = new Vector2 (600, 150);
			arrow.gameObject.SetActive(true);
			arrow.localPosition = new Vector3(-466.8f, -282, -1.64f);
			arrow.localEulerAngles = new Vector3(0, 0, 65);
			arrow.localScale = new Vector3(0.01f, 0.01f, 1);
			textTutorial.GetComponent<Text>().text = "Upgrade!";
			break;
		case Step.UpgradeDone:
			GetComponent<Canvas> ().sortingOrder = 2;
			black.gameObject.SetActive(true);
			arrow.gameObject.SetActive(false);
			textTutorial.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1000, 450);
			textTutorial.GetComponent<Text>().text = "Great job! Now we have stronger Riflemen.";
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.Assemble:
			GetComponent<Canvas> ().sortingOrder = 2;
			black.gameObject.SetActive(false);
			arrow.gameObject.SetActive(true);
			arrow.localPosition = new Vector3(-469.3f, -282.3f, -1.64f);
			arrow.localEulerAngles = new Vector3(0, 0, -317.5f);
			arrow.localScale = new Vector3(0.01f, 0.01f, 1);
			textTutorial.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1000, 450);
			textTutorial.GetComponent<Text>().text = "Let's get ready for battle.";
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.StartBattle:
			GetComponent<Canvas> ().sortingOrder = 2;
			black.gameObject.SetActive(false);
			arrow.gameObject.SetActive(true);
			arrow.localPosition = new Vector3(-462.8f, -282, -1.64f);
			arrow.localEulerAngles = new Vector3(0, 0, 210);
			arrow.localScale = new Vector3(0.01f, -0.01f, 1);
			textTutorial.GetComponent<Text>().text = "Start battle.";
			textTutorial.OnAppear(1, 1, 0.2f);
			break;
		case Step.CompleteTutLevelup:
			PlayerPrefs.SetString("CompleteLevelup", "TRUE");
			arrow.gameObject.SetActive(false);
			isCompleteLevelup = true;
			OnHide();
			isInTutorial = false;
			break;

		// Retreat
		case Step.InitialWaitRetreat:
			// Waits 10 seconds of running play before the retreat tip, reusing t0Wait and tWait
			// with the same timer check in Update.
			tWait = 10;
			t0Wait = Time.time;
			mGeneral.mGameplay.UnPauseGameDelay (0);
			isInTutorial = true;
			GetComponent<Canvas> ().sortingOrder = 2;
			textTutorial.gameObject.SetActive(false);
			black.gameObject.SetActive(false);
			black.GetComponent<Image> ().color = new Color (0, 0, 0, 0);
			break;
		case Step.IntroRetreat:
			GetComponent<Canvas> ().sortingOrder = 2;
			textTutorial.gameObject.SetActive(true);
			// Relative move of one unit up, applied on each entry to this step.
			textTutorial.transform.position += new Vector3(0, 1, 0);
			textTutorial.GetComponent<Text>().text = "A very useful tip: \nYou can retreat any deployed unit back to base for a full refund of gold.";
			black.gameObject.SetActive(true);
			black.GetComponent<Image> ().color = new Color (0, 0, 0, 0.7f);
			break;
		case Step.InstructionRetreat:
			GetComponent<Canvas> ().sortingOrder = 2;
			textTutorial.gameObject.SetActive(true);
			textTutorial.GetComponent<Text>().text = "To retreat a unit, click Button below";
			black.gameObject.SetActive(true);
			black.GetComponent<Image> ().color = new Color (0, 0, 0, 0.5f);
			arrow.gameObject.SetActive(true);
			arrow.localPosition = new Vector3(-463, -281.8f, -1.64f);
			arrow.localEulerAngles = new Vector3(0, 0, 33);
			arrow.localScale = new Vector3(-0.01f, 0.01f, 1);
			break;
		case Step.BenefitRetreat:
			GetComponent<Canvas> ().sortingOrder = 2;
			textTutorial.gameObject.SetActive(true);
			textTutorial.GetComponent<Text>().text = "Retreating units provide many benefits, use it often!";
			black.gameObject.SetActive(true);
			black.GetComponent<Image> ().color = new Color (0, 0, 0, 0.7f);
			arrow.gameObject.SetActive(false);
			break;
		case Step.CompleteRetreat:
			PlayerPrefs.SetString("CompleteRetreat", "TRUE");
			arrow.gameObject.SetActive(false);
			isCompleteRetreat = true;
			OnHide();
			isInTutorial = false;
			break;

			// Sub Machine Gun
		case Step.LetsDeploySubM:
			GetComponent<Canvas>().sortingOrder = 4;
			black.GetComponent<Image> ().color = new Color (0, 0, 0, 0.7f);
			textTutorial.GetComponent<Text>().text = "Now let's deploy machine gunner to battle.";
			textTutorial.OnAppear(1, 1, 0.2f);
			textTap.gameObject.SetActive(true);
			break;
		case Step.ClickToDeploySubM:
			GetComponent<Canvas>().sortingOrder = 2;
			black.GetComponent<Image> ().color = new Color (0, 0, 0, 0.7f);
			textTutorial.GetComponent<Text>().text = "Click empty slot.";
			textTutorial.OnAppear(1, 1, 0.2f);
			textTap.gameObject.SetActive(false);
			arrow.gameObject.SetActive(true);
			arrow.localPosition = new Vector3(-472.12f, -281.8f, -1.64f);
			arrow.localEulerAngles = new Vector3(0, 0, 22);
			arrow.localScale = new Vector3(0.01f, 0.01f, 1);
			break;
		case Step.SelectSubM:
			GetComponent<Canvas>().sortingOrder = 2;
			black.GetComponent<Image> ().color = new Color (0, 0, 0, 0.7f);
			black.gameObject.SetActive(false);
			textTutorial.GetComponent<Text>().text = "Select sub machine gunner.";
			textTutorial.OnAppear(1, 1, 0.2f);
			arrow.localPosition = new Vector3(-471.5f, -282, -1.64f);
			arrow.localEulerAngles = new Vector3(0, 0, 228);
			arrow.localScale = new Vector3(-0.01f, 0.01f, 1);
			break;
		case Step.CompleteSubM:
			PlayerPrefs.SetString("CompleteSubM", "TRUE");
			arrow.gameObject.SetActive(false);
			OnHide();
			isInTutorial = false;
			break;
		// Shows placeholder text; since this step overwrites the text, SetText must be called
		// after it to show a real message.
		case Step.CustomizedMessage:
			GetComponent<Canvas> ().sortingOrder = 2;
			textTutorial.gameObject.SetActive(true);
			textTutorial.GetComponent<Text>().text = "Customized Message.";
			textTutorial.OnAppear(1, 1, 0.2f);
			black.gameObject.SetActive(true);
			black.GetComponent<Image> ().color = new Color (0, 0, 0, 0.7f);
			arrow.gameObject.SetActive(false);
			break;
		}
	}
	/// <summary>
	/// Runs at the start of every StartTutorial. It sets the pause flag directly, while unpausing
	/// always goes through UnPauseGameDelay.
	/// </summary>
	public void OnShow() {
		black.gameObject.SetActive(true);
		textTutorial.gameObject.SetActive(true);
		isInTutorial = true;
		mGeneral.mGameplay.isPaused = true;
	}
	
	/// <summary>
	/// Resumes play after 0.3 seconds rather than at once.
	/// </summary>
	public void OnHide() {
		black.gameObject.SetActive(false);
		textTutorial.gameObject.SetActive(false);
		arrow.gameObject.SetActive(false);
		isInTutorial = false;
		mGeneral.mGameplay.UnPauseGameDelay (0.3f);
	}
	
	/// <summary>
	/// Tap handler for the narration steps. For any step not listed a click does nothing, so
	/// interaction steps wait until StartTutorial is called with a new step.
	/// </summary>
	public void OnClick() {
		switch (step) {
		case Step.Intro:
			StartTutorial(Step.YourOrder);
			break;
		case Step.YourOrder:
			StartTutorial(Step.LetsStart);
			break;
		case Step.LetsStart:
			StartTutorial(Step.SelectSoldierThumb);
			break;
		case Step.LetsStartSecond:
			StartTutorial(Step.SelectSoldierThumbSecond);
			break;
		case Step.IntroLevelup:
			StartTutorial(Step.LetsUpgrade);
			break;
		case Step.LetsUpgrade:
			StartTutorial(Step.SelectSoldierUpgrade);
			break;
		case Step.UpgradeDone:
			StartTutorial(Step.Assemble);
			break;

		case Step.IntroRetreat:
			StartTutorial(Step.InstructionRetreat);
			break;
		case Step.InstructionRetreat:
			StartTutorial(Step.BenefitRetreat);
			break;
		case Step.BenefitRetreat:
			StartTutorial(Step.CompleteRetreat);
			break;

		case Step.LetsDeploySubM:
			StartTutorial(Step.ClickToDeploySubM);
			break;
		case Step.CustomizedMessage:
			OnHide();
			break;
		}
	}

	/// <summary>
	/// Replaces only the text; call it after StartTutorial, which sets each step's own text.
	/// </summary>
	public void SetText(string newText) {
		textTutorial.GetComponent<Text> ().text = newText;
	}
}
