/*
 * Deploy slot button with two modes, chosen by panelDeploy.mGeneral.state. In the Levelup state a
 * click unlocks the slot, highlights it to receive a soldier, or offers removal. In gameplay a
 * click on a deployed slot toggles it as the soldier to place. The state field follows the slot
 * from Locked (until Unlock) to Empty, to Highlighed while waiting for a soldier thumb, and to
 * Deployed after OnAssemble. In either mode, clicking while some slot is highlighted only clears
 * that slot, so a further click is needed to select a new one. A gameplay selection checks cost
 * against numCoin, bounces the button up, and enables spot picking or the Sniper or Chocolate
 * targeting flags; StartCoolDown shades the button for a time derived from the cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDeploy : AnimatedObject {
	
	public enum State
	{
		Highlighed,
		Deployed,
		Empty,
		Locked,
	}

	public PanelDeploy panelDeploy;
	public Transform soldierDeployed;			// instantiated soldier
	public bool isColorPopping;
	
	public bool isHighlightedInGame;
	public Vector2 pHighlight;
	public Vector2 pNormal;

	public Transform blackShadow;
	/// <summary>
	/// Local position the shadow returns to at the start of each cooldown.
	/// </summary>
	private Vector3 pShadowInitial;
	public float tCoolDown;
	public float t0CoolDown;
	public bool isCoolingDown;
	
	public Transform textCostToUnlock;
	public Transform unlockParent;
	public int costToUnlock;
	
	public int buttonIndex;
	public State state;
	
	public override void Awake()
	{
		base.Awake();
		
		// Found by name, so an active object named PanelDeploy must exist when this Awake runs, or
		// GetComponent is called on null.
		GameObject objPanelDeploy = GameObject.Find("PanelDeploy");
		panelDeploy = objPanelDeploy.GetComponent<PanelDeploy>();
		
		// Only slots serialized as Empty start pulsing; Locked and Deployed slots stay solid.
		if(state == State.Empty)
			isColorPopping = true;
			
		isHighlightedInGame = false;
		
		pShadowInitial = new Vector3(0, 0, -0.1f);
		
		isCoolingDown = false;
		// Default only; StartCoolDown recomputes it from the soldier's cost.
		tCoolDown = 3;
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

		if(isColorPopping)
		{
			// Alpha oscillates between 0.4 and 1.0; sin(3πt) repeats every 2/3 s.
			float alpha = 0.7f + 0.3f*Mathf.Sin(Time.time * Mathf.PI*3);
			GetComponent<Image>().color = new Color(1, 1, 1, alpha);
		}
		
		// perform cool down animation		
		if(isCoolingDown)
		{
			// set position
			blackShadow.localPosition = new Vector3(blackShadow.localPosition.x, 
				Mathf.Lerp(pShadowInitial.y, -136, (Time.time - t0CoolDown)/tCoolDown), -0.1f);
			
			// end
			if(Time.time - t0CoolDown > tCoolDown)
			{
				// Over tCoolDown the shadow slid from y 0 to -136, and Lerp clamps once the
				// fraction passes 1. At the end the shadow is made almost transparent rather than
				// deactivated.
				isCoolingDown = false;
				blackShadow.GetComponent<Image>().color = new Color(0, 0, 0, 0.01f);
			}
		}
	}

	public override void OnFinishMoving()
	{
		base.OnFinishMoving();
		
		// Base Update has just cleared isMoving, so this Update's isMoving branch no longer runs.
		// Without this line the button would stay at the previous frame's position.
		transform.position = new Vector3(pEnd.x, pEnd.y, transform.position.z);
	}
	
	public void OnClick()
	{
		switch(state)
		{
		case State.Locked:
			// locked button, click to open
			if(panelDeploy.mGeneral.state == ManagerGeneral.State.Levelup)
			{
				// show unlock panel
				if(costToUnlock <= panelDeploy.mGeneral.numBadge)
				{
					panelDeploy.panelUnlock.gameObject.SetActive(true);
					panelDeploy.panelUnlock.OnSlideIn(transform);
				}
				// show not enough panel
				else
				{
					panelDeploy.panelNotEnough.gameObject.SetActive(true);
					panelDeploy.panelNotEnough.OnSlideIn();
				}
			}
			break;
			
		// turn to highlighted
		case State.Empty:
			if(panelDeploy.mGeneral.state == ManagerGeneral.State.Levelup)
			{
				OnHighlightInLevelup();
			}
			break;
			
		// remove
		case State.Highlighed:
			OnRemove();
			break;
			
		case State.Deployed:
			if(panelDeploy.mGeneral.state == ManagerGeneral.State.Levelup)
			{
				// Points the shared remove button at this slot and pops it up, then clears any
				// slot left in the Highlighed state.
				ButtonDeployRemove remove = 
					panelDeploy.buttonDeployRemove.GetComponent<ButtonDeployRemove>();
				remove.buttonDeployHighlighed = transform;
				remove.OnPopup();
				
				// remove all highlighted buttons
				foreach(Transform button in panelDeploy.buttonList)
				{
					if(button.GetComponent<ButtonDeploy>().state == State.Highlighed)
					{
						button.GetComponent<ButtonDeploy>().OnRemove();
					}
				}
			}
			// in gameplay
			// isUsable
			else if(!isCoolingDown)
			{
				// disable currently highlighted
				bool isFindOtherHighlighed = false;
				// A cooling-down slot ignores clicks. The loop unhighlights the first highlighted
				// slot it finds, possibly this one, and then skips selecting, so clicking a
				// selected slot deselects it.
				foreach(Transform other in panelDeploy.buttonList)
				{
					if(other.GetComponent<ButtonDeploy>().isHighlightedInGame)
					{
						other.GetComponent<ButtonDeploy>().OnToggleHighlightInGame();
						isFindOtherHighlighed = true;
						break;
					}
				}
				
				if(!isFindOtherHighlighed)
				{
					// highlight or unhighlight
					OnToggleHighlightInGame();
					
					// tutorial
					if(panelDeploy.mGeneral.panelTutorial.isInTutorial)
					{
						if(panelDeploy.mGeneral.panelTutorial.step == PanelTutorial.Step.SelectSoldierThumb)
						{
							// The step has just become DeployToSpot, so the
							// SelectSoldierThumbSecond test below cannot also match on this click.
							panelDeploy.mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.DeployToSpot);
						}
						
						if(panelDeploy.mGeneral.panelTutorial.step == 
							PanelTutorial.Step.SelectSoldierThumbSecond)
						{
							panelDeploy.mGeneral.panelTutorial.StartTutorial(
								PanelTutorial.Step.DeployToSpotSecond);
						}
					}
				}
			}
			break;
		}
	}
	
	public void OnToggleHighlightInGame()
	{
		// Spots are turned off first, so both branches start from no spot selection; only the
		// selecting branch turns them back on.
		panelDeploy.mGeneral.mGameplay.panelSpot.Disable();
		
		if(isHighlightedInGame)
		{
			isHighlightedInGame = false;
			StartMoving(pHighlight, pNormal, 0.2f, true);
			
			panelDeploy.mGeneral.mGameplay.panelSpot.Disable();
			
			// disable tutorial
			if(soldierDeployed.name == "Sniper" || soldierDeployed.name == "Chocolate")
			{
				// Sniper and Chocolate selections start a targeting tutorial step when selected,
				// so deselecting them hides the tutorial.
				panelDeploy.mGeneral.panelTutorial.OnHide();
			}
		}
		else
		{
			// disable all others
			foreach(Transform other in panelDeploy.buttonList)
			{
				if(other.GetComponent<ButtonDeploy>().isHighlightedInGame)
				{
					other.GetComponent<ButtonDeploy>().OnToggleHighlightInGame();
				}
			}
			
			// check if player has enough gold

			if(soldierDeployed.GetComponent<Soldier>().cost > panelDeploy.mGeneral.numCoin)
			{
				// Selection is refused only when cost exceeds numCoin: cost 20 with 20 coins
				// proceeds. Otherwise an error sound plays and a popup appears 1.5 units above the
				// button.
				panelDeploy.audioError.Play();
				
				Transform objInfo = 
					Transform.Instantiate(panelDeploy.mGeneral.mGameplay.prefInfoPopup);
				objInfo.SetParent(panelDeploy.mGeneral.mGameplay.canvasGameplay.transform, true);
				objInfo.localScale = new Vector3(1, 1, 1);
				
				objInfo.GetComponent<InfoPopup>().OnInitialize(new Vector2(transform.position.x,
					transform.position.y + 1.5f));
				objInfo.GetComponent<InfoPopup>().OnAppear("Not Enough Gold!");
				
				return;
			}
			
			
			// highlight this			
			isHighlightedInGame = true;
			
			// Bounces the button from pNormal up to pHighlight in 0.2 s.
			StartMovingBounce(pNormal, pHighlight, 0.2f, true);
			
			
			// adjust selection spot					
			if(soldierDeployed.name != "Sniper" && soldierDeployed.name != "Chocolate")
			{
				// Other soldiers wait for a spot to be picked, while Sniper and Chocolate set
				// flags on mGameplay to wait for a target instead.
				panelDeploy.mGeneral.mGameplay.panelSpot.Enable(Spot.State.HighlightedDeploy);
			}
			
			// enable sniper action
			else if(soldierDeployed.name == "Sniper")
			{
				// tutorial
				panelDeploy.mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.PickZombieTarget);

				panelDeploy.mGeneral.mGameplay.isSniperWaitingCommand = true;
			}
			// enable chocolate
			else
			{
				// tutorial
				panelDeploy.mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.PickGanmanTarget);

				panelDeploy.mGeneral.mGameplay.isChocoWaitingTarget = true;
			}
		}
	}
	
	public void OnRemove()
	{
		// Returns the slot to the pulsing Empty look; soldierDeployed is left as it was.
		GetComponent<Image>().sprite = panelDeploy.buttonDeployEmpty;
		
		state = State.Empty;
		
		isColorPopping = true;
		
		panelDeploy.mGeneral.mLevelup.panelSkillThumb.black.gameObject.SetActive(false);
		
		// stop all thumbs from poppoing
		foreach(ButtonSoldierThumb thumb in panelDeploy.mGeneral.mLevelup.panelSoldierThumb.thumbList)
		{
			// Thumbs pulse only while a slot waits for a soldier, so clearing the slot stops them.
			thumb.StopPopping();
		}
	}
	
	public void OnHighlightInLevelup()
	{
		// highlight this button, remove other highlighted buttons
		bool isFindOtherHighlighed = false;
		foreach(Transform button in panelDeploy.buttonList)
		{
			if(button.GetComponent<ButtonDeploy>().state == State.Highlighed)
			{
				// Clears the highlighted slot, which may be this one, and stops; clicking the same
				// slot twice therefore toggles it.
				button.GetComponent<ButtonDeploy>().OnRemove();
				isFindOtherHighlighed = true;
				
				// remove black shadow
				panelDeploy.mGeneral.mLevelup.panelSkillThumb.black.gameObject.SetActive(false);
				break;
			}
		}
				
		if(!isFindOtherHighlighed)
		{
			// start all thumbs to pop
			foreach(ButtonSoldierThumb thumb in
			panelDeploy.mGeneral.mLevelup.panelSoldierThumb.thumbList)
			{
				// Thumbs pulse to show that picking one now fills this slot.
				thumb.StartPopping();
			}
			
			GetComponent<Image>().sprite = panelDeploy.buttonDeployHighlight;
			state = State.Highlighed;
			
			panelDeploy.mGeneral.mLevelup.panelSkillThumb.black.gameObject.SetActive(true);
			
			// tutorial
			if(panelDeploy.mGeneral.panelTutorial.step == PanelTutorial.Step.ClickToDeploySubM)
			{
				panelDeploy.mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.SelectSubM);
			}
		}
	}
	
	public void OnAssemble(Transform soldier, ButtonSoldierThumb soldierThumb)
	{
		soldierDeployed = soldier;
		GetComponent<Image>().sprite = soldierThumb.GetComponent<Image>().sprite;
		
		// Slides the new thumb image from the thumb's position to this button's current position
		// in 0.3 s.
		StartMoving(new Vector2(soldierThumb.transform.position.x, soldierThumb.transform.position.y),
			new Vector2(transform.position.x, transform.position.y), 0.3f, true);
		
		state = State.Deployed;
		isColorPopping = false;
		GetComponent<Image>().color = new Color(1, 1, 1, 1);
		
		// only in levelup
		if(panelDeploy != null)
		{
			panelDeploy.mGeneral.mLevelup.panelSkillThumb.black.gameObject.SetActive(false);
			
			// tutorial
			if(panelDeploy.mGeneral.panelTutorial.step == PanelTutorial.Step.SelectSubM)
			{
				panelDeploy.mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.CompleteSubM);
			}
		}
	}
		
	public void StartCoolDown()
	{
		isCoolingDown = true;
		t0CoolDown = Time.time;
		// Cooldown grows with cost: a cost of 40 gives 3 × 2 = 6 seconds.
		tCoolDown = 3 * (soldierDeployed.GetComponent<Soldier>().cost / 20);
		
		// Resets the shadow to the top at half opacity so the slide-down starts fresh.
		blackShadow.localPosition = pShadowInitial;
		blackShadow.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
	}
	
	public void Unlock()
	{
		GetComponent<Image>().sprite = panelDeploy.buttonDeployEmpty;
		state = State.Empty;
		isColorPopping = true;
		
		unlockParent.gameObject.SetActive(false);
		
		// Persisted under a key built from buttonIndex, so each slot needs its own index.
		PlayerPrefs.SetString("ButtonDeployUnlock" + buttonIndex.ToString(), "TRUE");
	}
}
