/*
 * Turns on multi-shot when an object whose name contains "Plane" enters this trigger. It hides the
 * pickup, shows the multi-shot bar, resets its timer, shortens spawnWait to 1.5 and speeds hurdles
 * to -15. removeMS undoes this once the bar is gone.
 */
using UnityEngine;

public class MultiShots : MonoBehaviour {
	Done_PlayerController control;
	private float timeDuration = 15.0f;
	void OnTriggerEnter(Collider myTrigger)
	{ 
		if(myTrigger.gameObject.name.Contains("Plane"))
		{
			Global.multiShot = true;
			this.GetComponent<MeshRenderer>().enabled = false;
			Global.showMSBar = true;
			Global.spawnWait = 1.5f;
			Global.msTimer = 0;
			Global.hurdleSpeed = -15f;
		}
	}
	void removeMS(){
		if (!Global.showMSBar) {
			Global.multiShot = false;
			Global.spawnWait = 4.5f;
			// Speed returns to -5 only if the speed bar is not also active.
			if (!Global.showSpeedBar)
				Global.hurdleSpeed = -5f;
			Destroy (gameObject);
		}
	}
}
