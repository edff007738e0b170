/*
 * Sets up a sandbag obstacle that cannot shoot or fight in melee but deploys instantly and
 * upgrades only HP. ChangeState drives its few states. Retreating hands the sandbag to
 * OnRecycleSoldier. Dying plays a clip, removes it from its row and frees its spot. Being attacked
 * plays a hit clip before the base class handles the damage.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sandbag : Soldier {

	public Transform skillHP;

	public override void Awake (){
		base.Awake ();

		foreach (Transform tf in skillList){
			tf.parent = transform;
			tf.GetComponent<Skill> ().soldier = this;
		}

		// The range is fixed at 5 in Awake.
		paraRange = 5f;
		canShoot = false;
		canMelee = false;
		isInstantDeploy = true;

		nameDisplay = "Sandbag";
		description = "'Sandbag' \n\nZombies Shall Not Pass!";
		parameter = "\nHP: "+paraHPInitial.ToString();
		specialAbility = "N/A";
	}

	// Use this for initialization
	public override void Start () {
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update ();	
	}

	public override void ChangeState(State newState){
		switch (newState) {
		case State.Demo:
			tTillDemoAnimChange = Random.Range (3f, 5f);
			state = State.Demo;
			break;
		case State.Run:
			state = State.Run;
			break;
		case State.Retreat:
			// Retreat sets no state of its own and only passes this transform to OnRecycleSoldier.
			mGeneral.mGameplay.OnRecycleSoldier(transform);
			break;
		case State.Idle:
			if(GetComponent<Animation>().isPlaying == true){
				GetComponent<Animation>().Stop();
			}

			state = State.Idle;
			break;
		case State.Die:
			GetComponent<Animation>().Play ("anim_die_object");
			state = State.Die;

			// Leaves the row list and schedules OnDestroy after 2 seconds. The destination spot is
			// then cleared of its soldier, marked unassigned and unoccupied, and hidden.
			mGeneral.mGameplay.soldierLists[spotDest.GetComponent<Spot>().rowNum].Remove(transform);
			Invoke("OnDestroy",2.0f);

			//free the spot
			spotDest.GetComponent<Spot>().soldierAssigned = null;
			spotDest.GetComponent<Spot>().isAssigned = false;
			spotDest.GetComponent<Spot>().isOccupied =  false;
			spotDest.GetComponent<Spot>().OnChangeState(Spot.State.Hidden);
			break;
			
		}
	}

	public virtual void OnEngageMelee(Transform meleeTarget){
		// Only stores the target; nothing else happens here.
		this.meleeTarget = meleeTarget;
	}

	public override void OnAttacked(float damage){
		// The hit clip plays before the base class applies the damage.
		GetComponent<Animation>().Play ("anim_attacked_object");

		base.OnAttacked (damage);
	}



	public override void CalculateStats(){
		// HP gains 50 per level. With a base of 100, level 1 gives 150 now and 200 next.
		paraHP = skillHP.GetComponent<Skill> ().lvl * 50 + paraHPInitial;
		paraHPNext = (1 + skillHP.GetComponent<Skill> ().lvl) * 50 + paraHPInitial;

		base.CalculateStats ();
	}
}
