/*
 * Zombie variant that falls at 0.5 units per second while in the Parachuting state and swings
 * around a pivot 3 units above itself. Once it reaches yLanding, it straightens, destroys its
 * parachute, shows its shadow again and starts running. Base Awake leaves it in Demo, so descent
 * waits until ChangeState sets Parachuting.
 */
using UnityEngine;

public class ZombieParachute : Zombie
{
	public float yLanding;
	public float speedDecending;
	public float t0;
	public Transform parachute;	// pinned parachute in the ground
	
	public override void Awake () {
		base.Awake();
		speedDecending = -0.5f;
		isParachuting = true;
		t0 = Time.time;
	}
	
	public override void Start () {
		base.Start();
		
		ManagerGeneral.HideSpriteRenderers(shadow);
	}
	
	public override void Update () {
		base.Update();
		
		// When Parachuting
		if (this.state == State.Parachuting && mGeneral.mGameplay.isPaused == false) {
			if (transform.position.y <= yLanding) {
				OnLanding();
			}
			else {
				transform.position = new Vector3(transform.position.x, transform.position.y + speedDecending*Time.deltaTime, transform.position.z);
				
				// Swing
				float speedRotate = 700f * Mathf.Cos((Time.time - t0) * 3.14f) * Time.deltaTime;
				this.transform.RotateAround(transform.position + new Vector3(0, 3, 0), Vector3.forward, speedRotate*Time.deltaTime);
			}
		}
		
		// Keep swing timing in step while paused
		if (mGeneral.mGameplay.isPaused == true) {
			// Swing
			t0 += Time.deltaTime;
		}
	}
	
	public void OnLanding () {
		// Clears the swing rotation before the zombie starts walking.
		transform.eulerAngles = new Vector3(0, 0, 0);
		Destroy(parachute.gameObject);
		ChangeState(State.Run);
		ManagerGeneral.ShowSpriteRenderers(shadow);
	}
}
