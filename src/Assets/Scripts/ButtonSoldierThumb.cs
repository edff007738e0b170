/*
 * While popping, each frame sets the Image alpha to 0.7 ± 0.3 on a sine with a 2/3 s period;
 * StopPopping restores full opacity.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSoldierThumb : MonoBehaviour
{
	public Transform soldier;		// the soldier template
	public bool isColorPopping;

	void Update()
	{
		if (isColorPopping)
		{
			float alpha = 0.7f + 0.3f*Mathf.Sin(Time.time * Mathf.PI*3);
			GetComponent<Image>().color = new Color(1, 1, 1, alpha);
		}
	}

	public void StartPopping()
	{
		isColorPopping = true;
	}

	public void StopPopping()
	{
		isColorPopping = false;
		GetComponent<Image>().color = new Color(1, 1, 1, 1);
	}
}
