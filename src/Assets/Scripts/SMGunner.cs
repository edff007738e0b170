/*
 * Sets up a machine gunner that fires quickly and can upgrade piercing. Awake wires the skills and
 * sets the display text. Update runs a demo loop that toggles between running and shooting every 2
 * to 4 seconds. While not running, it fires every 0.2 seconds, with a shell and sound. OnShoot
 * tunes the shoot clip and then passes the shot to the base class. CalculateStats derives damage,
 * HP and pierce.
 */
using UnityEngine;

public class SMGunner : Soldier {

    public Transform skillDmg;
	public Transform skillHP;
	public Transform skillPierce;

	public override void Awake (){
		base.Awake ();
		foreach (Transform tf in skillList){
			tf.parent = transform;
			tf.GetComponent<Skill> ().soldier = this;
		}

		canShoot = true;
		canMelee = false;

		nameDisplay = "Machine Gunner";
		description = "'Machine Gunner' \n\nShoots a row of bullets quickly. They do more damage than Rifleman";
		parameter = "Damage: "+paraDmgInitial.ToString()+"\nHP: "+paraHPInitial.ToString();
		specialAbility = "N/A";
	}

	public override void Start () {
		base.Start ();
	}

	// Update is called once per frame
	public override void Update () {
		base.Update ();

		// The demo only runs when mGeneral exists and gameplay is not paused.
		if (mGeneral != null) {
			if(mGeneral.mGameplay.isPaused == false){
				
				switch (state) {
				case State.Demo:
					if(Time.time - t0Demo > tTillDemoAnimChange){
						if(GetComponent<Animation>().IsPlaying ("anim_Run") == true){
							GetComponent<Animation>().Play ("anim_Shoot");
							// The speed is set again on each play, so the shoot clip always runs
							// at triple speed in the demo.
							GetComponent<Animation>()["anim_Shoot"].speed = 3f;
							audioShoot.Play ();
							Transform shell = Instantiate (bulletShell);
							shell.position = this.transform.position + new Vector3(0.4f,0.5f,-0.5f);
							shell.GetComponent<BulletShell> ().pGround = shell.position + new Vector3(0,-0.5f,0);
							t0Shoot = Time.time;
						}else{
							GetComponent<Animation>().Play ("anim_Run");
						}

						// This soldier uses a shorter random toggle interval of 2 to 4 seconds.
						tTillDemoAnimChange = Random.Range (2f, 4f);
						t0Demo = Time.time;
					}

					// The 0.2-second gap between demo shots gives the rapid-fire look.
					if((GetComponent<Animation>().IsPlaying ("anim_Run")==false) && Time.time - t0Shoot > 0.2f){
						GetComponent<Animation>().Play ("anim_Shoot");
						GetComponent<Animation>()["anim_Shoot"].speed = 3f;
						audioShoot.Play ();
						Transform shell = Instantiate (bulletShell);
						shell.position = this.transform.position + new Vector3(0.4f,0.5f,-0.5f);
						shell.GetComponent<BulletShell> ().pGround = shell.position + new Vector3(0,-0.5f,0);
						t0Shoot = Time.time;
					}
					break;
				}
			}
		}
	}

	public override void OnShoot(bool isPiercing){
		// The shoot clip is set to triple speed and a light 0.1 blend weight before the base class
		// handles the shot.
		GetComponent<Animation>()["anim_Shoot"].speed = 3f;
		GetComponent<Animation>()["anim_Shoot"].weight = 0.1f;

		base.OnShoot(isPiercing);
	}

	public override void CalculateStats(){
		paraDmg = skillDmg.GetComponent<Skill> ().lvl * 1f + paraDmgInitial;
		paraHP = skillHP.GetComponent<Skill> ().lvl * 10 + paraHPInitial;
		// Pierce gains 8 per level. With a base of 10, level 1 gives 18 now and 26 next. Damage
		// gains 1 and HP 10 per level.
		paraPierce = skillPierce.GetComponent<Skill> ().lvl * 8 + paraPierceInitial;

		paraDmgNext = (1 + skillDmg.GetComponent<Skill> ().lvl) * 1f + paraDmgInitial;
		paraHPNext = (1 + skillHP.GetComponent<Skill> ().lvl) * 10 + paraHPInitial;
		paraPierceNext = (1 + skillPierce.GetComponent<Skill> ().lvl) * 8 + paraPierceInitial;

		base.CalculateStats ();
	}

}
