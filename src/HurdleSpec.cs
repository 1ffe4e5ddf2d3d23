/*
 * Sets up a hurdle with a random hit count from 1 to 9 shown in its child Text, and a random
 * material. Fire hits lower the count and destroy the bullet. The hit that meets a count of 1
 * destroys the hurdle. Hits only count after the hurdle has left the "displayborder" trigger. Each
 * counted hit adds one to the global score and plays the hurdle's animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class HurdleSpec : MonoBehaviour {
	private int bulletCounter;
	bool isShow = false;
	public Material[] hurdles;
	MeshRenderer hurRender;

	public void Start () {
		// Range(1, 1000) gives 1 to 999, so the value mod 10 is 0 to 9; 0 becomes 1, which keeps
		// the count between 1 and 9.
		int val = Random.Range (1, 1000) % 10;
		if (val == 0)
			val = 1;
		transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = val + "";
		// Font size 1 depends on the text's canvas scale to stay readable.
		transform.GetChild (0).GetChild (0).GetComponent<Text> ().fontSize = 1;
		hurRender = GetComponent<MeshRenderer> ();
		if (hurRender)
			hurRender.material = hurdles[Random.Range(1, 1000) % hurdles.Length];
		// The animation stays off until the first counted hit.
		GetComponent<Animation> ().enabled = false;
	}

	void OnTriggerExit(Collider other){
		if (other.name.Equals ("displayborder")) {
			isShow = true;
		}
	}

	void OnTriggerEnter(Collider other){
		// Boundary and enemy contacts are ignored before any other check.
		if (other.tag == "Boundary" || other.tag == "Enemy") {
			return;
		}
		if (other.CompareTag ("Player")) {
			// Game over depends on the hit count of another class reaching exactly 3 when the
			// player touches this hurdle.
			if (Done_DestroyByContact.hitCont == 3)
				Global.gameOver = true;
		}
		if (other.name.Contains ("Fire") && isShow == true) {
			Text counterText = transform.GetChild (0).GetChild (0).GetComponent<Text> ();
			// The count is read back from the displayed text, so the label holds the hurdle's only
			// hit count.
			bulletCounter = int.Parse (counterText.text);
			Global.dbScore = Global.dbScore + 1;
			GetComponent<Animation> ().enabled = true;
			GetComponent<Animation> ().Play ();
			if (bulletCounter > 1) {
				bulletCounter = bulletCounter - 1;
				counterText.text = bulletCounter + "";
				Destroy (other.gameObject);
			}
			else {
				// On the last hit only the hurdle is destroyed, and the bullet is left as it is.
				Destroy (gameObject);
			}
		}
	}
}
