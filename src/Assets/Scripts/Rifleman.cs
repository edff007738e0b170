/*
 * Sets up a rifleman that can both shoot and fight in melee. Awake wires the skills and fills in
 * the display text. While the game is not paused, Update drives a demo loop in the Demo state: at
 * random intervals it toggles between running and shooting, and while not running it fires every
 * 1.5 seconds and spawns a shell. CalculateStats derives damage, HP, melee and range from the
 * skill levels.
 */
using UnityEngine;

public class Rifleman : Soldier {

    public Transform skillDmg;
    public Transform skillMelee;
	public Transform skillHP;
	public Transform skillRange;

	public override void Awake (){
		base.Awake ();

		foreach (Transform tf in skillList){
			tf.parent = transform;
			tf.GetComponent<Skill> ().soldier = this;
		}

		canShoot = true;
		canMelee = true;

		nameDisplay = "Rifleman";
		description = "'Rifleman' \n\nAffordable and quick to deploy, they are the backbone of your army.";
		parameter = "Damage: "+paraDmgInitial.ToString()+"\nHP: "+paraHPInitial.ToString();
		specialAbility = "Can do melee attack";
	}

	// Use this for initialization
	public override void Start () {
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update ();

		// Skips the demo logic when no mGeneral is set or the game is paused.
		if (mGeneral != null) {
			if(mGeneral.mGameplay.isPaused == false){

				switch (state) {
				case State.Demo:
					// When the interval runs out, a running soldier switches to shooting, with
					// sound and a shell. Otherwise it goes back to running. A new wait of 3 to 6
					// seconds is then drawn.
					if(Time.time - t0Demo > tTillDemoAnimChange){
						if(GetComponent<Animation>().IsPlaying ("anim_Run") == true){
							GetComponent<Animation>().Play ("anim_Shoot");
							audioShoot.Play ();
							Transform shell = Instantiate (bulletShell);
							// The shell spawns at an offset from the soldier, and its ground point
							// is set 0.5 below where it spawns.
							shell.position = this.transform.position + new Vector3(0.4f,0.5f,-0.5f);
							shell.GetComponent<BulletShell> ().pGround = shell.position + new Vector3(0,-0.5f,0);
							t0Shoot = Time.time;
						}else{
							GetComponent<Animation>().Play ("anim_Run");
						}

						tTillDemoAnimChange = Random.Range (3f, 6f);
						t0Demo = Time.time;
					}

					// Between toggles, a soldier that is not running fires again every 1.5
					// seconds.
					if((GetComponent<Animation>().IsPlaying ("anim_Run")==false) && Time.time - t0Shoot > 1.5f){
						GetComponent<Animation>().Play ("anim_Shoot");
						audioShoot.Play ();
						t0Shoot = Time.time;
						Transform shell = Instantiate (bulletShell);
						shell.position = this.transform.position + new Vector3(0.4f,0.5f,-0.5f);
						shell.GetComponent<BulletShell> ().pGround = shell.position + new Vector3(0,-0.5f,0);
					}
					break;
				}
			}
		}
	}
		


	public override void CalculateStats(){
		// Per level, damage gains 1, HP 10, melee 3 and range 1. For example, range level 0 gives
		// paraRangeInitial now and one more next.
		paraDmg = skillDmg.GetComponent<Skill> ().lvl * 1f + paraDmgInitial;
		paraHP = skillHP.GetComponent<Skill> ().lvl * 10 + paraHPInitial;
		paraMelee = skillMelee.GetComponent<Skill>().lvl*3 + paraMeleeInitial;
		paraRange = skillRange.GetComponent<Skill> ().lvl * 1 + paraRangeInitial;

		paraDmgNext = (1 + skillDmg.GetComponent<Skill> ().lvl) * 1f + paraDmgInitial;
		paraHPNext = (1 + skillHP.GetComponent<Skill> ().lvl) * 10 + paraHPInitial;
		paraMeleeNext = (1 + skillMelee.GetComponent<Skill> ().lvl) * 3 + paraMeleeInitial;
		paraRangeNext = (1 + skillRange.GetComponent<Skill> ().lvl) * 1 + paraRangeInitial;


		base.CalculateStats ();
	}
}
