/*
 * Floating text that rises 0.5 units over 2 seconds while fading to transparent over 1.4 seconds,
 * and destroys itself 2 seconds after Awake. OnInitialize must run before OnAppear, because it
 * sets the start point, end point and colors that OnAppear uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPopup : AnimatedObject {
	public Vector2 pInitial;
	public Vector2 pFinal;
	public Color colorInitial;
	public Color colorFinal;
	public override void Awake() {
		base.Awake ();
		Invoke ("OnDestroy", 2f);
	}
	
	public override void Start () {
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update ();
		if (isMoving){
			transform.position = new Vector3(pCurrent.x,pCurrent.y,transform.position.z);
		}
		if (isColorChanging){
			GetComponent<Text>().color = currentColor;
		}
	}

	public void OnAppear (string txt){
		GetComponent<Text> ().text = txt;
		StartMoving(pInitial,pFinal,2f,true);
		StartColorChange (colorInitial, colorFinal, 1.4f);
	}

	public override void OnFinishMoving(){
		base.OnFinishMoving ();
		// Snaps the text back to its start point when the rise ends.
		transform.position = new Vector3 (pInitial.x, pInitial.y, transform.position.z);
	}

	public void OnInitialize (Vector2 pInitial){
		this.pInitial = pInitial;
		pFinal = pInitial + new Vector2(0f,0.5f);
		colorInitial = GetComponent<Text>().color;
		// Keeps the same color with alpha 0, so the text fades out without changing hue.
		colorFinal = new Color (colorInitial.r,colorInitial.g,colorInitial.b,0f);
	}

	public void OnDestroy(){
		Destroy (this.gameObject);
	}
}
