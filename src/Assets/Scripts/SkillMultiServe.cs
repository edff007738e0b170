/*
 * The upgrade for how many targets Chocolate serves. Its numbers reuse the soldier's paraMultiShot
 * fields.
 */
using UnityEngine;

public class SkillMultiServe : Skill 
{
	public override void Awake()
	{
		base.Awake();
		dscpt = "Serve Chocolate to multiple gunmen.";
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
		// In Chocolate these fields equal the skill level plus paraMultiShotInitial, so each level
		// raises the count by one.
		dscpt = "Serve Chocolate to multiple gunmen\nCurrent:            " + soldier.paraMultiShot.ToString() + "\nNext Level:       " + soldier.paraMultiShotNext.ToString();
	}


}
