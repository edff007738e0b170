/*
 * A deploy spot on the battlefield: Awake takes the gameplay manager from the ManagerGeneral
 * object, OnChangeState shows the marker Image unless the state is Hidden, and OnClick acts on the
 * state. In the deploy state it deploys the soldier of the first highlighted deploy button here,
 * charges that soldier's cost and may advance the tutorial. In the retreat state it sends the
 * assigned soldier back and frees the spot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spot : MonoBehaviour
{
	public enum State
	{
		Hidden,
		HighlightedDeploy,
		HighlightedRetreat,
	}

	public ManagerGeneral mGeneral;
	public ManagerGameplay mGameplay;

	public Transform soldierAssigned;
	public Transform spotBottom;
	public bool isAssigned;
	public bool isOccupied;
	public float yOriginal;
	public int rowNum;

	public State state;

	void Awake()
	{
		GameObject gmGeneral = GameObject.Find("ManagerGeneral");
		mGeneral = gmGeneral.GetComponent<ManagerGeneral>();
		mGameplay = mGeneral.mGameplay;
	}

	// show or hide the spot marker
	public void OnChangeState(State newState)
	{
		state = newState;
		GetComponent<Image>().enabled = (state != State.Hidden);
	}

	// the spot's button
	public void OnClick()
	{
		if (state == State.HighlightedDeploy)
		{
			foreach (Transform t in mGeneral.panelDeploy.buttonList)
			{
				ButtonDeploy button = t.GetComponent<ButtonDeploy>();
				if (button.isHighlightedInGame)
				{
					// The cost is read from the button's soldier before deploying; a cost of 50
					// shows "- 50" in the popup.
					int cost = button.soldierDeployed.GetComponent<Soldier>().cost;
					mGameplay.OnDeploySoldier(button.soldierDeployed, transform);
					mGeneral.SpendCoin(cost);
					mGeneral.panelTop.popupText.GetComponent<PopupText>().OnAppear("- " + cost.ToString());
					isAssigned = true;

					button.OnToggleHighlightInGame();
					button.StartCoolDown();
					break;
				}
			}
			// Runs even when no button is highlighted, so the spot panel always closes after a
			// deploy-state click.
			mGameplay.panelSpot.Disable();

			// tutorial
			if (mGeneral.panelTutorial.isInTutorial)
			{
				if (mGeneral.panelTutorial.step == PanelTutorial.Step.DeployToSpot)
				{
					mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.PromptToReload);
				}
				else if (mGeneral.panelTutorial.step == PanelTutorial.Step.DeployToSpotSecond)
				{
					mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.CompleteTutGameplay);
				}
			}
		}
		else if (state == State.HighlightedRetreat)
		{
			// the soldier runs back, his cost comes back in OnRecycleSoldier
			soldierAssigned.GetComponent<Soldier>().ChangeState(Soldier.State.Retreat);
			soldierAssigned = null;
			isAssigned = false;
			isOccupied = false;
			mGameplay.panelSpot.Disable();
		}
	}
}
