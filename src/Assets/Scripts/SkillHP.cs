/*
 * The health upgrade. Its cost starts at 3 and grows by 3 times each new level.
 */
using UnityEngine;

public class SkillHP : Skill 
{
	public override void Awake()
	{
		base.Awake();
		// No text is set in Awake. RefreshDescription in Start builds it from the soldier's
		// current HP.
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
		dscpt = "Upgrade Health\n\nCurrent HP:   " + soldier.paraHP.ToString() + "\nNext Level:    " + soldier.paraHPNext.ToString();
	}


}
