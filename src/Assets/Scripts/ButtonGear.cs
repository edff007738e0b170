/*
 * Component with no behaviour of its own; Start and Update are empty.
 */
using UnityEngine;

public class ButtonGear : MonoBehaviour {

	private void Start()
	{
		
	}
	
	private void Update()
	{
		
	}
}
