/*
 * Sets up a sniper whose shooting and melee flags are both off and which cannot be deployed on the
 * field. Awake wires the skills and sets the display text. CalculateStats derives only the
 * multi-shot count before the base class runs.
 */
using UnityEngine;

public class Sniper : Soldier {

	public Transform skillMultiShot;

	public override void Awake (){
		base.Awake ();

		foreach (Transform tf in skillList){
			tf.parent = transform;
			tf.GetComponent<Skill> ().soldier = this;
		}

		// The range is fixed at 5, and the deploy flags rule out both instant and field
		// deployment.
		paraRange = 5f;
		canShoot = false;
		canMelee = false;
		isInstantDeploy = false;
		isFieldDeployable = false;

		nameDisplay = "Sniper";
		description = "'Sniper' \n\nDelivers a killing shot!";
		parameter = "\nDamage: Killing";
		specialAbility = "Multiple Shots";
	}

	// Use this for initialization
	public override void Start () {
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update ();	
	}
		
	public override void CalculateStats(){
		
		// The multi-shot count gains 1 per level. For example, a base of 1 at level 2 gives 3 now
		// and 4 next.
		paraMultiShot = skillMultiShot.GetComponent<Skill> ().lvl * 1 + paraMultiShotInitial;
		paraMultiShotNext = (1 + skillMultiShot.GetComponent<Skill> ().lvl) * 1 + paraMultiShotInitial;
		
		base.CalculateStats ();
	}
}
