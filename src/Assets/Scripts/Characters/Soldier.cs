/*
 * Drives one soldier unit on a row. It runs toward an assigned spot, stops there, and each frame
 * scans the zombies listed for its row to choose between idling, shooting and melee. Update
 * dispatches on the State enum, and CheckDistance is where most state changes happen through
 * ChangeState. Shooting is paced by t0Shoot, tBullet and tReload, and an emptied magazine waits
 * for the player's reload click. Shared data lives in ManagerGeneral's mGameplay, and the row
 * index comes from the Spot on spotDest, so spotDest must be set before any state that scans rows.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Soldier : MonoBehaviour
{

    /// <summary>
    /// Looked up by object name in Awake; while it is null, Update does nothing at all.
    /// </summary>
    public ManagerGeneral mGeneral;

    /// <summary>
    /// Destination spot; its Spot.rowNum picks the zombie list that is scanned and the soldier list
    /// this unit leaves on death.
    /// </summary>
    public Transform spotDest;
    /// <summary>
    /// Shown when the magazine empties and hidden again by OnClickToReload.
    /// </summary>
    public Transform reloadIcon;
    /// <summary>
    /// Set by OnEngageMelee; OnMelee only deals damage while it is not null.
    /// </summary>
    public Transform meleeTarget;
    /// <summary>
    /// Rotated by a random angle between -5 and 5 degrees on each shot; its angle and height give
    /// the hit height.
    /// </summary>
    public Transform bulletLine;
    public Transform bulletShell;
    public Transform head;

    public Sprite spriteDeadFace;
    public Sprite spriteUnhappyFace;
    public Sprite spriteEagerFace;
    public Sprite spriteOriginalFace;

    //all parameter variables below are accessable and leveled up through skills
    public float paraDmg;
    public float paraDmgInitial;
    public float paraDmgNext;
    public float paraMelee;
    public float paraMeleeInitial;
    public float paraMeleeNext;
    /// <summary>
    /// Lowered by OnAttacked; once it falls to half of paraHPNext or below, the head switches to
    /// the unhappy face.
    /// </summary>
    public float paraHP;
    public float paraHPInitial;
    public float paraHPNext;
    /// <summary>
    /// Percent chance, compared against Random.Range(0, 100), that a shot pierces; 25 makes about
    /// one shot in four piercing.
    /// </summary>
    public float paraPierce;
    public float paraPierceInitial;
    public float paraPierceNext;
    public float paraMultiShot;
    public float paraMultiShotInitial;
    public float paraMultiShotNext;
    /// <summary>
    /// Horizontal distance within which a zombie ahead triggers the Shoot state and takes piercing
    /// hits.
    /// </summary>
    public float paraRange;
    public float paraRangeInitial;
    public float paraRangeNext;
    /// <summary>
    /// Magazine size used to fill numBulletLeft in Start and OnReload.
    /// </summary>
    public int paraMag;
    public int paraMagInitial;
    public int paraMagNext;
    public float paraDuration;
    public float paraDurationInitial;
    public float paraDurationNext;

    /// <summary>
    /// 1 normally and 0.33 under chocolate; it multiplies shot and reload waits and damage taken,
    /// and divides melee damage, so a 0.5 s tBullet becomes 0.165 s.
    /// </summary>
    public float coefChoco;



    public int cost;

    public float speed;
    public float rangeMelee;
    /// <summary>
    /// Minimum wait after t0Shoot before the next shot while bullets remain.
    /// </summary>
    public float tBullet;
    public float t0Shoot;
    /// <summary>
    /// Wait after the reload click, which resets t0Shoot, before OnReload refills the magazine.
    /// </summary>
    public float tReload;
    public float t0Melee;
    /// <summary>
    /// Interval between melee hits; unlike the shooting waits it is not scaled by coefChoco.
    /// </summary>
    public float tMelee;

    public int magSize;
    public int numBulletLeft;
    public bool canShoot;
    public bool canMelee;
    public bool isReadyToShoot;
    public bool isWaitingToReload;
    public bool hasArrived;
    public bool isInstantDeploy; //deployed on pre-spawned rows
    public bool isFieldDeployable; //can it be dropped into the field
    public bool isUnderChocoEffect;

    //for introduction panel
    public string nameDisplay;
    public string description;
    public string parameter;
    public string specialAbility;
    public int levelToIntro; //which level will this unit be introduced

    public float tDemoAnimLength;
    public float t0Demo;
    /// <summary>
    /// Random interval between head turns, counted up by tTillLastTurnHead during Run and Idle.
    /// </summary>
    public float tToNextTurnHead;
    public float tTillLastTurnHead;

    public float t0Choco;
    public float tChocoLength;

    /// <summary>
    /// Silent and Demo do nothing in Update; only Run, Retreat, Shoot, Melee and Idle have
    /// per-frame behaviour.
    /// </summary>
    public enum State
    {
        Run,
        Retreat,
        Idle,
        Shoot,
        Die,
        Melee,
        Demo,
        Silent
    }

    /// <summary>
    /// Each entry must carry a Skill component; CalculateStats refreshes their descriptions and
    /// LoadPara replays their saved levels.
    /// </summary>
    public List<Transform> skillList;
    public Texture2D icon; //unit portrait thumbnails
    public float tTillDemoAnimChange;

    public State state;
    public AudioSource audioShoot;
    public AudioSource audioReload;

    /// <summary>
    /// Sets defaults that Start and the subclasses build on; the parameter text uses paraDmgInitial
    /// as set in the inspector.
    /// </summary>
    public virtual void Awake () {
        GameObject gmGeneral = GameObject.Find ("ManagerGeneral");
        if (gmGeneral != null) {
            mGeneral = gmGeneral.GetComponent<ManagerGeneral> ();
        }

        tTillDemoAnimChange = 5;
        speed = 1;
        rangeMelee = 1;
        canShoot = true;
        canMelee = false;
        isReadyToShoot = true;
        isWaitingToReload = false;
        hasArrived = false;
        isFieldDeployable = true;
        coefChoco = 1f;

        this.description = "a short description";
        this.parameter = "Damage: " + paraDmgInitial.ToString ();
        this.specialAbility = "N/A";

        // The first head turn comes between 5 and 12 seconds into Run or Idle.
        tToNextTurnHead = UnityEngine.Random.Range (5f, 12f);
        tTillLastTurnHead = 0f;

    }

    /// <summary>
    /// The magazine is filled only after CalculateStats, so it takes paraMag as that call leaves
    /// it.
    /// </summary>
    public virtual void Start () {
        tTillDemoAnimChange = UnityEngine.Random.Range (3f, 5f);
        CalculateStats ();

        numBulletLeft = paraMag;

        // Finds the child named "Head"; if several match, the last one returned wins, and if none
        // match, head keeps its inspector value.
        Transform[] children = this.GetComponentsInChildren<Transform> ();
        foreach (Transform child in children) {
            if (child.name == "Head") {
                head = child;
            }
        }


    }
	
    public virtual void Update () {

        // A missing manager or a paused game freezes all behaviour, including the chocolate timer
        // check.
        if (mGeneral != null && mGeneral.mGameplay.isPaused == false) {
            
            // The chocolate effect is checked before the state logic and is left alone once the
            // soldier is dying.
            if (isUnderChocoEffect && state != State.Die) {
                if (Time.time - t0Choco >= tChocoLength) {
                    ChocolateEffectDisable ();
                }
            }

            switch (state) {
                case State.Silent:
                    //nothing to do here
                    break;
                case State.Demo:
                    break;
                case State.Run:
                    tTillLastTurnHead += Time.deltaTime;
                    if (tTillLastTurnHead >= tToNextTurnHead) {
                        OnTurnHead ();
                    }
			
                    // CheckDistance may switch to Shoot or Melee, yet this branch still moves the
                    // soldier once more this frame.
                    CheckDistance ();

                    transform.Translate (speed * Time.deltaTime, 0, 0);
                    if (spotDest != null) {
                        // Arrival is declared as soon as the soldier's x passes the spot's x,
                        // which also sets hasArrived.
                        if (transform.position.x > spotDest.position.x) {
                            OnArrivalAtSpot ();
                        }
                    }

                    // Restarts the run loop whenever nothing is playing, for example after a
                    // head-turn clip ends.
                    if (GetComponent<Animation>().isPlaying == false) {
                        GetComponent<Animation>().Play ("anim_Run");
                    }
                    break;
                case State.Retreat:
                    transform.Translate (-speed * Time.deltaTime, 0, 0);

                    if (spotDest != null) {
                        // Once past x = -7 the soldier is handed to OnRecycleSoldier.
                        if (transform.position.x < -7) {
                            mGeneral.mGameplay.OnRecycleSoldier (transform);
                        }
                    }

                    break;
                case State.Shoot:

                    // CheckDistance can leave Shoot here, but the firing logic below still runs
                    // for this frame.
                    CheckDistance ();

                    if (isReadyToShoot) {
                        //make it a possible pierce attack
                        OnShoot (Random.Range (0f, 100f) < paraPierce);
                    } else {
                        // Between shots it waits tBullet × coefChoco. With an empty magazine it
                        // waits for the click to clear isWaitingToReload, then waits tReload ×
                        // coefChoco before refilling.
                        if (numBulletLeft > 0) {
                            if (Time.time - t0Shoot > tBullet * coefChoco) {
                                OnReadyToShoot ();
                            }
                        } else {
                            if (isWaitingToReload == false) {
                                if (Time.time - t0Shoot > tReload * coefChoco) {
                                    OnReload ();
                                }
                            }
                        }
                    }
                    break;
                case State.Melee:
				
                    CheckDistance ();

                    // A new hit lands once tMelee has passed since the last one.
                    if (Time.time - t0Melee > tMelee) {
                        OnMelee ();
                    }

                    break;
                case State.Idle:
				
                    CheckDistance ();

                    tTillLastTurnHead += Time.deltaTime;
                    if (tTillLastTurnHead >= tToNextTurnHead) {
                        OnTurnHead ();
                    }

                    break;
            }
        }

    }

    /// <summary>
    /// Each case plays the matching clip and stores the state; Die also frees the spot and
    /// schedules removal.
    /// </summary>
    public virtual void ChangeState (State newState) {
        switch (newState) {
            case State.Silent:
                state = State.Silent;
                break;
            case State.Demo:
                tTillDemoAnimChange = UnityEngine.Random.Range (3f, 5f);
                state = State.Demo;
                break;	
            case State.Run:
                GetComponent<Animation>().Play ("anim_Run");
                state = State.Run;
                break;
            case State.Retreat:
                GetComponent<Animation>().Play ("anim_Run");
                state = State.Retreat;
                //flip around and run out off screen
                transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                // Instant-deploy units retreat without the go sound.
                if (!isInstantDeploy) {
                    mGeneral.mGameplay.audioSoldierGo.Play ();
                }
                break;
            case State.Idle:
                GetComponent<Animation>().Play ("anim_Idle");
                state = State.Idle;  
                break;  
            case State.Melee:
                // Stopping first lets anim_melee start again from its beginning, and it plays
                // once.
                if (GetComponent<Animation>().isPlaying) {
                    GetComponent<Animation>().Stop ();
                }
                GetComponent<Animation>().Play ("anim_melee");
                GetComponent<Animation>()["anim_melee"].wrapMode = WrapMode.Once;
                state = State.Melee;
                break;
            case State.Shoot:
                GetComponent<Animation>().Play ("anim_Shoot");
                GetComponent<Animation>()["anim_Shoot"].wrapMode = WrapMode.Once;
                state = State.Shoot;
                break;                
            case State.Die:
                GetComponent<Animation>().Play ("anim_Die");
                state = State.Die;
                // On death the unit is removed from its row's soldier list and counted. Invoke
                // calls OnDestroy by name after 2 seconds, and the spot's assignment flags are
                // cleared before it is hidden.
                head.GetComponent<SpriteRenderer>().sprite = spriteDeadFace;
                mGeneral.mGameplay.soldierLists [spotDest.GetComponent<Spot>().rowNum].Remove (transform);
                mGeneral.mGameplay.numSoldierKilled++;
                Invoke ("OnDestroy", 2);
			
                spotDest.GetComponent<Spot>().soldierAssigned = null;
                spotDest.GetComponent<Spot>().isAssigned = false;
                spotDest.GetComponent<Spot>().isOccupied = false;
                spotDest.GetComponent<Spot>().OnChangeState (Spot.State.Hidden);
                break;                 
        }
    }

    /// <summary>
    /// Instant-deploy units never turn their heads; for the rest the timer resets, the next turn
    /// comes in 4 to 12 seconds, and the clip plays at 0.5 to 1 times speed.
    /// </summary>
    public virtual void OnTurnHead () {
        if (!isInstantDeploy) {
            tTillLastTurnHead = 0f;
            tToNextTurnHead = UnityEngine.Random.Range (4f, 12f);
            GetComponent<Animation>().Play ("anim_TurnHead");
            GetComponent<Animation>()["anim_TurnHead"].speed = UnityEngine.Random.Range (0.5f, 1f);
        }
    }

    /// <summary>
    /// Refills and readies the gun at once, so the next Shoot update fires.
    /// </summary>
    public virtual void OnReload () {
        isReadyToShoot = true;
        numBulletLeft = paraMag;
    }

    public virtual void OnReadyToShoot () {
        isReadyToShoot = true;
    }

    /// <summary>
    /// Scans the non-parachuting zombies in this row. Any zombie within rangeMelee is put into
    /// Melee against this soldier, even if the soldier cannot melee. The soldier engages in melee
    /// if it can, otherwise shoots zombies ahead within paraRange. The scan stops at the first
    /// state change. If nothing is in reach, Shoot or Melee falls back to Idle once arrived, or to
    /// Run before that.
    /// </summary>
    public virtual void CheckDistance () {
		
        bool isMeleeAlerted = false;
        bool isShootAlerted = false;

        foreach (Transform zombieEnemy in mGeneral.mGameplay.zombieLists [spotDest.GetComponent<Spot>().rowNum]) {
            float distance = Mathf.Abs (zombieEnemy.position.x - transform.position.x);

            if (zombieEnemy.GetComponent<Zombie>().state != Zombie.State.Parachuting) {
                // With rangeMelee 1 and paraRange 5, a zombie 0.5 ahead starts melee if canMelee,
                // otherwise it starts Shoot through the range check below; one 3 ahead only starts
                // Shoot.
                if (distance < rangeMelee) {
                    isMeleeAlerted = true;
                    zombieEnemy.GetComponent<Zombie>().ChangeState (Zombie.State.Melee);
                    zombieEnemy.GetComponent<Zombie>().OnEngageMelee (transform);
                    zombieEnemy.GetComponent<Zombie>().rowNum = spotDest.GetComponent<Spot>().rowNum;


                    //get into melee state
                    if (state != State.Melee && canMelee && state != State.Retreat) {
                        OnEngageMelee (zombieEnemy);
                        break;
                    }

                }

                if (distance < paraRange) {

                    //check if the zombie is within the row and ahead of the soldiers
                    if (zombieEnemy.position.x > transform.position.x) {

                        isShootAlerted = true;

                        //get into shoot state
                        if (state != State.Melee && state != State.Shoot && canShoot && state != State.Retreat) {
                            ChangeState (State.Shoot);
                            break;
                        }
                    }
                }
            }
        }

        if (isShootAlerted == false) {
            if (state == State.Shoot) {
                if (hasArrived) {
                    ChangeState (State.Idle);
                } else {
                    ChangeState (State.Run);  
                }
            }
        }
        if (isMeleeAlerted == false) {
            if (state == State.Melee) {
                if (hasArrived) {
                    ChangeState (State.Idle);
                } else {
                    ChangeState (State.Run);  
                }
            }
        }
    }

    /// <summary>
    /// Spawns a shell, spends a bullet, records the shot time and aims the bullet line, then picks
    /// targets in this row.
    /// </summary>
    public virtual void OnShoot (bool isPiercing) {
        audioShoot.Play ();

        //shell flipping
        Transform shell = Instantiate (bulletShell);
        shell.position = transform.position + new Vector3 (0.4f, 0.5f, -0.3f);
        shell.GetComponent<BulletShell>().pGround = shell.position + new Vector3 (0, -0.5f, 0);

        GetComponent<Animation>().Play ("anim_Shoot");
			
        numBulletLeft--;
        // Hitting zero prompts the player, and that prompt blocks the automatic reload in Update.
        if (numBulletLeft == 0) {
            OnPromptUserToReload ();
        }

        t0Shoot = Time.time;
        isReadyToShoot = false;

        //bullet line
        bulletLine.eulerAngles = new Vector3 (0f, 0f, Random.Range (-5f, 5f));

        //find the enemy and deal damage
        float minDist = 10;
        Transform closestRightEnemy = null;
        for (int i = mGeneral.mGameplay.zombieLists [spotDest.GetComponent<Spot>().rowNum].Count - 1; i >= 0; i--) {
            Transform zombieEnemy = mGeneral.mGameplay.zombieLists [spotDest.GetComponent<Spot>().rowNum][i];
            if (zombieEnemy.GetComponent<Zombie>().state != Zombie.State.Parachuting) {
                float distance = Mathf.Abs (zombieEnemy.position.x - transform.position.x);
                if (distance < minDist) {
                    closestRightEnemy = zombieEnemy;
                    minDist = distance;
                }

                // A piercing shot damages every non-parachuting zombie within paraRange. With
                // zombies at 2 and 4 and paraRange 5, both are hit.
                if (isPiercing) {        
                    if (distance < paraRange) {//range check
                        // The second argument is true only when this object's exact type is
                        // Shotgunman.
                        zombieEnemy.GetComponent<Zombie>().OnShot (paraDmg, this.GetType () == typeof(Shotgunman), false, false);

                        Transform bloodShoot = Instantiate (mGeneral.mGameplay.prefBloodShoot);
                        Transform bloodSplash = Instantiate (mGeneral.mGameplay.prefBloodSplash);

                        // The hit height follows the bullet line's slope: at 5 degrees and
                        // distance 3, tan ≈ 0.087 gives about 0.26 above the line. An angle stored
                        // as 355 still gives a negative tangent.
                        float hitY = bulletLine.position.y + Mathf.Tan (bulletLine.eulerAngles.z * Mathf.Deg2Rad) * distance;
                        bloodShoot.GetComponent<Transform>().position = new Vector3 (zombieEnemy.position.x, hitY, zombieEnemy.GetComponent<Zombie>().body.position.z - 0.3f);
                        bloodSplash.GetComponent<Transform>().position = new Vector3 (zombieEnemy.position.x, hitY, zombieEnemy.GetComponent<Zombie>().body.position.z - 0.3f);

                        // A hit more than 0.6 above the zombie's base counts as a headshot, once
                        // per zombie.
                        if (hitY > zombieEnemy.position.y + 0.6f && !zombieEnemy.GetComponent<Zombie>().isHeadBlasted) {//headshot
                            zombieEnemy.GetComponent<Zombie>().OnHeadBlast ();
                        }
                    }
                }
            }
        }

        // The closest zombie is hit here unless a piercing shot already hit it inside paraRange,
        // so no zombie takes the damage twice.
        if (closestRightEnemy != null && !(isPiercing && minDist < paraRange)) {
            closestRightEnemy.GetComponent<Zombie>().OnShot (paraDmg, this.GetType () == typeof(Shotgunman), false, false);

            Transform bloodShoot = Instantiate (mGeneral.mGameplay.prefBloodShoot);
            Transform bloodSplash = Instantiate (mGeneral.mGameplay.prefBloodSplash);

            float hitY = bulletLine.position.y + Mathf.Tan (bulletLine.eulerAngles.z * Mathf.Deg2Rad) * minDist;
            bloodShoot.GetComponent<Transform>().position = new Vector3 (closestRightEnemy.position.x, hitY,  closestRightEnemy.GetComponent<Zombie>().body.position.z - 0.3f);
            bloodSplash.GetComponent<Transform>().position = new Vector3 (closestRightEnemy.position.x, hitY, closestRightEnemy.GetComponent<Zombie>().body.position.z - 0.3f);

            if (hitY > closestRightEnemy.position.y + 0.6f && !closestRightEnemy.GetComponent<Zombie>().isHeadBlasted) {//headshot
                closestRightEnemy.GetComponent<Zombie>().OnHeadBlast ();
            }
        }
			
    }

    /// <summary>
    /// Dividing by coefChoco makes chocolate melee about three times stronger (10 becomes about
    /// 30.3); the blood splatter is delayed 0.3 s.
    /// </summary>
    public void OnMelee () {
        t0Melee = Time.time;
        GetComponent<Animation>().Play ("anim_melee");

        if (meleeTarget != null) {
            meleeTarget.GetComponent<Zombie>().OnShot (paraMelee / coefChoco, false, false, true);
            meleeTarget.GetComponent<Zombie>().OnPlayBloodSplatterDelayed (0.3f);
        }

    }
	
    /// <summary>
    /// Multiplying by coefChoco cuts damage taken to a third under chocolate; the state check makes
    /// Die trigger only once.
    /// </summary>
    public virtual void OnAttacked (float damage) {
			
        paraHP -= damage * coefChoco;
        if (paraHP <= 0 && state != State.Die) {
            ChangeState (State.Die);
        }

        // Instant-deploy units skip the face change and the blood splash.
        if (!isInstantDeploy) {
            if (paraHP <= paraHPNext * 0.5f && head.GetComponent<SpriteRenderer>().sprite != spriteUnhappyFace && state != State.Die) {
                head.GetComponent<SpriteRenderer>().sprite = spriteUnhappyFace;
            }

            Transform bloodSplash = Instantiate (mGeneral.mGameplay.prefBloodSplash);
            bloodSplash.position = new Vector3 (transform.position.x, transform.position.y + 0.4f, transform.position.z - 0.1f);
        }

    }

    public virtual void OnArrivalAtSpot () {
        ChangeState (State.Idle);
        hasArrived = true;
    }

    public virtual void OnEngageMelee (Transform meleeTarget) {
        this.meleeTarget = meleeTarget;
        ChangeState (State.Melee);
    }

    public virtual void CalculateStats () {

        foreach (Transform skill in skillList) {
            skill.GetComponent<Skill>().RefreshDescription ();
        }

    }

    /// <summary>
    /// Plays the reload sound after 0.2 s, shows the icon at the soldier, and moves the tutorial on
    /// if it is waiting for this step.
    /// </summary>
    public virtual void OnPromptUserToReload () {
        isWaitingToReload = true;
        Invoke ("PlayReload", 0.2f);
        reloadIcon.GetComponent<ReloadIcon>().OnShow (transform.position);

        if (mGeneral.panelTutorial.isInTutorial && mGeneral.panelTutorial.step == PanelTutorial.Step.PromptToReload) {
            mGeneral.panelTutorial.StartTutorial (PanelTutorial.Step.ClickToReload);
        }
    }

    /// <summary>
    /// Resetting t0Shoot makes the tReload wait count from this click; the tutorial then moves on
    /// to its next step.
    /// </summary>
    public virtual void OnClickToReload () {
        isWaitingToReload = false;
        Invoke ("PlayReload", 0.1f);
        t0Shoot = Time.time;
        reloadIcon.GetComponent<ReloadIcon>().OnHide ();

        if (mGeneral.panelTutorial.isInTutorial && mGeneral.panelTutorial.step == PanelTutorial.Step.ClickToReload) {
            mGeneral.panelTutorial.StartTutorial (PanelTutorial.Step.PickUpGoldDelay);
        }
    }

    public virtual void PlayReload () {
        audioReload.Play ();
    }

    /// <summary>
    /// Saves the current face so it can be restored, and starts the timer that Update checks
    /// against tChocoLength.
    /// </summary>
    public virtual void EatChocolate (float duration) {
        t0Choco = Time.time;
        tChocoLength = duration;

        isUnderChocoEffect = true;
        spriteOriginalFace = head.GetComponent<SpriteRenderer>().sprite;
        head.GetComponent<SpriteRenderer>().sprite = spriteEagerFace;
        coefChoco = 0.33f;
    }

    /// <summary>
    /// On expiry the face shows the unhappy sprite if HP is at half of paraHPNext or below, and
    /// otherwise the saved face.
    /// </summary>
    public virtual void ChocolateEffectDisable () {
        isUnderChocoEffect = false;
        coefChoco = 1;

        if (paraHP <= paraHPNext * 0.5f) {
            head.GetComponent<SpriteRenderer>().sprite = spriteUnhappyFace;
        } else {
            head.GetComponent<SpriteRenderer>().sprite = spriteOriginalFace;
        }

    }

    /// <summary>
    /// Each skill's saved level is read from PlayerPrefs under the object name plus the skill name,
    /// defaulting to 0, and replayed through that many Levelup(false) calls.
    /// </summary>
    public virtual void LoadPara () {
        foreach (Transform skill in skillList) {
            int toLoadLevel = PlayerPrefs.GetInt (this.gameObject.name + skill.gameObject.name, 0);
            for (int i = 0; i < toLoadLevel; i++) {
                skill.GetComponent<Skill>().Levelup (false);
            }
        }
    }

    /// <summary>
    /// Reached through the Invoke in the Die case; it removes the whole game object.
    /// </summary>
    public virtual void OnDestroy () {
        Destroy (this.gameObject);
    }
}
