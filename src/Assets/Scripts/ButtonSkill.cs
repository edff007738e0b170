/*
 * LoadNewThumb stores a skill, puts its icon on the Image and then lights or hides the stars; the
 * star methods read that stored skill's lvl and light star i when i < lvl.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonSkill : MonoBehaviour
{
	public Skill skill;
	public List<Transform> starList;		// one star a level

	public void LoadNewThumb(Skill newSkill, bool isShowingStars)
	{
		skill = newSkill;
		GetComponent<Image>().sprite = skill.iconSprite;

		if (isShowingStars)
			ShowAllStars();
		else
			HideAllStars();
	}

	public void ShowAllStars()
	{
		for (int i = 0; i < starList.Count; i++)
		{
			starList[i].gameObject.SetActive(i < skill.lvl);
		}
	}

	public void HideAllStars()
	{
		foreach (Transform star in starList)
		{
			star.gameObject.SetActive(false);
		}
	}

	// one more star after a level-up
	public void IncrementStar()
	{
		// At lvl 3 this lights index 2; a lvl above the star count changes nothing.
		if (skill.lvl <= starList.Count)
		{
			starList[skill.lvl - 1].gameObject.SetActive(true);
		}
	}
}
