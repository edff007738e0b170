/*
 * Flies a grenade along a sine arc from pStart to pEnd once OnLaunch is called, spinning as it
 * goes. On landing it spawns mud and an explosion, then damages zombies in its row that are within
 * radiusBlast.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {
	public ManagerGeneral mGeneral;
	public float t0Launch;
	public float tLength;
	public float radiusBlast;
	public float damage;
	int rowNum;
	public Vector2 pStart;
	public Vector2 pEnd;
	public bool isLaunched;
	float speedX;
	float speedAngular;
	public void Awake(){
		radiusBlast = 2;
		damage = 10;
		isLaunched = false;
		speedX = 3;
		speedAngular = -300;
	}
	// Use this for initialization
	void Start () {
		GameObject goMG = GameObject.Find ("ManagerGeneral");
		if (goMG != null) {
			mGeneral = goMG.GetComponent<ManagerGeneral> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (isLaunched) {
			// The position is a straight path plus an arc of height dx/4; e.g. pStart (0,0) and
			// pEnd (6,0) give tLength 2 s and a peak of 1.5 at t = 1 s.
			transform.position = new Vector3 (Mathf.Lerp (pStart.x, pEnd.x, (Time.time - t0Launch) / tLength), Mathf.Lerp (pStart.y, pEnd.y, (Time.time - t0Launch) / tLength) + (pEnd.x - pStart.x) / 4 * Mathf.Sin ((Time.time - t0Launch) / tLength * Mathf.PI), transform.position.z);
			transform.Rotate(new Vector3(0f,0f,speedAngular*Time.deltaTime));
			if (Time.time - t0Launch >= tLength) {
				OnBlast();
			}
		}
	}

	public void OnLaunch(Vector2 pStart,Vector2 pEnd,int rowNum){
		t0Launch = Time.time;
		this.pStart = pStart;
		this.rowNum = rowNum;
		this.pEnd = pEnd;
		isLaunched = true;
		// Flight time is the horizontal distance divided by speedX, which is 3 units per second.
		tLength = (pEnd.x - pStart.x) / speedX;
	}

	public void OnBlast(){
		for (int i=0;i<20;i++){
			Transform mud = Instantiate(mGeneral.mGameplay.prefMud);
			mud.position = transform.position + new Vector3(0,0,0.1f);
			mud.GetComponent<Mud>().groundY = transform.position.y;
		}
		Transform explosion = Instantiate (mGeneral.mGameplay.prefExplosion);
		explosion.position = transform.position;
		// Destroy takes effect after this frame, so transform.position can still be read in the
		// damage loop below.
		Destroy (this.gameObject);
		for (int i=0;i<mGeneral.mGameplay.zombieLists[rowNum].Count;i++){
			Transform zombie = mGeneral.mGameplay.zombieLists[rowNum][i];
			float distX = Mathf.Abs(zombie.position.x - transform.position.x);
			// Only the x distance counts, and zombies in other rows are never checked.
			if (distX < radiusBlast){
				zombie.GetComponent<Zombie>().OnShot(damage,false,true,false);
			}
		}
	}
}
