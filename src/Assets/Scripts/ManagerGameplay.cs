/*
 * Runs one level of play. It keeps per-row lists of zombie and soldier transforms plus a list of
 * gold coins, and prunes destroyed entries from them every frame. It also steps a stage machine:
 * when the creator reports the rush finished and every enabled row is empty, the level either
 * sends in bosses or ends in victory. A separate branch moves from waiting to the alarm and, three
 * seconds later, to the rush. OnInitialize resets the scene for the current mission and OnFinalize
 * tears it down. The spawn and deploy methods add transforms to the row lists, which
 * CheckDistanceZombieSoldier scans to start melee or shooting.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ManagerGameplay : MonoBehaviour {
    /// <summary>
    /// This file moves the stage from WaitBeforeBoss to InGameBoss, from WaitBeforeRush to
    /// SoundAlarm and then InGameRush, and to Finishing when a level ends; InGameNormal is the
    /// reset value.
    /// </summary>
    public enum Stage { InGameNormal, WaitBeforeRush, SoundAlarm, InGameRush, WaitBeforeBoss, InGameBoss, Finishing }

    public ManagerGeneral mGeneral;

    public Canvas canvasGameplay;
    public PanelSpot     panelSpot;
    public PanelSummary  panelSummary;
    public PanelFail     panelFail;

    public Transform   bg;
    public Sprite      BGAct1;
    public Sprite      BGAct2;

    public ZombieCreator zCreator;
    public BadgeCalculator badgeCalculator;

    public Transform prefGoldCoin;
    public List<Transform> goldList;
    public List<Transform> landingPostList;

    public Transform prefBloodShoot;
    public Transform prefBloodSplash;
    public Transform prefBloodDrop;
    public Transform prefInfoPopup;
    public Transform prefExplosion;
    public Transform prefMud;
    public Transform prefLandingPost;
    public Transform prefTargetMarker;
    public Transform prefTargetChoco;
    public Transform prefClawCurve;

    /// <summary>
    /// Both arrays are indexed by row number and hold four lists from Awake. Every loop visits only
    /// the first panelSpot.rowEnabled rows, so rowEnabled above 4 would index past the array.
    /// </summary>
    public List<Transform>[] soldierLists;
    public List<Transform>[] zombieLists;

    public bool  isPaused;

    /// <summary>
    /// OnShakeCamera sets the flag and start time; Update oscillates the camera until
    /// cameraShakeLength seconds have passed.
    /// </summary>
    public bool  isCameraShaking;
    public bool  isSniperWaitingCommand;
    public bool  isChocoWaitingTarget;  //only act when chocolate is clicked

    public float t0CameraShake;
    public float cameraShakeLength;

    /// <summary>
    /// Reset to zero by OnInitialize; it feeds the badge calculation and the summary text when the
    /// level is won.
    /// </summary>
    public int   numSoldierKilled;

    public AudioSource audioSoldierReady;
    public AudioSource audioSoldierGo;
    public AudioSource audioAlarm;   

    public Stage stage;

    // Use this for initialization
    void Awake() {

        // Needs a scene object named ManagerGeneral; without one, Find returns null and
        // GetComponent throws.
        GameObject mgObj = GameObject.Find("ManagerGeneral");
        mGeneral = mgObj.GetComponent<ManagerGeneral>();

        goldList    = new List<Transform>();

        //soldier
        soldierLists     = new List<Transform>[4];
        zombieLists      = new List<Transform>[4];

        landingPostList  = new List<Transform>();
        for (int i = 0; i < 4; i++) // initial to 4 and count will be updated when going into stages
        {
            soldierLists[i] = new List<Transform>();
            zombieLists[i] = new List<Transform>();
        }
       
        isPaused = false;
        isCameraShaking = false;
        cameraShakeLength = 0.8f;
        stage = Stage.InGameNormal;
    }
    
    void Start () 
    {
        // Seeds the creator with the current mission and that mission's lane count; OnInitialize
        // repeats this call for each new level.
        zCreator.OnStartNewLevel(mGeneral.iMission, panelSpot.laneCounter[mGeneral.iMission]);
    }

	
	// Update is called once per frame
	void Update () {
        for (int i = 0; i < panelSpot.rowEnabled; i++)
        {
            {
                // Walks backwards so RemoveAt doesn't shift the entries still to be checked;
                // Unity's overloaded == reports destroyed objects as null.
                for (int j = zombieLists[i].Count - 1; j >= 0; j--)
                {
                    // null could mean: 1. has not been initialized; 2. destroyed
                    //                  Here the zombieList has been initialized. so object being null -> Destroyed.
                    if (zombieLists[i][j] == null) {
                        zombieLists[i].RemoveAt(j);
                    }
                }

                for (int j = soldierLists[i].Count - 1; j >= 0; j--)
                {
                    if (soldierLists[i][j] == null) {
                        soldierLists[i].RemoveAt(j);
                    }
                }
            }
        }

        // Coins are pruned the same way, so OnLevelFinishReady only calls OnPickUp on coins that
        // still exist.
        for (int i = goldList.Count - 1; i >= 0; i-- )
        {
            if (goldList[i] == null)
                goldList.RemoveAt(i);
        }


        // After normal rush, Check if the rush is done: spawning finished and all zombies are gone
        if (zCreator.isFinishedRush && stage != Stage.Finishing)
        {
            // Only enabled rows are counted, matching the rows that spawning and pruning use.
            int numZombieAlive = 0;
            for(int i =0; i< panelSpot.rowEnabled;i++)
                numZombieAlive += zombieLists[i].Count;
            if (numZombieAlive == 0) // victory
            {
                if (stage == Stage.InGameBoss)
                {
                    OnLevelFinishReady(true);
                }
                else if (stage == Stage.WaitBeforeBoss)
                {
                    // The stage is changed before bosses are scheduled, so on later frames this
                    // branch cannot schedule them again.
                    stage = Stage.InGameBoss;
                    int numBoss = 1;

                    // Boss count by mission index: 0–7 gives 1, 8–15 gives 2, 16–23 gives 3, 24
                    // and above gives 4. For example, mission 10 sends two bosses.
                    if (mGeneral.iMission > 7) // start give twice boss from mission-1 behind
                        numBoss = 2;

                    if (mGeneral.iMission > 15)// start give 3 times boss from mission-2 behind
                        numBoss = 3;

                    if (mGeneral.iMission > 23)// start give 4 times boss from mission-3 behind
                        numBoss = 4;

                    for (int i = 0; i < numBoss; i++)             // sending bosses to the field
                    {
                        // Bosses are staggered by 1.8 seconds each (0, 1.8, 3.6 …). Invoke finds
                        // the method by its string name, so renaming OnCreateBoss would stop the
                        // spawns without a compile error.
                        Invoke("OnCreateBoss", i*1.8f);
                    }
                }
            }
        }
        // wait for sniper finish shooting and then start the rush
        if (stage == Stage.WaitBeforeRush)
        {
            int numZombieAlive = 0;
            for (int i = 0; i < panelSpot.rowEnabled; i++)
                numZombieAlive += zombieLists[i].Count;
            if (numZombieAlive == 0) // victory
            {
                // Moving to SoundAlarm at once means later frames no longer match WaitBeforeRush,
                // so only one OnStartRushWave call is scheduled.
                stage = Stage.SoundAlarm;
                Invoke("OnStartRushWave",3f);
            }
        }

        // Manage camera shaking - only moving in horizontal direction
        if (isCameraShaking)
        { 
            // The x offset is 0.1 × sin(70t): a swing of 0.1 units at about 11 cycles per second,
            // with y and z kept unchanged.
            Camera.main.transform.position = new Vector3(0.1f * Mathf.Sin(Time.time * 70f), Camera.main.transform.position.y, Camera.main.transform.position.z);
            if (Time.time - t0CameraShake > cameraShakeLength) // run camera shake for 0.8 second
            {
                isCameraShaking = false;
                // The camera is snapped back to x = 0, so the shake always ends centred whatever
                // phase it stopped in.
                Camera.main.transform.position = new Vector3(0f, Camera.main.transform.position.y, Camera.main.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Invoked three seconds after the rows empty in WaitBeforeRush. It starts the rush stage,
    /// plays the alarm and shows a tutorial message.
    /// </summary>
    public void OnStartRushWave()
    {
        stage = Stage.InGameRush;
        audioAlarm.Play();

        mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.CustomizedMessage);
        mGeneral.panelTutorial.SetText("A huge wave of zombie is approaching!");
    }

    // this method is called when triggered by the event
    public void OnShakeCamera()
    {
        // Calling this during a shake only restarts the timer, so the shake lasts
        // cameraShakeLength from the latest call.
        isCameraShaking = true;
        t0CameraShake = Time.time;
    }

    // Send all the soldiers to check if they get the zombies in their range
    public void CheckDistanceZombieSoldier()
    {
        // Compares every soldier with every zombie in the same row, using only the horizontal gap.
        for (int j = 0; j < panelSpot.rowEnabled; j++)
        {
            {
                foreach (Transform soldier in soldierLists[j])
                {
                    foreach(Transform zombie in zombieLists[j])
                    {
                        // With gap d: below 1.0, the zombie goes to Melee and engages the soldier.
                        // Below 1.2, the soldier engages that zombie unless it is retreating. From
                        // 1.2 up to 5, a soldier that canShoot switches to Shoot. At 5 or more,
                        // nothing happens. For example, at d = 1.1 only the soldier fights.
                        float dist = Mathf.Abs(zombie.position.x - soldier.position.x);
                        if (dist < 1.0f)
                        {    
                            zombie.GetComponent<Zombie>().ChangeState(Zombie.State.Melee);
                            zombie.GetComponent<Zombie>().OnEngageMelee(soldier);
                            zombie.GetComponent<Zombie>().rowNum = j; // pass down row info

                        }
                        if (dist < 1.2f) // make the strting point of 1.2 being melee seems like zombie is closer to soldier
                        {
                            // Retreat state has overriden melee and shoot state
                            if (soldier.GetComponent<Soldier>().state != Soldier.State.Retreat)
                                soldier.GetComponent<Soldier>().OnEngageMelee(zombie);
                        }
                        else
                        {
                            if (dist < 5.0f && dist >= 1.0f)
                            {
                                if (soldier.GetComponent<Soldier>().canShoot) // if soldier can shoot, switch soldier to shoot state
                                {
                                    if (soldier.GetComponent<Soldier>().state != Soldier.State.Shoot)
                                        soldier.GetComponent<Soldier>().ChangeState(Soldier.State.Shoot);
                                }
                            }

                        }
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// zType indexes mGeneral.tempZombieList. Type 3 drops onto landingPostList[rowNum], so it
    /// needs the landing posts that OnInitialize creates only when the level contains a parachuting
    /// type.
    /// </summary>
    public void OnCreateZombie(int rowNum,int zType)
    {
        Transform zCreated;
        if (zType != 3) // Don't have to account for parachuting yet. 
        {
            // Spawns at x 6.6, half a unit below the row's first spot, at z 5 − 0.5 × row ± 0.2.
            // For example, row 2 gives z between 3.8 and 4.2.
            Vector3 pos = new Vector3(6.6f, panelSpot.spotArray[rowNum, 0].position.y - 0.5f, 5f + Random.Range(-0.2f, 0.2f) - rowNum* 0.5f);
            zCreated = Instantiate(mGeneral.tempZombieList[zType], pos, new Quaternion());
            zCreated.GetComponent<Zombie>().ChangeState(Zombie.State.Run);
        }
        else
        {
            Vector3 pLanding = landingPostList[rowNum].position;

            // Starts at height 3 above the post's x, and ZombieParachute is told to land 0.3 below
            // the post.
            Vector3 pos = new Vector3(pLanding.x, 3.0f, 5f + Random.Range(-0.2f, 0.2f) - rowNum * 0.5f);
            zCreated = Instantiate(mGeneral.tempZombieList[zType], pos, new Quaternion());
            zCreated.GetComponent<ZombieParachute>().yLanding = pLanding.y - 0.3f;
            zCreated.GetComponent<Zombie>().ChangeState(Zombie.State.Parachuting);
        }
        
        zombieLists[rowNum].Add(zCreated);


        ManagerGeneral.ShowSpriteRenderers(zCreated);

        zCreated.GetComponent<Zombie>().rowNum = rowNum; // pass down row info

        // modify indicator position;
        mGeneral.panelTop.indicator.GetComponent<Indicator>().SetNewPosition((float)(zCreator.iCurrent + 1) / zCreator.zType[zCreator.iLevel].Length);
    }

    public void OnCreateBoss()
    {
        Transform zCreated;
        // The integer Random.Range excludes its maximum, so the row is between 0 and rowEnabled −
        // 1.
        int rowNum = UnityEngine.Random.Range(0, panelSpot.rowEnabled);
        Vector3 pos = new Vector3(6.6f, panelSpot.spotArray[rowNum, 0].position.y - 0.5f, 5f + Random.Range(-0.2f, 0.2f) - rowNum * 0.5f);
        zCreated = Instantiate(mGeneral.tempZombieStrongStick, pos, new Quaternion());
        zCreated.GetComponent<Zombie>().ChangeState(Zombie.State.Run);

        zombieLists[rowNum].Add(zCreated);

        ManagerGeneral.ShowSpriteRenderers(zCreated);
        zCreated.GetComponent<Zombie>().rowNum = rowNum; // pass down row info

        // Boss paraHP: mission 0 gives 40, mission 1 gives 80, later missions give 120 + 14 ×
        // mission. For example, mission 10 gives 260.
        if (mGeneral.iMission < 1)
            zCreated.GetComponent<Zombie>().paraHP = 40f;
        else if (mGeneral.iMission < 2)
            zCreated.GetComponent<Zombie>().paraHP = 80f;
        else
            zCreated.GetComponent<Zombie>().paraHP = 120 + 14 * mGeneral.iMission;

    }

	/// <summary>
	/// Instant-deploy soldiers appear on the spot itself, Idle and scaled to 0.6. Others start at x
	/// −7 in Run and play the ready sound. Both kinds are linked to the spot and added to the
	/// spot's row list.
	/// </summary>
	public void OnDeploySoldier(Transform soldier, Transform spot)
    {
        Transform sCreated;

        if(soldier.GetComponent<Soldier>().isInstantDeploy)
        {
            Vector3 pos = new Vector3(spot.position.x, spot.position.y, 5f);
            sCreated = Instantiate(soldier, pos, new Quaternion());
            sCreated.GetComponent<Soldier>().state = Soldier.State.Idle;
            sCreated.localScale = new Vector3(0.6f, 0.6f, 1f);
        }
        else
        {
            Vector3 pos = new Vector3(-7f, spot.position.y - 0.5f, 5f + Random.Range(-0.2f, 0.2f) - spot.GetComponent<Spot>().rowNum * 0.5f);
            sCreated = Instantiate(soldier, pos, new Quaternion());
            sCreated.GetComponent<Soldier>().state = Soldier.State.Run;

            audioSoldierReady.Play();
        }
        

        ManagerGeneral.ShowSpriteRenderers(sCreated);
        sCreated.GetComponent<Soldier>().spotDest = spot;
        spot.GetComponent<Spot>().soldierAssigned = sCreated;

        soldierLists[spot.GetComponent<Spot>().rowNum].Add(sCreated);
    }

    /// <summary>
    /// Shows a popup 1.6 units right of the soldier, removes it from its row list, refunds its cost
    /// and refreshes the coin display.
    /// </summary>
    public void OnRecycleSoldier(Transform soldier)
    {        
        Transform infoPopup = Instantiate(prefInfoPopup);
        infoPopup.SetParent(canvasGameplay.transform, true);
        infoPopup.localScale = new Vector3(1, 1, 1);
        infoPopup.GetComponent<InfoPopup>().OnInitialize(new Vector2(soldier.transform.position.x + 1.6f, soldier.transform.position.y));
        infoPopup.GetComponent<InfoPopup>().OnAppear("Recycled\n+" + soldier.GetComponent<Soldier>().cost.ToString() + " Gold");

        soldierLists[soldier.GetComponent<Soldier>().spotDest.GetComponent<Spot>().rowNum].Remove(soldier);
        Destroy(soldier.gameObject);
        // Reading the component after Destroy still works because Unity destroys the object only
        // at the end of the current frame.
        mGeneral.numCoin += soldier.GetComponent<Soldier>().cost;
        mGeneral.panelTop.UpdateNumCoin();
    }

    public void OnGenerateGold(Vector3 p, int amount)
    {
        Transform goldCreated = Instantiate(prefGoldCoin);
        goldCreated.position = p;
        goldCreated.GetComponent<GoldCoin>().amount = amount;

        // Tracked so OnLevelFinishReady can collect leftover coins and OnFinalize can destroy
        // them.
        goldList.Add(goldCreated);

        // This advances the tutorial only while it is waiting in the PickUpGoldDelay step.
        if (mGeneral.panelTutorial.isInTutorial && mGeneral.panelTutorial.step == PanelTutorial.Step.PickUpGoldDelay)
        {
            mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.PickUpGold);
        }

    }

    /// <summary>
    /// On a win, it computes badges, shows the summary, hides the deploy panel and auto-collects
    /// every remaining coin. On a loss, it shakes the camera and shows the fail panel. Either way,
    /// spots are disabled and the stage becomes Finishing.
    /// </summary>
    public void OnLevelFinishReady(bool isWinning)
    {
        mGeneral.panelDeploy.AllButtonBackToInitialPosition();
        panelSpot.Disable();

        if (isWinning)
        {
            panelSummary.numBadgeAwarded = mGeneral.mGameplay.badgeCalculator.CalculateNumBadge(zCreator.iLevel, numSoldierKilled);
            panelSummary.OnSlideInDelayed(2);
            panelSummary.SetText("Soldiers Lost: " + numSoldierKilled);
         
            mGeneral.panelDeploy.OnHidePanel();

            foreach (Transform go in goldList)
            {
              go.GetComponent<GoldCoin>().OnPickUp();
            }


            // The best badge count for each level is stored under "mission" + level index,
            // defaulting to 0. Only the improvement is awarded: a stored 1 and an awarded 3 give
            // AwardBadge(2) and store 3, while a lower award changes nothing.
            int numBadgeEarned = PlayerPrefs.GetInt("mission" + zCreator.iLevel.ToString(), 0);
            if (panelSummary.numBadgeAwarded > numBadgeEarned)
            {
                mGeneral.AwardBadge(panelSummary.numBadgeAwarded - numBadgeEarned);
                PlayerPrefs.SetInt("mission" + zCreator.iLevel.ToString(), panelSummary.numBadgeAwarded);
            }
        }
        else
        {
            OnShakeCamera();
            panelFail.OnSlideInDelayed(1);

            mGeneral.panelDeploy.OnHidePanel();
        }

        // make everything invisible
        stage = Stage.Finishing;
        panelSpot.gameObject.SetActive(false);
    }

    public void UnPauseGame()
    {
        isPaused = false;
    }

    public void UnPauseGameDelay(float delay)
    {
        // Invoke resolves UnPauseGame by name after the given delay.
        Invoke("UnPauseGame", delay);
    }

    /// <summary>
    /// Resets everything for mission mGeneral.iMission. The leftover-clearing loops read
    /// panelSpot.rowEnabled before panelSpot.OnInitialize is called, so they cover only the rows
    /// enabled at that moment.
    /// </summary>
    public void OnInitialize()
    {
        mGeneral.OnOpenDoor();
        mGeneral.panelDeploy.OnShowPanel();
        mGeneral.panelDeploy.GetReadyForGameplay();

        mGeneral.BGMusic.Stop();
        mGeneral.gameplayMusic.Play();



        mGeneral.panelDeploy.AllButtonBackToInitialPosition();
        panelSpot.Disable();
        panelSpot.gameObject.SetActive(true);
        isPaused = false;

        stage = Stage.InGameNormal;
        numSoldierKilled = 0;

        //destroy remaining zombie on the list from last time
        for (int j = 0; j < panelSpot.rowEnabled; j++)
        {
            if (zombieLists[j].Count > 0)
            {
                foreach (Transform zombie in zombieLists[j])
                {
                    Destroy(zombie.gameObject);
                }
                // RemoveRange over the whole count empties the list after its objects have been
                // queued for destruction.
                zombieLists[j].RemoveRange(0, zombieLists[j].Count);
            }
        }

        //destroy remaining soldier on the list from last time
        for (int j = 0; j < panelSpot.rowEnabled; j++)
        {
            if (soldierLists[j].Count > 0)
            {
                foreach (Transform soldier in soldierLists[j])
                {
                    Destroy(soldier.gameObject);
                }
                soldierLists[j].RemoveRange(0, soldierLists[j].Count);
            }
        }

        panelSpot.OnInitialize(panelSpot.laneCounter[mGeneral.iMission]);
        bg.GetComponent<BGGameplay>().SetPosition(panelSpot.laneCounter[mGeneral.iMission]);

        // Missions 0–23 use the first background and 24–47 the second; from 48 on, the sprite is
        // left unchanged.
        if (mGeneral.iMission < 24)
        {
            
            bg.GetComponent<SpriteRenderer>().sprite = BGAct1;
        }
        
        else if (mGeneral.iMission < 48)
        {

            bg.GetComponent<SpriteRenderer>().sprite = BGAct2;
        }

        // Starting gold is 90 plus 30 per enabled row, read after panelSpot.OnInitialize. For
        // example, three rows give 180.
        mGeneral.numCoin     = 90 + panelSpot.rowEnabled * 30;        

        mGeneral.panelTop.UpdateNumBadge();
        mGeneral.panelTop.UpdateNumCoin();


        zCreator.OnStartNewLevel(mGeneral.iMission, panelSpot.laneCounter[mGeneral.iMission]);


        //reset indicator
        mGeneral.panelTop.indicator.GetComponent<Indicator>().SetNewPosition(0);

        // Delete old landing post
        for (int i = 0; i < landingPostList.Count; i++)
        {
            Destroy(landingPostList[i].gameObject);
        }
        landingPostList.RemoveRange(0, landingPostList.Count);

        // Check if there are parachute zombies in this level
        bool isParachuting = false;
        // Stops at the first zombie type in the mission's sequence whose prefab is marked as
        // parachuting.
        foreach(int zType in zCreator.zType[mGeneral.iMission])
        {
            if (mGeneral.tempZombieList[zType].GetComponent<Zombie>().isParachuting)
            {
                isParachuting = true;
                break;
            }
        }

        // Create landing posts
        if(isParachuting)
        {
            // Places one post per lane, 0.2 below the lane's first spot, at a random x between −3
            // and 3.
            for (int i = 0; i < panelSpot.laneCounter[mGeneral.iMission]; i++)
            {
                Transform landingPost = Instantiate(prefLandingPost);

                landingPost.position = panelSpot.spotArray[i, 0].position;
                landingPost.position = new Vector3(Random.Range(-3f, 3f), landingPost.position.y - 0.2f, landingPost.position.z);
                landingPostList.Add(landingPost);
            }
        }       
    }

    /// <summary>
    /// Clears the level's zombies, soldiers, coins and landing posts, resets the spots and the coin
    /// count, and returns the indicator to its initial position.
    /// </summary>
    public void OnFinalize()
    {
        // Restero indicator
        mGeneral.panelTop.indicator.GetComponent<Indicator>().InitializePosition();

        //destroy remaining zombie on the list from last time
        for (int j = 0; j < panelSpot.rowEnabled; j++)
        {
            if (zombieLists[j].Count > 0)
            {
                foreach (Transform zombie in zombieLists[j])
                {
                    Destroy(zombie.gameObject);
                }
                zombieLists[j].RemoveRange(0, zombieLists[j].Count);
            }
        }

        //destroy remaining soldier on the list from last time
        for (int j = 0; j < panelSpot.rowEnabled; j++)
        {
            if (soldierLists[j].Count > 0)
            {
                foreach (Transform soldier in soldierLists[j])
                {
                    Destroy(soldier.gameObject);
                }
                soldierLists[j].RemoveRange(0, soldierLists[j].Count);
            }
        }

        // Destroy remaining gold coins
        for (int i = 0; i < goldList.Count; i++)
        {
            // Picked-up coins may already be destroyed between frames, so null entries are
            // skipped.
            if (goldList[i] != null)
                Destroy(goldList[i].gameObject);
        }
        goldList.Clear();

        // Panel Spot Finalize()
        panelSpot.OnInitialize(panelSpot.laneCounter[mGeneral.iMission]); 

        // Reset all the in game variables
        mGeneral.numCoin = 90 + panelSpot.rowEnabled * 30;

        // Destroy landing posts
        for (int i = 0; i < landingPostList.Count; i++)
        {
            Destroy(landingPostList[i].gameObject);
        }
        landingPostList.RemoveRange(0, landingPostList.Count);

    }

}
