/*
 * Flies a thrown object from pStart to pEnd along a spinning sine arc once OnLaunch is called.
 * Each frame it looks for a living soldier in its row within 0.5 units, hits it with
 * OnAttacked(damage) and deletes itself; if nothing is hit, it is deleted when it arrives.
 */
using UnityEngine;

public class LaunchableWeapon : MonoBehaviour {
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
		damage = 30;
		isLaunched = false;
		speedX = 3;
		speedAngular = 500;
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
			// The arc height is |dx|/3, so the object rises whichever way it flies; e.g. dx = -6
			// gives tLength 2 s and a peak of 2 at the midpoint.
			transform.position = new Vector3 (Mathf.Lerp (pStart.x, pEnd.x, (Time.time - t0Launch) / tLength), Mathf.Lerp (pStart.y, pEnd.y, (Time.time - t0Launch) / tLength) + Mathf.Abs (pEnd.x - pStart.x) / 3 * Mathf.Sin ((Time.time - t0Launch) / tLength * Mathf.PI), transform.position.z);
			transform.Rotate(new Vector3(0f,0f,speedAngular*Time.deltaTime));
			if (Time.time - t0Launch >= tLength) {
				Destroy(this.gameObject);
			}
			for (int i=0;i<mGeneral.mGameplay.soldierLists[rowNum].Count;i++){
				Transform soldier = mGeneral.mGameplay.soldierLists[rowNum][i];
				// Soldiers in the Die state are skipped, so the object passes through them.
				if (soldier.GetComponent<Soldier>().state != Soldier.State.Die){
					if (Vector2.Distance(new Vector2(soldier.position.x,soldier.position.y),new Vector2(transform.position.x,transform.position.y)) < 0.5f){
						soldier.GetComponent<Soldier>().OnAttacked(damage);
						Destroy(this.gameObject);
						// The break stops after the first hit, so one object damages at most one
						// soldier.
						break;
					}
				}
			}
		}
	}

	public void OnLaunch (Vector2 pStart, Vector2 pEnd, int rowNum){
		t0Launch = Time.time;
		this.pStart = pStart;
		this.rowNum = rowNum;
		this.pEnd = pEnd;
		isLaunched = true;
		tLength = Mathf.Abs (pEnd.x - pStart.x) / speedX;
	}
}
