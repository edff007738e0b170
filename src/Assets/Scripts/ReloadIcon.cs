/*
 * A reload marker placed above a soldier. While it is shown, the outer ring spins at 100 degrees
 * per second and the inner icon pulses. OnShow and OnHide turn both sprite renderers on or off.
 */
using UnityEngine;

public class ReloadIcon : AnimatedObject 
{
	public Transform iconInner;
	public Transform iconOuter;
	public Transform soldier;
	public bool isShowing;

	public virtual void Awake()
	{
		base.Awake();
		isShowing = false;
	}

	public virtual void Start()
	{
		base.Start();
	}

	public virtual void Update()
	{
		base.Update();

		if(isShowing)
		{
			iconOuter.eulerAngles += new Vector3(0f, 0f, Time.deltaTime * 100f);
			// Scale moves between 1 and 1.16. Because |sin(3πt)| repeats every third of a second,
			// it peaks three times per second.
			iconInner.localScale = new Vector3(1f, 1f, 1f) * (1f + 0.16f * Mathf.Abs(Mathf.Sin(Mathf.PI * Time.time * 3f)));

			if(soldier.transform.position.x < -5.6f)
			{
				// When the soldier is left of x = -5.6, the icon's local x is set to the
				// overshoot. For example, a soldier at -6.0 gives a local x of 0.4.
				transform.localPosition =  new Vector3(-5.6f - soldier.transform.position.x, transform.localPosition.y, transform.localPosition.z);
			}
		}
	}

	public void OnShow(Vector3 position)
	{
		isShowing = true;
		iconInner.GetComponent<SpriteRenderer>().enabled = true;
		iconOuter.GetComponent<SpriteRenderer>().enabled = true;
		// The icon is placed 0.5 above the given point and 0.3 nearer the camera on z.
		transform.position = new Vector3(position.x, position.y + 0.5f, position.z - 0.3f);
		OnAppear(0f, 1f, 0.3f);
	}

	public void OnHide()
	{
		isShowing = false;
		iconInner.GetComponent<SpriteRenderer>().enabled = false;
		iconOuter.GetComponent<SpriteRenderer>().enabled = false;
	}
}
