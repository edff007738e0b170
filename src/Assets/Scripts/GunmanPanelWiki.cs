/*
 * Shows a demo copy of one soldier template inside the panel and fills the three text fields with
 * that soldier's description, parameter and special-ability strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunmanPanelWiki : MonoBehaviour {
	public Transform tempSoldier;
	public Transform soldier;
	public Transform textDes;
	public Transform textPara;
	public Transform textSpecial;
	public Transform black;
	void Start () {
		soldier = Instantiate (tempSoldier);
		soldier.GetComponent<Soldier> ().ChangeState (Soldier.State.Demo);
		soldier.parent = transform;
		soldier.localPosition = new Vector3 (-200,-20,-1.5f);
		// This is an exact type comparison, so only Sandbag and Sniper are raised, to y 90 and y
		// 50 instead of -20, and their subclasses keep the default.
		if (soldier.GetComponent<Soldier>().GetType() == typeof(Sandbag)){
			soldier.localPosition =new Vector3 (-200,90,-1.5f);
		}
		if (soldier.GetComponent<Soldier>().GetType() == typeof(Sniper)){
			soldier.localPosition =new Vector3 (-200,50,-1.5f);
		}
		ManagerGeneral.ShowSpriteRenderers (soldier);
		ManagerGeneral.ChangeSortingLayer (soldier, 10);
		textDes.GetComponent<Text> ().text = soldier.GetComponent<Soldier> ().description;
		textPara.GetComponent<Text> ().text = soldier.GetComponent<Soldier> ().parameter;
		textSpecial.GetComponent<Text> ().text = soldier.GetComponent<Soldier> ().specialAbility;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
