/*
 * The magazine-size upgrade. It uses the same cost growth as the other skills and shows the
 * soldier's current and next bullet count.
 */
using UnityEngine;

public class SkillMag : Skill 
{
	public override void Awake()
	{
		base.Awake();
		dscpt = "Increase bullet count";
		cost = 3;
	}

	public override void Start()
	{
		base.Start();
		// The first text with numbers is built 0.5 s after Start. Until then, dscpt keeps the
		// plain Awake text.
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
		dscpt = "Increase bullet count\n\nCurrent bullet:     " + soldier.paraMag.ToString() + "\nNext Level:          " + soldier.paraMagNext.ToString();
	}



}
