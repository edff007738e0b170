/*
 * The upgrade for the boost's duration. Its cost starts at 3 and grows with each level; its text
 * shows the soldier's current and next duration.
 */
using UnityEngine;

public class SkillDuration : Skill
{
	public override void Awake()
	{
		base.Awake();
		dscpt = "Upgrade boost duration";
		cost = 3;
	}

	public override void Start()
	{
		base.Start();
		RefreshDescription();
	}

	public override void Update()
	{
		base.Update();
	}

	public override void Levelup(bool isSaving)
	{
		base.Levelup(isSaving);
		// After levels 1, 2 and 3 the cost becomes 6, 12 and 21.
		cost += 3 * lvl;
		RefreshDescription();
	}

	public override void RefreshDescription()
	{
		base.RefreshDescription();
		// The numbers come from Chocolate.CalculateStats, which base.Levelup has already run.
		dscpt = "Upgrade boost duration\n\nCurrent Duration:  " + soldier.paraDuration.ToString() + "\nNext Level:             " + soldier.paraDurationNext.ToString();
	}


}
