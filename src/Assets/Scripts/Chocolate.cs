/*
 * Chocolate is a Soldier that can neither shoot nor melee and is not deployed instantly or on the
 * field. Its stats come from two attached skills: one sets the multi-serve count and one sets the
 * boost duration.
 */
using UnityEngine;

public class Chocolate : Soldier
{
	public Transform skillDuration;	// Chocolate
	public Transform skillMulti;	// Chocolate

	public override void Awake()
	{
		base.Awake();

		//skills
		foreach(Transform skill in skillList)
		{
			// Each skill is moved under this soldier and linked back to it, so that Skill.Levelup
			// can call CalculateStats here.
			skill.parent = transform;
			skill.GetComponent<Skill>().soldier = this;
		}
		paraRange = 5f;

		canShoot = false;
		canMelee = false;
		isInstantDeploy = false;
		isFieldDeployable = false;
		nameDisplay = "Chocolate";
		description = "'Chocolate' \n\nBoost gunmen's damage and strength temporarily";
		parameter = "\nDuration: " + paraDurationInitial.ToString();
		specialAbility = "N/A";
	}

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();
	}

	public override void CalculateStats()
	{
		paraMultiShot = skillMulti.GetComponent<Skill>().lvl + paraMultiShotInitial;
		paraMultiShotNext = 1 + skillMulti.GetComponent<Skill>().lvl + paraMultiShotInitial;
		// Each duration level adds 3 to the initial value. With lvl 2 and an initial of 10,
		// paraDuration is 16 and paraDurationNext is 19.
		paraDuration = skillDuration.GetComponent<Skill>().lvl * 3f + paraDurationInitial;
		paraDurationNext = (1 + skillDuration.GetComponent<Skill>().lvl) * 3f + paraDurationInitial;
		base.CalculateStats();
	}
}
