/*
 * A pickup that, when touched by an object named with "Plane", starts the speed boost: hurdles
 * faster, fire rate 0.05, spawn wait 1.5, with the controller's speed bar timing it out.
 */
using UnityEngine;

public class FireUp : MonoBehaviour {
	private Done_PlayerController control;
	private float timeDuration = 15.0f;

	void OnTriggerEnter (Collider myTrigger){
		if (myTrigger.gameObject.name.Contains ("Plane")) {
			control = myTrigger.GetComponent<Done_PlayerController> ();
			this.GetComponent<MeshRenderer> ().enabled = false;
			Global.hurdleSpeed = -15.0f;

			Global.fireRate = 0.05f;
			// Resetting the timer gives a new pickup the full boost duration even if one is
			// running.
			Global.speedTimer = 0.0f;
			Global.spawnWait = 1.5f;
			Global.showSpeedBar = true;
			Destroy (this.gameObject);

		}
	}

	/// <summary>
	/// Once the speed bar is off, restores base fire rate and spawn wait, leaving hurdleSpeed alone
	/// while the multishot bar shows, then destroys the pickup.
	/// </summary>
	void removeFire(){
		if (!Global.showSpeedBar) {
			if (control) {
				Global.fireRate = 0.19f;
				if (!Global.showMSBar) {
					Global.hurdleSpeed = -5f;
				}
				Global.spawnWait = 4.5f;
			}

			Destroy (this.gameObject);
		}
	}
}
