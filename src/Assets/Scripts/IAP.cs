/*
 * PurchaseBadge is static, so it finds ManagerGeneral by scene name on every call and passes the
 * amount to AwardBadge; it does not use the instance field.
 */
using UnityEngine;

public class IAP : MonoBehaviour {
	public ManagerGeneral mGeneral;
	public void Awake(){
		GameObject goMG = GameObject.Find ("ManagerGeneral");
		mGeneral = goMG.GetComponent<ManagerGeneral> ();
	}

	public static void PurchaseBadge(int amount){
		GameObject goMG = GameObject.Find ("ManagerGeneral");
		ManagerGeneral mGeneral = goMG.GetComponent<ManagerGeneral> ();
		mGeneral.AwardBadge (amount);
	}
}
