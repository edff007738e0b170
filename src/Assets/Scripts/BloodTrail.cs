/*
 * Blood trail sprite that pops from scale 0 to 1 in 0.1 s when created, then, 0.3 s after
 * OnInitialize, fades out over about 0.4 s and destroys itself.
 */
using UnityEngine;

public class BloodTrail : AnimatedObject {

	public bool isFlying;
	
	public float life;			// total seconds to exist
	
	public float t0;
	
	public override void Awake()
	{
		base.Awake();
		life = 0.3f;
		
		OnAppear(0, 1, 0.1f);
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
		
		// start fading out
		if(Time.time - t0 > life && !isColorChanging)
		{
			// The !isColorChanging guard keeps this from restarting while the fade runs. t0 comes
			// only from OnInitialize; until that is called it is 0, so the fade begins as soon as
			// game time passes 0.3 s.
			StartColorChange(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 0.41f);
			Invoke("OnDestroy", 0.4f);
		}
		
		if(isColorChanging)
		{
			GetComponent<SpriteRenderer>().color = currentColor;
		}
	}
	
	public void OnInitialize(Vector3 position, Vector3 rotation)
	{
		transform.position = position;
		transform.eulerAngles = rotation;
	
		// Starts the 0.3 s wait before the fade.
		t0 = Time.time;
	}
	
	public void OnDestroy()
	{
		Destroy(this.gameObject);
	}
}
