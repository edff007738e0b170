/*
 * The pierce-chance upgrade. Its text shows the soldier's current and next-level chance as
 * percentages.
 */
using UnityEngine;

public class SkillPierce : Skill 
{
	public override void Awake()
	{
		base.Awake();
		dscpt = "Increase chance of piercing";
		cost = 3;
	}

	public override void Start()
	{
		base.Start();
		// As with the magazine and range skills, the first text with numbers is built 0.5 s after
		// Start rather than at once.
		Invoke("RefreshDescription", 0.5f);
	}

	public override void Update()
	{
		base.Update();
	}

	public override void Levelup(bool isSaving)
	{
		base.Levelup(isSaving);
		cost += 3 * lvl;
		RefreshDescription();
	}

	public override void RefreshDescription()
	{
		base.RefreshDescription();
		// The values are followed by a percent sign, so paraPierce is shown as a percentage.
		dscpt = "Increase chance of shooting through.\nCurrent Chance:     " + soldier.paraPierce.ToString() + "%\nNext Level:              " + soldier.paraPierceNext.ToString() + "%";
	}

}
