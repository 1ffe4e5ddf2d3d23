/*
 * Handles a hazard's trigger contacts: a player shot spawns an explosion and plays sound, while
 * touching the player costs one of three life icons, and the third hit ends the game through the
 * controller.
 */
using UnityEngine;

public class Done_DestroyByContact : MonoBehaviour
{
	public GameObject explosion;
	public GameObject playerExplosion;
	public int scoreValue;
	private Done_GameController gameController;

	public GameObject Life1;
	public GameObject Life2;
	public GameObject Life3;


	AudioSource audio;

	/// <summary>
	/// Static, so the count spans every hazard instance and survives scene reloads; the
	/// controller's replay, home and continue paths reset it to 0.
	/// </summary>
	public static int hitCont;

	void Start ()
	{
		// Children 4, 5 and 6 of GameGui are taken as the three life icons, hidden in the order
		// Life3, Life2, Life1.
		Life1 = GameObject.Find ("GameGui").transform.GetChild (4).gameObject;
		Life2 = GameObject.Find ("GameGui").transform.GetChild (5).gameObject;
		Life3 = GameObject.Find ("GameGui").transform.GetChild (6).gameObject;

		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		GameObject audioObject = GameObject.FindGameObjectWithTag ("Sound");

		if (gameControllerObject != null)
		{
			gameController = gameControllerObject.GetComponent <Done_GameController>();
		}
		if (gameController == null)
		{
			Debug.Log ("Cannot find 'GameController' script");
		}

		if (audioObject) {
			audio = audioObject.GetComponent<AudioSource> ();
		}
	}

	void OnTriggerEnter (Collider other) 
	{
		// Boundary triggers and other enemies are ignored, so hazards do not react to each other.
		if (other.tag == "Boundary" || other.tag == "Enemy")
		{
			return;
		}
		if (other.tag == "playerFire") {
			Instantiate (explosion, transform.position, transform.rotation);
			// Hit sound is muted once the level has failed.
			if (!Global.levelFailed) {
				audio.Play ();
			}
		}

		if (other.tag == "Player") {
			hitCont ++;
			Debug.Log (hitCont);
			// First and second hits destroy only the hazard and keep the player; any count of 3 or
			// more ends the game and destroys the player, leaving the hazard in place.
			if (hitCont == 1) {
				Instantiate (explosion, transform.position, transform.rotation);
				audio.Play ();
				Destroy (gameObject);
				Life3.SetActive (false);
				Instantiate (playerExplosion, other.transform.position, other.transform.rotation);
			} else if(hitCont == 2) {
				Instantiate (explosion, transform.position, transform.rotation);
				audio.Play ();
				Destroy (gameObject);
				Life2.SetActive (false);
				Instantiate (playerExplosion, other.transform.position, other.transform.rotation);
			} else {
				Life1.SetActive (false);

				Instantiate (playerExplosion, other.transform.position, other.transform.rotation);
				audio.Play ();
				gameController.GameOver();
				Destroy (other.gameObject);
			}
		}
	}
}
