/*
 * Shows or hides its own GameObject through OnShow and OnHide.
 */
using UnityEngine;

public class ButtonUpgrade : MonoBehaviour
{
	public void OnShow()
	{
		gameObject.SetActive(true);
	}

	public void OnHide()
	{
		gameObject.SetActive(false);
	}
}
