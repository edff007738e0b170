/*
 * Sends each touch, or a left mouse press when there are no touches, through the gameplay checks.
 * These pick up gold, reload soldiers from their reload icon, place sniper or chocolate targets
 * while ManagerGameplay is waiting for one, and close the spot panel. Screen points pass through
 * CastRayToWorld, and only the x and y of the result are compared with world positions. The sniper
 * and chocolate helpers gather nearby units sorted nearest first, mark up to the template's
 * paraMultiShot of them, charge the template cost and clear the waiting flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputManager : MonoBehaviour {
	public ManagerGameplay mGameplay;

	public void Awake(){
		GameObject goMG = GameObject.Find ("ManagerGameplay");
		mGameplay = goMG.GetComponent<ManagerGameplay> ();
	}
	
	void Start () {
	
	}

	void Update () {
		// Every touch in the frame is handled, so two fingers can collect two coins in one frame.
		if (Input.touchCount > 0){
			Touch[] myTouches = Input.touches;
			for (int i=0;i<myTouches.Length;i++){
				Vector2 p = new Vector2(myTouches[i].position.x,myTouches[i].position.y);
				foreach (Transform gold in mGameplay.goldList){
					if (gold != null){
						// A coin is collected when the tap lands within 1 world unit of it and it
						// is not already picked up, so a second tap cannot call OnPickUp twice.
						if (Vector2.Distance(new Vector2(gold.position.x,gold.position.y), 
						                     new Vector2(CastRayToWorld(p).x,CastRayToWorld(p).y)) < 1f
						    && !gold.GetComponent<GoldCoin>().isPickedUp){
							gold.GetComponent<GoldCoin>().OnPickUp();
						}
					}
				}
				for (int j=0;j<mGameplay.soldierLists.Length;j++) {
					foreach (Transform soldier in mGameplay.soldierLists[j]) {
						if (soldier != null && soldier.GetComponent<Soldier> ().isWaitingToReload) {
							// A reload needs the tap within 0.7 units of the reload icon, and only
							// soldiers flagged isWaitingToReload are tested.
							if (Vector2.Distance (new Vector2 (soldier.GetComponent<Soldier> ().reloadIcon.position.x, soldier.GetComponent<Soldier> ().reloadIcon.position.y), 
                                    CastRayToWorld (p)) < 0.7f) {
								soldier.GetComponent<Soldier> ().OnClickToReload ();
							}
						}
					}
				}
				if (mGameplay.isSniperWaitingCommand){
					// Taps at y -2 or below do not pick a target.
					if (CastRayToWorld(p).y > -2f){
						CheckForSniperTarget(p);
					}
				}
				if (mGameplay.isChocoWaitingTarget){
					if (CastRayToWorld(p).y > -2f){
						CheckForChocoDelivery(p);
					}
				}
				// While the game is paused from the gear button, taps below y 2.5 skip the
				// spot-panel check, and continue moves on to the next touch.
				if (mGameplay.mGeneral.panelTop.isPausedFromGearButton){
					if (CastRayToWorld(p).y < 2.5f){
						continue;
					}
				}
				// When deploy is off and retreat is on, a tap above y -2.5 closes the spot panel
				// after 0.2 seconds.
				if (!mGameplay.panelSpot.isEnabledDeploy && mGameplay.panelSpot.isEnabledRetreat){
					if (CastRayToWorld(p).y > -2.5f){
						mGameplay.panelSpot.DisableDelay(0.2f);
					}
				}
			}
		}
		else if (Input.GetMouseButtonDown(0)){
			Vector3 position_screen = Input.mousePosition;
			Vector2 p = new Vector2(position_screen.x,position_screen.y);
			foreach (Transform gold in mGameplay.goldList){
				if (gold != null){
					if (Vector2.Distance(new Vector2(gold.position.x,gold.position.y), 
					                     CastRayToWorld(p)) < 1
					    && !gold.GetComponent<GoldCoin>().isPickedUp){
						gold.GetComponent<GoldCoin>().OnPickUp();
					}
				}
			}
			for (int i=0;i<mGameplay.soldierLists.Length;i++){
				foreach (Transform soldier in mGameplay.soldierLists[i]){
					if (soldier != null && soldier.GetComponent<Soldier>().isWaitingToReload){
						if (Vector2.Distance (new Vector2 (soldier.GetComponent<Soldier> ().reloadIcon.position.x, soldier.GetComponent<Soldier> ().reloadIcon.position.y), 
                                CastRayToWorld (p)) < 0.7f) {
							soldier.GetComponent<Soldier> ().OnClickToReload ();
						}
					}
				}
			}
			if (mGameplay.isSniperWaitingCommand){
				if (CastRayToWorld(p).y > -2f){
					CheckForSniperTarget(p);
				}
			}
			if (mGameplay.isChocoWaitingTarget){
				if (CastRayToWorld(p).y > -2f){
					CheckForChocoDelivery(p);
				}
			}
			if (mGameplay.mGeneral.panelTop.isPausedFromGearButton){
				if (CastRayToWorld(p).y < 2.5f){
					return;
				}
			}
			if (!mGameplay.panelSpot.isEnabledDeploy && mGameplay.panelSpot.isEnabledRetreat){
				if (CastRayToWorld(p).y > -2.5f){
					mGameplay.panelSpot.DisableDelay(0.2f);
				}
			}
		}
	}
	/// <summary>
	/// Collects zombies from every row within 3 units of the tap and keeps them sorted nearest
	/// first by insertion. For example, distances 2.0, 0.5 and 1.2 arriving in that order end up as
	/// 0.5, 1.2, 2.0, and a tie goes after the existing entry.
	/// </summary>
	public void CheckForSniperTarget(Vector2 touchP){
		List<Transform> zombieList = new List<Transform> ();
		List<float> zombieDistance = new List<float> ();
		for (int i=0;i<mGameplay.zombieLists.Length;i++){
			foreach (Transform z in mGameplay.zombieLists[i]){
				float rangeMarkZombie = 3;
				float distZtoP = Vector2.Distance(new Vector2(z.position.x,z.position.y),new Vector2(CastRayToWorld(touchP).x,CastRayToWorld(touchP).y));
				if (distZtoP < rangeMarkZombie){
					if (zombieDistance.Count > 0){
						bool isInserted = false;
						for (int j=0;j<zombieDistance.Count;j++){
							if ( distZtoP < zombieDistance[j]){
								zombieDistance.Insert(j,distZtoP);
								zombieList.Insert(j,z);
								isInserted = true;
								break;
							}
						}
						if (!isInserted){
							zombieDistance.Add(distZtoP);
							zombieList.Add(z);
						}
					}
					else {
						zombieDistance.Add(distZtoP);
						zombieList.Add(z);
					}
				}
			}
		}
		if (zombieList.Count > 0){
			int cost = mGameplay.mGeneral.tempSniper.GetComponent<Soldier> ().cost;
			// numCoin does not change inside this loop, so if the cost is more than the coins, no
			// marker is placed. Otherwise at most paraMultiShot of the nearest zombies get a
			// marker and a delayed sniper hit after 1.6 to 2.2 seconds.
			for (int i=0;i<zombieList.Count && cost <= mGameplay.mGeneral.numCoin;i++){
				if (i >= mGameplay.mGeneral.tempSniper.GetComponent<Sniper>().paraMultiShot){
					break;
				}
				Transform targetMarker = Instantiate(mGameplay.prefTargetMarker);
				targetMarker.position = zombieList[i].position + new Vector3(0,1,-0.5f);
				targetMarker.SetParent(zombieList[i]);
				zombieList[i].GetComponent<Zombie>().OnShotSniperDelayed(Random.Range(1.6f,2.2f));

			}
			mGameplay.mGeneral.panelTutorial.OnHide();
			// The waiting flag clears whenever any zombie was in range, whether or not the shot
			// was paid for; a tap with nobody in range leaves it set.
			mGameplay.isSniperWaitingCommand = false;
			if (cost <= mGameplay.mGeneral.numCoin) {
				mGameplay.mGeneral.panelTop.popupText.GetComponent<PopupText> ().OnAppear ("- " + cost.ToString ());
				mGameplay.mGeneral.SpendCoin (cost);
				foreach (Transform button in mGameplay.mGeneral.panelDeploy.buttonList) {
					if (button.GetComponent<ButtonDeploy> ().isHighlightedInGame) {
						button.GetComponent<ButtonDeploy>().OnToggleHighlightInGame();
						button.GetComponent<ButtonDeploy>().StartCoolDown();
						// The highlighted button is unhighlighted, put on cooldown and given a
						// tCoolDown of 20.
						button.GetComponent<ButtonDeploy>().tCoolDown = 20f;
					}
				}
			}
			else {
				mGameplay.mGeneral.panelTop.popupText.GetComponent<PopupText> ().OnAppear ("Not Enough Coin.");
				foreach (Transform button in mGameplay.mGeneral.panelDeploy.buttonList) {
					if (button.GetComponent<ButtonDeploy> ().isHighlightedInGame) {
						button.GetComponent<ButtonDeploy>().OnToggleHighlightInGame();
					}
				}
			}
		}
	}
	/// <summary>
	/// Uses the same nearest-first selection as CheckForSniperTarget, but over soldiers, skipping
	/// any flagged isInstantDeploy. Up to the chocolate template's paraMultiShot of them get a
	/// marker and EatChocolate with its paraDuration.
	/// </summary>
	public void CheckForChocoDelivery(Vector2 touchP){
		List<Transform> soldierList = new List<Transform> ();
		List<float> soldierDistance = new List<float> ();
		for (int i=0;i<mGameplay.soldierLists.Length;i++){
			foreach (Transform soldier in mGameplay.soldierLists[i]){
				if (!soldier.GetComponent<Soldier>().isInstantDeploy){
					float rangeMarkSoldier = 3;
					float distStoP = Vector2.Distance(new Vector2(soldier.position.x,soldier.position.y),new Vector2(CastRayToWorld(touchP).x,CastRayToWorld(touchP).y));
					if (distStoP < rangeMarkSoldier){
						if (soldierDistance.Count > 0){
							bool isInserted = false;
							for (int j=0;j<soldierDistance.Count;j++){
								if ( distStoP < soldierDistance[j]){
									soldierDistance.Insert(j,distStoP);
									soldierList.Insert(j,soldier);
									isInserted = true;
									break;
								}
							}
							if (!isInserted){
								soldierDistance.Add(distStoP);
								soldierList.Add(soldier);
							}
						}
						else {
							soldierDistance.Add(distStoP);
							soldierList.Add(soldier);
						}
					}
				}
			}
		}
		if (soldierList.Count > 0){
			int cost = mGameplay.mGeneral.tempChocolate.GetComponent<Soldier> ().cost;
			for (int i=0;i<soldierList.Count && cost <= mGameplay.mGeneral.numCoin;i++){
				if (i >= mGameplay.mGeneral.tempChocolate.GetComponent<Chocolate>().paraMultiShot){
					break;
				}
				Transform targetChoco = Instantiate(mGameplay.prefTargetChoco);
				targetChoco.position = soldierList[i].position + new Vector3(0,1.3f,-0.5f);
				targetChoco.SetParent(soldierList[i]);
				soldierList[i].GetComponent<Soldier>().EatChocolate(mGameplay.mGeneral.tempChocolate.GetComponent<Chocolate>().paraDuration);
				
			}
			mGameplay.mGeneral.panelTutorial.OnHide();
			mGameplay.isChocoWaitingTarget = false;
			if (cost <= mGameplay.mGeneral.numCoin) {
				mGameplay.mGeneral.panelTop.popupText.GetComponent<PopupText> ().OnAppear ("- " + cost.ToString ());
				mGameplay.mGeneral.SpendCoin (cost);
				foreach (Transform button in mGameplay.mGeneral.panelDeploy.buttonList) {
					if (button.GetComponent<ButtonDeploy> ().isHighlightedInGame) {
						button.GetComponent<ButtonDeploy>().OnToggleHighlightInGame();
						button.GetComponent<ButtonDeploy>().StartCoolDown();
					}
				}
			}
			else {
				mGameplay.mGeneral.panelTop.popupText.GetComponent<PopupText> ().OnAppear ("Not Enough Coin.");
				foreach (Transform button in mGameplay.mGeneral.panelDeploy.buttonList) {
					if (button.GetComponent<ButtonDeploy> ().isHighlightedInGame) {
						button.GetComponent<ButtonDeploy>().OnToggleHighlightInGame();
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the point one unit along the camera ray through the screen point; callers use only
	/// its x and y, and a Vector2 argument arrives with z set to 0.
	/// </summary>
	public static Vector3 CastRayToWorld(Vector3 position_screen)
	{		
		Ray ray = Camera.main.ScreenPointToRay(position_screen);
		return ray.origin + ray.direction * 1f;
	}
}
