/*
 * A spinning glow image. OnShow enables it and fades it from 40% alpha to clear over 0.6 s. Update
 * turns it 80 degrees per second and calls OnHide once life (1 s) has passed since t0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Radiance : AnimatedObject 
{
	public float life;
	public float t0;
	public float speedR;
	public bool isShowing;

	public override void Awake()
	{
		base.Awake();
		life = 1f;
		speedR = 80f;
		isShowing = false;
	}

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();

		if(isShowing)
		{
			transform.Rotate(0f, 0f, speedR * Time.deltaTime);

			// The fade ends at 0.6 s, so the image stays invisible for its last 0.4 s before it is
			// disabled.
			if(Time.time - t0 >= life)
			{
				OnHide();
			}
		}

		if(isColorChanging)
		{
			GetComponent<Image>().color = currentColor;
		}
	}	

	public void OnShow()
	{
		t0 = Time.time;
		GetComponent<Image>().enabled = true;
		isShowing = true;
		StartColorChange(new Color(1f,1f,1f,0.4f), new Color(1f,1f,1f,0f), 0.6f);
	}

	public void OnHide()
	{
		GetComponent<Image>().enabled = false;
		isShowing = false;
	}
}
