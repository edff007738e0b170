/*
 * Blood splash that over 0.2 s grows uniformly from scale 1 while fading out, then destroys
 * itself.
 */
using UnityEngine;

public class BloodSplash : AnimatedObject {

	public Vector3 scaleInitial;
	
	public float life;			// total seconds to exist
	
	public float tBorn;
	
	public override void Awake()
	{
		base.Awake();
		life = 0.2f;
		tBorn = Time.time;
		scaleInitial = transform.localScale;
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();

		// scale x and y
		float scale = 1 + 1*Mathf.Sin((Time.time - tBorn)/life*Mathf.PI * 0.4f);
		
		// Scale goes from 1 at birth to 1 + sin(0.4π) ≈ 1.95 at the end of life.
		transform.localScale = new Vector3(scale, scale, transform.localScale.z);
		
		// color alpha
		float alpha = Mathf.Cos((Time.time - tBorn)/life*Mathf.PI * 0.5f);
		
		// The factor 1.5 keeps the computed alpha at or above 1 until the cosine drops to 2/3,
		// about the first 53% of the life.
		transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha * 1.5f);
		
		// destroy
		if(Time.time - tBorn > life)
		{
			Destroy(this.gameObject);
		}
	}
}
