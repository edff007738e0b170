/*
 * The damage upgrade. Its cost starts at 3, and its text shows the soldier's current and
 * next-level damage.
 */
using UnityEngine;

public class SkillDmg : Skill 
{
	public override void Awake()
	{
		base.Awake();
		dscpt = "Upgrade Damage";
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
		// Cost rises by 3 times the new level, so it goes 3, 6, 12, 21 across levels 0 to 3.
		cost += 3 * lvl;
		// The text is rebuilt after base.Levelup, so it shows the values CalculateStats has just
		// recomputed.
		RefreshDescription();
	}

	public override void RefreshDescription()
	{
		base.RefreshDescription();
		dscpt = "Upgrade Damage\n\nCurrent Damage:  " + soldier.paraDmg.ToString() + "\nNext Level:            " + soldier.paraDmgNext.ToString();
	}


}
