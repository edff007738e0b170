/*
 * Blood drop sprite, randomly mirrored on each axis, that lives two seconds, then fades its alpha
 * to zero over 0.4 s and destroys its GameObject. While the base class moves it, it copies
 * pCurrent onto its transform.
 */
using UnityEngine;

public class BloodDrop : AnimatedObject {

	private float life;
	private float t0;
	private bool isDying;
	
	public override void Awake()
	{
		base.Awake();
		life = 2;
		isDying = false;
		t0 = Time.time;
		
		int randX = 0;
		while(randX == 0)
		{
			// The integer overload of Random.Range excludes its maximum, so it draws -1, 0 or 1.
			// The loop rejects 0, which leaves each axis at ±1, a plain or mirrored sprite.
			randX = Random.Range(-1, 2);
		}
		
		int randY = 0;
		while(randY == 0)
		{
			randY = Random.Range(-1, 2);
		}
		
		transform.localScale = new Vector3(randX, randY, 1);		
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
		
		if(Time.time - t0 > life && !isDying)
		{
			// The flag makes the fade and the delayed destroy start only once, instead of on every
			// frame after two seconds.
			isDying = true;
			// dying
			Invoke("OnDestroy", 0.4f);
			// The fade lasts as long as the Invoke delay above, so the object is removed as its
			// alpha reaches zero.
			StartColorChange(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 0.4f);
		}
		
		if(isMoving)
		{
			transform.position = new Vector3(pCurrent.x, pCurrent.y, transform.position.z);
		}
		
		if(isColorChanging)
		{
			GetComponent<SpriteRenderer>().color = currentColor;
		}
	}
	
	public void OnAppear(Vector3 position)
	{
		transform.position = position;
	}
	
	public override void OnFinishMoving()
	{
		base.OnFinishMoving();
	}
	
	public void OnDestroy()
	{
		Destroy(this.gameObject);
	}
}
