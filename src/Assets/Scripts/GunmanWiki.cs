/*
 * Holds a list of soldier panels and a mask, and OnDismiss only hides the whole object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GunmanWiki : MonoBehaviour {
	public List<Transform> gunmanPanelList;
	public Transform mask;
	public void Awake(){
	}
	
	void Start () {
	
	}

	void Update () {
	
	}

	public void OnDismiss(){
		gameObject.SetActive (false);
	}
}
