/*
 * While the inherited color change runs, copies its color to the sprite; when it ends, fades the
 * sprite out over 0.3 s and then destroys the object.
 */
using UnityEngine;

public class ClawCurve : AnimatedObject
{
	public bool isFading;

	public override void Update()
	{
		base.Update();

		if (isColorChanging)
		{
			GetComponent<SpriteRenderer>().color = currentColor;
		}
		// shown: start fading out
		else if (!isFading)
		{
			isFading = true;
			StartColorChange(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 0.3f);
			Invoke("OnDestroy", 0.3f);
		}
	}

	public void OnDestroy()
	{
		Destroy(this.gameObject);
	}
}
