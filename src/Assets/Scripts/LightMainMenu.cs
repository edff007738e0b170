/*
 * Makes a menu light flicker by fading its Image to white with a random alpha between 0 and 0.9,
 * then choosing a new target when each fade's time is up.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightMainMenu : AnimatedObject {
	public float tTillNextChange;
	public float tTillNextChangeBase;
	public float t0;
	public override void Awake () {
		base.Awake ();
		tTillNextChangeBase = 0.3f;
	}
	
	public override void Start () {
		base.Start ();

	}

	public override void Update () {
		base.Update ();
		if (isColorChanging){
			GetComponent<Image>().color = currentColor;
		}
		if (Time.time - t0 >= tTillNextChange){
			ChangeLight ();
		}
	}

	public void ChangeLight (){
		t0 = Time.time;
		// Each fade lasts 0.3 times a random factor between 0.5 and 1.2, so between 0.15 and 0.36
		// seconds.
		tTillNextChange = tTillNextChangeBase * Random.Range (0.5f, 1.2f);
		StartColorChange (GetComponent<Image> ().color, new Color (1f, 1f, 1f, Random.Range(0f,0.9f)), tTillNextChange);
	}
}
