/*
 * Slides an indicator left from its start point in proportion to progress, animating each change
 * over one second.
 */
using UnityEngine;


public class Indicator : AnimatedObject {
	public Vector2 pInitial;
	public Vector2 pFinal;
	
	public override void Awake () {
		base.Awake ();
		pInitial = transform.position;
		pFinal = pInitial + new Vector2(-2.6f,0);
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
	}

	public void SetNewPosition(float percentageComplete){
		// A percentageComplete of 0 maps to pInitial.x and 1 maps to 2.6 units left; for example,
		// 0.5 gives pInitial.x - 1.3. Values outside 0..1 are not clamped.
		float newX = pInitial.x + (pFinal.x - pInitial.x) * percentageComplete;
		StartMoving (new Vector2 (transform.position.x,transform.position.y), new Vector2 (newX,transform.position.y), 1f, true);
	}

	public void InitializePosition(){
		transform.position = new Vector3(pInitial.x,pInitial.y,transform.position.z);
	}
}
