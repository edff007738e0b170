/*
 * Heavy zombie variant with a blasted head and a 0.5 walk speed. Setting isHeavy in Awake shortens
 * knock-back and stops flinching.
 */
using UnityEngine;

public class ZombieStrongStick : Zombie
{
	public override void Awake () {
		base.Awake();
		
		isHeadBlasted = true;
		isHeavy = true;
		
		speedWalkAnim = 0.5f;
	}
	
	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		base.Update();
	}
}
