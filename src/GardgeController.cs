/*
 * Store UI handler: switches from a no-cash dialog to its matching store dialog and sends cash
 * purchases to the Purchaser by pack number 1, 2 or 3, closing both store dialogs after.
 */
using UnityEngine;

public class GardgeController : MonoBehaviour {
	public GameObject pStoreDailog;
	public GameObject pNoCashDialog;
	public GameObject fStoreDailog;
	public GameObject fNoCashDialog;
	public Purchaser store;
	
	public void buyCash (){
		// Whether the parent of the plane no-cash dialog is active decides which store opens, the
		// plane one or the fire one.
		if (pNoCashDialog.gameObject.transform.parent.gameObject.activeSelf) {
				pStoreDailog.SetActive (true);
				pNoCashDialog.SetActive (false);
		} else {
			fStoreDailog.SetActive (true);
			fNoCashDialog.SetActive (false);
		}
	}

	public void buy5000Cash(){
		// Pack numbers 1 to 3 are passed as-is to store.BuyCash.
		store.BuyCash (1);
		Debug.Log ("working");
		pStoreDailog.SetActive (false);
		fStoreDailog.SetActive (false);
	}

	public void buy10000Cash(){
		store.BuyCash (2);
		pStoreDailog.SetActive (false);
		fStoreDailog.SetActive (false);
	}

	public void buy100000Cash(){
		store.BuyCash (3);
		pStoreDailog.SetActive (false);
		fStoreDailog.SetActive (false);
	}
}
