/*
 * The shooting-range upgrade. It has the same cost growth as the other skills and shows paraRange
 * and paraRangeNext.
 */
using UnityEngine;

public class SkillRange : Skill 
{
	public override void Awake()
	{
		base.Awake();
		dscpt = "Increase shooting range";
		cost = 3;
	}

	public override void Start()
	{
		base.Start();
		// The text with numbers is built 0.5 s after Start. Later rebuilds happen on every
		// Levelup.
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
		dscpt = "Increase shooting range.\nCurrent Range:     " + soldier.paraRange.ToString() + "\nNext Level:              " + soldier.paraRangeNext.ToString();
	}


}
