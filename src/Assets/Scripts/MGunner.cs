/*
 * Sets up a heavy gunner soldier that fights only by shooting. Awake attaches each skill to this
 * soldier and fills in the display text. ChangeState swaps the leg and gun sprites on child
 * objects found by name and plays the clip for each state. OnShoot hits the nearest zombie in the
 * soldier's row, or every zombie in range when piercing. CalculateStats turns the damage and HP
 * skill levels into current and next-level stats before the base class runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGunner : Soldier {

    public Transform skillDmg;
	public Transform skillHP;
	public Sprite spriteLegBent;
	public Sprite spriteLegStraight;
	public Sprite spriteGunFront;
	public Sprite spriteGunBack;

	public override void Awake (){
		base.Awake ();

		// Each skill transform is moved under this soldier and given a back reference to it, so
		// every Skill's soldier field points here.
		foreach (Transform tf in skillList){
			tf.parent = transform;
			tf.GetComponent<Skill> ().soldier = this;
		}

		canShoot = true;
		canMelee = false;

		nameDisplay = "Heavey M. Gunner";
		description = "Ultimate shooting machine.";
		// Built from the Initial values, so the text shows base stats whatever the skill levels
		// are.
		parameter = "Damage: "+paraDmgInitial.ToString()+"\nHP: "+paraHPInitial.ToString();
		specialAbility = "N/A";
	}


	public override void Start () {
		base.Start ();
	}

	// Update is called once per frame
	public override void Update () {
		base.Update();
	}
    

	public override void ChangeState(State newState){
		switch (newState) {
		case State.Demo:
			// Demo only picks a random wait of 3 to 5 seconds and starts no animation here.
			tTillDemoAnimChange = Random.Range (3f, 5f);
			state = State.Demo;
			break;
		case State.Run:
			// GetComponentsInChildren also returns this transform and deeper descendants, so the
			// sprite swap depends only on the names "Leg Front", "Leg Back" and "Gun". Running
			// uses straight legs and the back-slung gun sprite.
			Transform[] sprites = GetComponentsInChildren<Transform>();
			foreach (Transform spt in sprites){
				if(spt.name == "Leg Front" || spt.name == "Leg Back"){
					spt.GetComponent<SpriteRenderer> ().sprite = spriteLegStraight;
				}
				if(spt.name == "Gun"){
					spt.GetComponent<SpriteRenderer> ().sprite = spriteGunBack;
				}
			}

			GetComponent<Animation>().Play ("anim_RunLoadOnBack");
			state = State.Run;
			break;
		case State.Retreat:
			sprites = GetComponentsInChildren<Transform>();
			foreach (Transform spt in sprites){
				if(spt.name == "Leg Front" || spt.name == "Leg Back"){
					spt.GetComponent<SpriteRenderer> ().sprite = spriteLegStraight;
				}
				if(spt.name == "Gun"){
					spt.GetComponent<SpriteRenderer> ().sprite = spriteGunBack;
				}
			}
			GetComponent<Animation>().Play ("anim_RunLoadOnBack");
			state = State.Retreat;
			// Negating the x scale mirrors the whole soldier to face the other way, for example 1
			// becomes -1. A second Retreat would flip it back.
			transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
			break;
		case State.Idle:
			sprites = GetComponentsInChildren<Transform>();
			foreach (Transform spt in sprites){
				if(spt.name == "Leg Front" || spt.name == "Leg Back"){
					spt.GetComponent<SpriteRenderer> ().sprite = spriteLegBent;
				}
				if(spt.name == "Gun"){
					spt.GetComponent<SpriteRenderer> ().sprite = spriteGunFront;
				}
			}
			// Stopping any playing clip first makes the idle clip start from its beginning.
			if(GetComponent<Animation>().isPlaying == true){
				GetComponent<Animation>().Stop();
			}


			GetComponent<Animation>().Play ("anim_IdleDown");
			state = State.Idle;
			break;
		case State.Melee:
			if(GetComponent<Animation>().isPlaying == true){
				GetComponent<Animation>().Stop();
			}

			GetComponent<Animation>().Play ("anim_melee");
			state = State.Melee;
			break;
		case State.Shoot:
			sprites = GetComponentsInChildren<Transform>();
			foreach (Transform spt in sprites){
				if(spt.name == "Leg Front" || spt.name == "Leg Back"){
					spt.GetComponent<SpriteRenderer> ().sprite = spriteLegBent;
				}
				if(spt.name == "Gun"){
					spt.GetComponent<SpriteRenderer> ().sprite = spriteGunFront;
				}
			}
			if(GetComponent<Animation>().isPlaying == true){
				GetComponent<Animation>().Stop();
			}


			GetComponent<Animation>().Play ("anim_ShootDown");
			state = State.Shoot;
			break;
		case State.Die:
			sprites = GetComponentsInChildren<Transform>();
			foreach (Transform spt in sprites){
				if(spt.name == "Leg Front" || spt.name == "Leg Back"){
					spt.GetComponent<SpriteRenderer> ().sprite = spriteLegStraight;
				}
				if(spt.name == "Gun"){
					spt.GetComponent<SpriteRenderer> ().sprite = spriteGunBack;
				}
			}

			// Dying uses the running sprites, then the child named "Head" gets the dead face.
			GetComponent<Animation>().Play ("anim_Die");
			state = State.Die;
			sprites = GetComponentsInChildren<Transform>();
			foreach (Transform spt in sprites){
				if(spt.name == "Head"){
					spt.GetComponent<SpriteRenderer> ().sprite = spriteDeadFace;
				}
			}

			// The soldier leaves its row's list, found through the destination spot's rowNum, so
			// row-based lookups no longer include it. OnDestroy is invoked by name after 2
			// seconds, which leaves time for the death clip.
			mGeneral.mGameplay.soldierLists[spotDest.GetComponent<Spot>().rowNum].Remove(transform);
			Invoke("OnDestroy",2.0f);
			break;

		}
	}

	public override void OnShoot(bool isPiercing){
		audioShoot.Play ();
		// The shoot clip plays at triple speed and a 0.3 blend weight for each shot.
		GetComponent<Animation>()["anim_ShootDown"].speed = 3f;
		GetComponent<Animation>()["anim_ShootDown"].weight = 0.3f;

		GetComponent<Animation>().Play ("anim_ShootDown");

		// Uses one bullet, stamps the shot time and clears the ready flag.
		numBulletLeft--;
		t0Shoot = Time.time;
		isReadyToShoot = false;

		// The starting cutoff of 10 means a zombie 10 or more units away on x is never chosen.
		// With zombies at distances 3 and 7, the target is the one at 3.
		Transform enemyTarget = null;
		float rClosestZombie = 10f;
		// Looping over a ToArray copy keeps the loop valid even if the row's zombie list changes
		// while a hit is handled.
		foreach (Transform zombie in mGeneral.mGameplay.zombieLists[spotDest.GetComponent<Spot>().rowNum].ToArray ()){
			float rEnemy = Mathf.Abs (zombie.position.x - transform.position.x);
			if(rEnemy < rClosestZombie){
				enemyTarget = zombie;
				rClosestZombie = rEnemy;
			}

			// When piercing, every zombie in the row closer than paraRange is hit and gets its own
			// blood effects.
			if (isPiercing == true){
				if(rEnemy < paraRange){
					// The second argument is true only for a Shotgunman, so it is false here.
					zombie.GetComponent<Zombie> ().OnShot (paraDmg,(this.GetType() == typeof(Shotgunman)),false,false);

					Transform bloodFlow = Instantiate (mGeneral.mGameplay.prefBloodShoot);
					Transform bloodSplash = Instantiate (mGeneral.mGameplay.prefBloodSplash);
					// The blood height follows the bullet line's slope: y = line y + tan(angle) ×
					// distance. At 0° it equals the line's y. At 45° and a distance of 2 it is 2
					// higher.
					float yBlood = bulletLine.position.y + Mathf.Tan (bulletLine.eulerAngles.z * Mathf.Deg2Rad) * rEnemy;
					bloodFlow.transform.position = new Vector3 (zombie.position.x,yBlood,zombie.position.z-0.3f);
					bloodSplash.transform.position = new Vector3 (zombie.position.x,yBlood,zombie.position.z-0.3f);
				}
			}
		}
		// The single hit is skipped when a piercing shot already struck the closest zombie in
		// range, so that zombie is not hit twice.
		if(enemyTarget != null && !(isPiercing && rClosestZombie < paraRange)){
			enemyTarget.GetComponent<Zombie> ().OnShot (paraDmg,(this.GetType() == typeof(Shotgunman)),false,false);

			Transform bloodFlow = Instantiate (mGeneral.mGameplay.prefBloodShoot);
			Transform bloodSplash = Instantiate (mGeneral.mGameplay.prefBloodSplash);
			float yBlood = bulletLine.position.y + Mathf.Tan (bulletLine.eulerAngles.z * Mathf.Deg2Rad) * rClosestZombie;
			bloodFlow.transform.position = new Vector3 (enemyTarget.position.x,yBlood,enemyTarget.position.z-0.3f);
			bloodSplash.transform.position = new Vector3 (enemyTarget.position.x,yBlood,enemyTarget.position.z-0.3f);
		}
	}

	public override void CalculateStats(){
		// Damage gains 2 per level and HP 10 per level. The Next values use one level more. For
		// example, level 2 with a base damage of 5 gives 9 now and 11 next.
		paraDmg = skillDmg.GetComponent<Skill> ().lvl * 2f + paraDmgInitial;
		paraHP = skillHP.GetComponent<Skill> ().lvl * 10f + paraHPInitial;

		paraDmgNext = (1 + skillDmg.GetComponent<Skill> ().lvl) * 2f + paraDmgInitial;
		paraHPNext = (1 + skillHP.GetComponent<Skill> ().lvl) * 10f + paraHPInitial;

		// The base call runs after all derived stats are set.
		base.CalculateStats ();
	}


}
