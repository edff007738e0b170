/*
 * Moves the background upward by widthPerLane for each lane beyond two, measured from its position
 * at Awake.
 */
using UnityEngine;

public class BGGameplay : MonoBehaviour {
		
	public Vector3 pInitial;
	public float widthPerLane;
	
	public void Awake()
	{
		pInitial = transform.position;	
		widthPerLane = 1.2f;
	}
	
	private void Start()
	{

	}
	
	private void Update()
	{
	}
	
	public void SetPosition(int numOfLane)
	{
		if(numOfLane > 2)
		{
			transform.position = pInitial + new Vector3(0, widthPerLane * (numOfLane - 2), 0);
		}
	}
}
