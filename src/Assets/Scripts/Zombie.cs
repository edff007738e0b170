/*
 * Runs one zombie enemy as a state machine. Awake finds the manager and the body-part children,
 * then starts the zombie in Demo. Update acts on the current state on each frame that is not
 * paused, and ChangeState sets the animation and side effects of each transition. Damage comes in
 * through OnShot, which subtracts HP and picks death, knock-back or a flinch. Melee starts with
 * OnEngageMelee, then Update calls OnMelee repeatedly, and OnMelee schedules damage and a claw
 * effect through named Invoke calls. Dying removes the zombie from its row list, drops gold and
 * schedules destruction, so the method names in Invoke strings must stay in step with the methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class Zombie : MonoBehaviour
{
	/// <summary>
	/// ChangeState has no case for Retreat or Shoot, so passing either one leaves state as it was.
	/// </summary>
	public enum State
	{
		Run,
		Retreat,
		Idle,
		Shoot,
		ShotBack,
		Die,
		DieDisintegrate,
		Melee,
		KnockedBack,
		Demo,
		Parachuting,
	}
	
	public ManagerGeneral mGeneral;
	public Sprite spriteBlastedHead;
	
	public Transform body;
	public Transform head;
	public Transform armFront;
	public Transform armBack;
	public Transform legFront;
	public Transform legBack;
	public Transform skullFrag;
	public Transform shadow;
	public Transform bloodTrail;
	public List<Transform> bodyParts;
	
	public Transform meleeTarget;
	
	public float speed;
	public float speedWalkAnim;
	/// <summary>
	/// Update attacks again once Time.time - t0Melee exceeds tMelee, and OnMelee resets t0Melee.
	/// </summary>
	public float t0Melee;
	public float tMelee;
	/// <summary>
	/// Limits blood drops to at most one per tBlood seconds, which is 0.2 after Awake.
	/// </summary>
	public float t0Blood;
	public float tBlood;
	/// <summary>
	/// Knock-back timing and shape: start time, duration, horizontal distance, arc height, and the
	/// start position captured by ChangeState.
	/// </summary>
	float t0KnockBack;
	float tKnockBack;
	float distanceKnockBack;
	float heightKnockBack;
	Vector2 pInitialKnockBack;
	public float paraMelee;
	
	public float paraHP;
	/// <summary>
	/// Index into mGeneral.mGameplay.zombieLists; dying removes this transform from that row.
	/// </summary>
	public int rowNum;
	public int goldAmount;
	
	public List<AudioSource> audioRoarList;
	public float t0Audio;
	public float tIntervalAudio;
	
	public AudioSource audioBloodSplatter;
	public AudioSource audioBloodSplatter2;
	
	public bool isHeadBlasted;
	public bool isParachuting;
	public bool isHeavy;
	public bool isWeaponAttached;
	
	public State state;

	/// <summary>
	/// Subclasses call this first and then override defaults such as speedWalkAnim or isHeavy.
	/// FindBodyPart runs here so bodyParts is filled before any death path reads it.
	/// </summary>
	public virtual void Awake () {
		// Assign Manager
		GameObject gManagerGeneral = GameObject.Find("ManagerGeneral");
		mGeneral = gManagerGeneral.GetComponent<ManagerGeneral>();
		FindBodyPart();
		
		speedWalkAnim = 0.7f;
		tKnockBack = 0.3f;
		distanceKnockBack = 1f;
		heightKnockBack = 0.2f;
		tBlood = 0.2f;
		// The first roar interval falls between 5 and 11 seconds. Later intervals set in Run fall
		// between 3 and 7 seconds.
		tIntervalAudio = 8f + Random.Range(-3f, 3f);
		// Integer Random.Range excludes its maximum, so the gold amount is 10 to 14.
		goldAmount = Random.Range(10, 15);
		// Demo does nothing in Update, so the zombie stays still until another state is set.
		ChangeState(State.Demo);
	}
	
	public virtual void Start () {
		
		// Heavy
		if (isHeavy == true) {
			// Runs after every Awake, so a subclass that sets isHeavy in Awake gets its knock-back
			// distance reduced from 1 to 0.3.
			distanceKnockBack *= 0.3f;
		}
		
	}
	
	public virtual void Update () {
		if (mGeneral.mGameplay.isPaused == false) {
		
			switch(state) {
			case State.Demo:
				break;
				
			case State.Run:
				// Move Forward
				transform.Translate(speed*Time.deltaTime, 0, 0);
				
				// If touch left edge,level fail
				if (transform.position.x < -6.2f 
					&& mGeneral.mGameplay.stage != ManagerGameplay.Stage.Finishing) {
					// Crossing x = -6.2 fails the level unless the stage is already Finishing.
					// Setting isPaused then freezes every zombie's Update.
					mGeneral.mGameplay.OnLevelFinishReady(false);
					// Pause for black screen
					mGeneral.mGameplay.isPaused = true;
				}
				
				// Audio
				if (Time.time - t0Audio > tIntervalAudio) {
					int iRandom = Random.Range(0, audioRoarList.Count);
					audioRoarList[iRandom].Play();
					t0Audio = Time.time;
					tIntervalAudio = 5f + Random.Range(-2f, 2f);
				}
				break;
				
			case State.ShotBack:
				// The flinch lasts until the zombie_shot animation state stops being enabled, and
				// then the zombie walks again.
				if (GetComponent<Animation>()["zombie_shot"].enabled == false)
					ChangeState(State.Run);
				break;
				
			case State.Melee:
				if (meleeTarget != null) {
					// Target has been killed
					if (meleeTarget.GetComponent<Soldier>().state == Soldier.State.Die) {
						ChangeState(State.Run);
						meleeTarget = null;
					}
					// Physically too far away
					else if (Mathf.Abs(transform.position.x - meleeTarget.position.x) >= 1f) {
						ChangeState(State.Run);
						meleeTarget = null;
					}
					// Ready to attack
					else if (Time.time - t0Melee > tMelee) {
						OnMelee();
					}
						
					// Audio
					if (Time.time - t0Audio > tIntervalAudio) {
						// Unlike Run, this branch does not re-randomise tIntervalAudio.
						int iRandom = Random.Range(0, audioRoarList.Count);
						audioRoarList[iRandom].Play();
						t0Audio = Time.time;
					}
				}
				else {
					// With no target, the zombie returns to walking.
					ChangeState(State.Run);
				}
				break;
				
			case State.Idle:
				break;
				
			case State.KnockedBack:
				// With progress p = elapsed / 0.3, the height is 0.2·sin(pπ) and the distance is a
				// clamped lerp to distanceKnockBack. At 0.15 s, p = 0.5, which gives a height of
				// 0.2 at the peak and a distance of 0.5.
				float height = heightKnockBack * Mathf.Sin((Time.time-t0KnockBack) / tKnockBack * Mathf.PI);
				float distance = Mathf.Lerp(0, distanceKnockBack, (Time.time-t0KnockBack)/tKnockBack);
				transform.position = new Vector3(pInitialKnockBack.x+distance, pInitialKnockBack.y + height, transform.position.z);
				if (Time.time - t0KnockBack > tKnockBack) {
					ChangeState(State.Run);
					// Snaps x to the exact end point so frame timing cannot leave the zombie short
					// of it.
					transform.position = new Vector3(pInitialKnockBack.x + distanceKnockBack, transform.position.y, transform.position.z);
				}
				break;
			}
		}
	}
	
	public virtual void ChangeState(State newState) {
		switch(newState) {
		case State.Demo:
			state = State.Demo;
			break;
			
		case State.Run:
			// Entering Run always clears meleeTarget.
			GetComponent<Animation>().Play("zombie_walk");
			GetComponent<Animation>()["zombie_walk"].speed = speedWalkAnim;
			state = State.Run;	
			meleeTarget = null;
			break;
			
		case State.Idle:
			if (GetComponent<Animation>().isPlaying == true)
				GetComponent<Animation>().Stop();
			GetComponent<Animation>().Play("anim_Idle");
			state = State.Idle;
			break;
			
		case State.Melee:
			GetComponent<Animation>().Play("zombie_attack");
			state = State.Melee;
			break;
		
		case State.Die:
			GetComponent<Animation>().Play("zombie_die");
			Invoke("OnDestroy", 3f);
			// The fade starts at 2.5 s and lasts 0.5 s, so it ends as the object is destroyed at 3
			// s.
			Invoke("BodyPartFade", 2.5f);
			OnDropGold();
			mGeneral.mGameplay.zombieLists[rowNum].Remove(transform);
			state = State.Die;
			break;
		
		case State.DieDisintegrate:
			OnDisintegrate();
			OnDropGold();
			mGeneral.mGameplay.zombieLists[rowNum].Remove(transform);
			// Records the state as Die, not DieDisintegrate. The body parts were unparented first,
			// so they outlive the Destroy that runs 0.8 s later.
			state = State.Die;
			Invoke("OnDestroy", 0.8f);
			break;
			
		case State.KnockedBack:
			// Update measures the arc from this position and time.
			pInitialKnockBack = transform.position;
			t0KnockBack = Time.time;
			state = newState;
			break;
		
		case State.ShotBack:
			state = State.ShotBack;
			GetComponent<Animation>().Play("zombie_shot");
			break;
			
		case State.Parachuting:
			state = newState;
			break;
		}
	}
	
	/// <summary>
	/// Entering Melee does not reset t0Melee, so the first hit comes as soon as tMelee has passed
	/// since the previous attack.
	/// </summary>
	public virtual void OnEngageMelee(Transform meleeTarget) {
		this.meleeTarget = meleeTarget;
		ChangeState(State.Melee);
	}
	
	public void OnMelee() {
		t0Melee = Time.time;
		GetComponent<Animation>().Play("zombie_attack");	// Need after assigning new t0Melee
		// Damage lands 0.5 s after the swing starts and the claw appears at 0.3 s. Both callbacks
		// check paraHP > 0, so a zombie killed in between does neither.
		Invoke("DealDamageToTarget", 0.5f);
		Invoke("GenerateClawCurve", 0.3f);
	}
	
	public void DealDamageToTarget () {
		// meleeTarget may have been cleared while the Invoke was pending.
		if (meleeTarget != null && paraHP > 0)
			meleeTarget.GetComponent<Soldier>().OnAttacked(paraMelee);
	}
	
	public void GenerateClawCurve () {
		if (transform != null && paraHP > 0) {
			Transform claw = Instantiate(mGeneral.mGameplay.prefClawCurve);
			claw.position = transform.position + new Vector3(-0.4f, 0.6f, -0.3f);
			claw.eulerAngles = new Vector3(0, 0, Random.Range(-10f, 30f));
			claw.GetComponent<ClawCurve>().StartColorChange(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 0.2f);
		}
	}
	
	/// <summary>
	/// Example: with paraHP 100 and damage 120, HP becomes -20, so the zombie dies, disintegrating
	/// on a 30% roll or when isDisintegrating is set. A hit that does not kill has no effect when
	/// isMelee is true. Otherwise a flagged hit knocks the zombie back, and an unflagged hit pushes
	/// a non-heavy zombie 0.05 right and makes it flinch.
	/// </summary>
	public virtual void OnShot(float damage, bool isKnockingBack, bool isDisintegrating, bool isMelee) {
		// Blood Drop
		if (Time.time - t0Blood > tBlood) {
			Transform bloodDrop = Instantiate(mGeneral.mGameplay.prefBloodDrop);
			bloodDrop.GetComponent<BloodDrop>().OnAppear(transform.position + new Vector3(0, -0.2f, 1f));
			t0Blood = Time.time;
		}
		
		paraHP -= damage;
		
		if (paraHP <= 0) {
			if (Random.Range(0f, 1f) < 0.3f || isDisintegrating == true) {
				ChangeState(State.DieDisintegrate);
			}
			else {
				ChangeState(State.Die);
			}
		}
		else if (isMelee == false) {
			if (isKnockingBack == true) {
				ChangeState(State.KnockedBack);
			}
			else if (isHeavy == false) {
				transform.position += new Vector3(0.05f, 0, 0);
				ChangeState(State.ShotBack);
			}
		}
	}
	
	public virtual void OnShotSniper() {
		// 120 damage with disintegration forced.
		OnShot(120f, false, true, false);
	}
	
	public virtual void OnShotSniperDelayed(float delay) {
		Invoke("OnShotSniper", delay);
	}
	
	/// <summary>
	/// Matches exact child names, and the search includes the root itself. The shadow is kept out
	/// of bodyParts, so it neither flies nor fades.
	/// </summary>
	public virtual void FindBodyPart () {
		Transform[] aTransforms = GetComponentsInChildren<Transform>();
		foreach (Transform child in aTransforms) {
			switch (child.name) {
			case "Body":
				body = child;
				bodyParts.Add(child);
				break;
			case "Head":
				head = child;
				bodyParts.Add(child);
				break;
			case "Arm Front":
				armFront = child;
				bodyParts.Add(child);
				break;
			case "Arm Back":
				armBack = child;
				bodyParts.Add(child);
				break;
			case "Leg Front":
				legFront = child;
				bodyParts.Add(child);
				break;
			case "Leg Back":
				legBack = child;
				bodyParts.Add(child);
				break;
			case "Shadow":
				shadow = child;
				break;

			}
			
		}
	}
	
	public virtual void OnDisintegrate() {
		audioBloodSplatter2.Play();
		foreach (Transform bodyPart in bodyParts) {
			// Unparenting lets each part keep flying after the zombie object is destroyed. Each
			// part gets an x velocity of -1.8 to 1.8, a y velocity of 1 to 3, a spin of -300 to
			// 400, and a ground level 0.2 below the zombie.
			bodyPart.parent = null;
			bodyPart.GetComponent<BodyPart>().StartFlying
			(new Vector2(Random.Range(-1.8f, 1.8f), Random.Range(1f, 3f)), 
				Random.Range(-300f, 400f), transform.position.y-0.2f);
		}
	}
	
	public virtual void BodyPartFade () {
		foreach (Transform bodyPart in bodyParts) {
			// Skips parts that have already been destroyed.
			if (bodyPart != null)
				bodyPart.GetComponent<BodyPart>().StartColorChange(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 0.5f);
		}
	}
	
	public virtual void OnHeadBlast() {
		isHeadBlasted = true;
		head.GetComponent<SpriteRenderer>().sprite = spriteBlastedHead;
		head.GetComponent<BodyPart>().isNotFlyingButBloodTrail = true;
		// Clones the skullFrag object and sends it flying to the right with an x velocity of 1.5
		// to 2.5.
		Transform skullFrag = Instantiate(this.skullFrag);
		skullFrag.position = new Vector3(transform.position.x, transform.position.y + 0.6f, transform.position.z - 0.2f);
		skullFrag.GetComponent<BodyPart>().StartFlying
		(new Vector2(Random.Range(1.5f, 2.5f), Random.Range(1f, 3f)), Random.Range(-500f, -400f), transform.position.y-0.2f);
	}
	
	public virtual void OnDropGold() {
		// Places the gold 0.3 closer in z than the zombie.
		mGeneral.mGameplay.OnGenerateGold(new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.3f), goldAmount);
	}
	
	public virtual void OnDying() {}
	
	public virtual void OnPlayBloodSplatterDelayed(float delay) {
		Invoke("OnPlayBloodSplatter", delay);
	}
	
	public virtual void OnPlayBloodSplatter () {
		audioBloodSplatter.Play();
	}
	
	public virtual void OnDestroy () {
		Destroy(gameObject);
	}
}
