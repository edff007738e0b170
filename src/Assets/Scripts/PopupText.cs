/*
 * Floating text. OnAppear sets the string, moves it 0.5 units down over 2 s, and fades it from
 * opaque white to transparent over 1.4 s. Update copies the animated position and color onto the
 * transform and the Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupText : AnimatedObject 
{
	public Vector2 pInitial;
	public Vector2 pFinal;

	public override void Awake()
	{
		base.Awake();
		pInitial = transform.position;
		pFinal = pInitial + new Vector2(0f, -0.5f);
	}

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();
		if(isMoving)
		{
			transform.position = new Vector3(pCurrent.x, pCurrent.y, transform.position.z);
		}

		if(isColorChanging)
		{
			GetComponent<Text>().color = currentColor;
		}
	}

	public void OnAppear(string txt)
	{
		GetComponent<Text>().text = txt;
		StartMoving(pInitial, pFinal, 2f);
		StartColorChange(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 1.4f);
	}

	public override void OnFinishMoving()
	{
		base.OnFinishMoving();
		// Snapping back to the start point leaves the text ready for the next OnAppear. It is
		// already fully faded by then.
		transform.position = new Vector3(pInitial.x, pInitial.y, transform.position.z);
	}
}
