/*
 * The multi-shot upgrade. It has the same 3-based cost growth and shows the current and next shot
 * counts.
 */
using UnityEngine;

public class SkillMultiShot : Skill 
{
	public override void Awake()
	{
		base.Awake();
		dscpt = "Deliver multiple killing shots";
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
		cost += 3 * lvl;
		RefreshDescription();
	}

	public override void RefreshDescription()
	{
		base.RefreshDescription();
		// The counts come from the soldier's CalculateStats, which base.Levelup calls before this
		// text is rebuilt.
		dscpt = "Deliver multiple killing shots\nCurrent shots:   " + soldier.paraMultiShot.ToString() + "\nNext Level:            " + soldier.paraMultiShotNext.ToString();
	}


}
