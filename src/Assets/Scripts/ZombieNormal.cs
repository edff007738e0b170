/*
 * Zombie variant whose overrides only call the base methods.
 */
using UnityEngine;

public class ZombieNormal : Zombie
{
	public override void Awake () {
		base.Awake();
	}
	
	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		base.Update();
	}
}
