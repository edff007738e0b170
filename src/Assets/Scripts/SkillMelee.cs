/*
 * The melee-damage upgrade. It uses the same cost growth as the other skills, 3 then 6, 12, 21.
 */
using UnityEngine;

public class SkillMelee : Skill 
{
	public override void Awake()
	{
		base.Awake();
		dscpt = "Upgrade Melee attack damge";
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
		// The text shows paraMelee and paraMeleeNext as the soldier last calculated them.
		dscpt = "Upgrade Melee Damage\n\nCurrent damage:   " + soldier.paraMelee.ToString() + "\nNext Level:            " + soldier.paraMeleeNext.ToString();
	}


}
