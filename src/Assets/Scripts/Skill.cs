/*
 * Base for soldier upgrades. Levelup raises lvl, makes the owning soldier recompute its stats, and
 * can save the level; subclasses set the cost and description.
 */
using UnityEngine;

public class Skill : MonoBehaviour 
{
	public int lvl; 	// current level
	public int cost; 	// cost for next upgrate
	public string dscpt; 	// short description
	public Soldier soldier;
	public Sprite iconSprite;

	public virtual void Awake()
	{

	}

	public virtual void Start()
	{

	}

	public virtual void Update()
	{

	}

	public virtual void Levelup(bool isSaving)
	{
		lvl ++;
		// CalculateStats
		soldier.CalculateStats();

		//save
		if(isSaving)
		{
			// The key joins the soldier object's name and the skill object's name, so the same
			// skill is stored separately for each soldier.
			PlayerPrefs.SetInt(soldier.gameObject.name + gameObject.name, lvl);
		}
	}

	public virtual void RefreshDescription()
	{

	}

}
