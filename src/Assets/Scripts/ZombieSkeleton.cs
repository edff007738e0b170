/*
 * Zombie variant that only marks its head as already blasted in Awake.
 */
using UnityEngine;

public class ZombieSkeleton : Zombie
{
	public override void Awake () {
		base.Awake();
		isHeadBlasted = true;
	}
	
	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		base.Update();
	}
}
