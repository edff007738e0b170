/*
 * Large badge that, besides the inherited scale-up, plays its sound and calls OnShow on the
 * Radiance component of its radiance child each time it appears.
 */
using UnityEngine;

public class BadgeLarge : AnimatedObject {

	public Transform radiance;
	public AudioSource audioBadge;
	
	public override void Awake()
	{
		base.Awake();
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
	}
	
	public override void OnAppear (float startSize, float endSize, float length)
	{
		base.OnAppear (startSize, endSize, length);
		audioBadge.Play();
		radiance.GetComponent<Radiance>().OnShow();
	}
}
