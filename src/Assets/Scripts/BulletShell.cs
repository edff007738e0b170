/*
 * Ejected shell casing simulated each frame. It spins at a random rate and starts with a
 * randomized velocity under a constant acceleration of +0.3 in x and -4 in y per second squared.
 * It bounces off pGround.y keeping 60% of its vertical speed, and is destroyed after 3 s.
 */
using UnityEngine;

public class BulletShell : MonoBehaviour {

	public Vector3 speed3D;
	public float speedAngular;
	public float life;
	public float t0;
	
	public Vector3 pInitial;
	public Vector3 pGround;			// ground z value
	
	public void Awake()
	{
		life = 3;
		t0 = Time.time;
		
		speed3D = new Vector3(-1.3f, 2.0f, 0) + 
			new Vector3(Random.Range(-0.2f, 0.2f), 
				Random.Range(-0.2f, 0.2f), 
				0);
		speedAngular = 400 + Random.Range(-150f, 100f);
	}
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		transform.eulerAngles += new Vector3(0, 0, speedAngular * Time.deltaTime);

		speed3D = speed3D - new Vector3(-0.3f, 4.0f, 0)*Time.deltaTime;

		transform.position += speed3D * Time.deltaTime;
		
		// bouncing
		if(transform.position.y <= pGround.y && speed3D.y < 0)
		{
			// The speed3D.y < 0 test flips the velocity once per landing; without it a shell still
			// below the ground after a bounce would reverse again on the next frame.
			speed3D.y = -speed3D.y * 0.6f;
		}
		
		// destroy
		if(Time.time - t0 > life)
		{
			Destroy(this.gameObject);
		}
	}
}
