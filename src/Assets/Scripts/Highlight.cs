/*
 * Moves a highlight to a given position and replays its appear animation by calling OnAppear with
 * 1.1, 1 and 0.2.
 */
using UnityEngine;

public class Highlight : AnimatedObject {
	public override void Awake () {
		base.Awake ();
	}
	
	public override void Start () {
		base.Start ();
	}

	public override void Update () {
		base.Update ();

	}

	public void Reposition(Vector3 p){
		transform.position = p;
		OnAppear (1.1f,1f,0.2f);
	}
}
