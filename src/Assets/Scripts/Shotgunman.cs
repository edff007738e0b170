/*
 * Sets up a shotgunner that shoots but cannot fight in melee. Awake wires the skills and sets the
 * display text. Update runs the Demo-state loop: it toggles between running and shooting every 3
 * to 6 seconds, and while not running it fires every 1.5 seconds, with a shell and sound.
 * CalculateStats derives damage, HP, magazine and range from four skill levels.
 */
using UnityEngine;

public class Shotgunman : Soldier {

    public Transform skillDmg;
	public Transform skillHP;
	public Transform skillMag;
	public Transform skillRange;

	public override void Awake (){
		base.Awake ();

		foreach (Transform tf in skillList){
			tf.parent = transform;
			tf.GetComponent<Skill> ().soldier = this;
		}

		canShoot = true;
		canMelee = false;

		nameDisplay = "Shotgunner";
		description = "'Shotgunner' \n\nEquiped with a powerful shotgun, they are the stopping power";
		parameter = "Damage: "+paraDmgInitial.ToString()+"\nHP: "+paraHPInitial.ToString();
		specialAbility = "Can push zombies back.";
	}
		

	public override void Start () {
		base.Start ();
	}

	// Update is called once per frame
	public override void Update () {
		base.Update ();

		if(mGeneral != null){
			// The demo only advances while the game is not paused.
			if(mGeneral.mGameplay.isPaused == false){
			switch (state) {
			case State.Demo:
				// When the wait runs out, a running soldier fires once and spawns a shell, and
				// otherwise it resumes running. A new wait is then drawn.
				if(Time.time - t0Demo > tTillDemoAnimChange){
					if(GetComponent<Animation>().IsPlaying ("anim_Run") == true){
						GetComponent<Animation>().Play ("anim_Shoot");
						audioShoot.Play ();
						t0Shoot = Time.time;
						Transform shell = Instantiate (bulletShell);
						shell.position = this.transform.position + new Vector3(0.4f,0.5f,-0.5f);
						shell.GetComponent<BulletShell> ().pGround =shell.position + new Vector3(0,-0.5f,0);
					}else{
						GetComponent<Animation>().Play ("anim_Run");
					}

					tTillDemoAnimChange = Random.Range (3f, 6f);
					t0Demo = Time.time;
				}

				// While not running, it fires again once 1.5 seconds have passed since the last
				// shot.
				if((Time.time - t0Shoot > 1.5f)&&(GetComponent<Animation>().IsPlaying ("anim_Run")== false)){
					GetComponent<Animation>().Play ("anim_Shoot");
					audioShoot.Play ();
					t0Shoot = Time.time;
					Transform shell = Instantiate (bulletShell);
					shell.position = this.transform.position + new Vector3(0.4f,0.5f,-0.5f);
					shell.GetComponent<BulletShell> ().pGround =shell.position + new Vector3(0,-0.5f,0);
				}
				break;
			}
			}
		}
	}
		


	public override void CalculateStats(){
		// Damage gains 3 per level and HP 10. With a base damage of 4, level 2 gives 10 now and 13
		// next.
		paraDmg = skillDmg.GetComponent<Skill> ().lvl * 3f + paraDmgInitial;
		paraHP = skillHP.GetComponent<Skill> ().lvl * 10 + paraHPInitial;
		paraDmgNext = (1 + skillDmg.GetComponent<Skill> ().lvl) * 3f + paraDmgInitial;
		paraHPNext = (1 + skillHP.GetComponent<Skill> ().lvl) * 10 + paraHPInitial;



		// The magazine and range each gain 1 per level, with the Next values one level ahead.
		paraMag = skillMag.GetComponent<Skill> ().lvl * 1 + paraMagInitial;
		paraMagNext = (1 + skillMag.GetComponent<Skill> ().lvl) * 1 + paraMagInitial;
		paraRange = skillRange.GetComponent<Skill> ().lvl * 1 + paraRangeInitial;
		paraRangeNext = (1 + skillRange.GetComponent<Skill> ().lvl) * 1 + paraRangeInitial;

		base.CalculateStats ();
	}


}
