/*
 * Runs a round: Start resets or carries over shared Global state, a coroutine spawns hazards and
 * pickups in timed waves, and Update drives the two power-up bars and the score text. On game over
 * the fail dialog appears after a short delay, banks the score into saved cash and best score, and
 * the button methods reset the shared hit count and score before reloading a scene.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Done_GameController : MonoBehaviour
{
	public GameObject[] hazards;
	public GameObject[] pickUps;
	public GameObject[] players;
	public Vector3 spawnValues;
	public int hazardCount;
	public float startWait;
	public float waveWait;
	public GameObject gameUI;
	public GameObject pauseDialog;
	public GameObject failedDialog;
	public GameObject highSource;
	public GameObject contDialog;
	public bool showHur = true;
	/// <summary>
	/// Counts spawned hazards; every second one also spawns a pickup.
	/// </summary>
	private int hurCounter;

	public Image speedBar;
	public Image mulShotBar;
	/// <summary>
	/// Seconds each power-up bar runs; fill is timer divided by maxTime, so 7.25 s gives a
	/// half-full bar.
	/// </summary>
	private float maxTime = 14.5f;

	public Text gameScore;
	public Text failScore;
	public Text bestScore;

	private  bool restart;

	private IEnumerator coroutine;

	void Start ()
	{
		Global.gameOver = false;
		restart = false;
		Global.levelFailed = false;
		// A nonzero lastScore means the scene was reloaded to continue, so the score and power-up
		// state carry over; otherwise every power-up value returns to its default.
		if(Global.lastScore != 0){
			Global.dbScore = Global.lastScore;	//Set score 
		}
		else {
			Global.dbScore = 0;	
			Global.spawnWait = 4.5f;
			Global.showSpeedBar = false;
			Global.showMSBar = false;
			Global.fireRate = 0.19f;
			Global.hurdleSpeed = -5f;
			Global.multiShot = false;
		}
		
		UpdateScore ();
		//Start the coroutine
		coroutine = SpawnWaves();
		StartCoroutine(coroutine);
		// The saved car index picks which player object is enabled and must lie within players.
		players [PlayerPrefs.GetInt ("Car", 0)].SetActive (true);

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update ()
	{
		
		UpdateScore ();
		setSpeedBar ();
		setMSBar ();
		if (restart) {
			if (Input.GetKeyDown (KeyCode.R)) {
				Done_DestroyByContact.hitCont = 0;
				Global.lastScore = 0;
				SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
			}
		}

		// levelFailed makes the delayed fail handling get scheduled once, although gameOver stays
		// true on later frames.
		if (Global.gameOver && !Global.levelFailed) {
			Global.levelFailed = true;
			Invoke ("waitForDeath", 1.2f);
		}
	}

	private void setSpeedBar(){
		if (Global.showSpeedBar) {
			if (!speedBar.gameObject.transform.parent.gameObject.activeSelf)
				speedBar.gameObject.transform.parent.gameObject.SetActive (true);
			
			// The timer counts up to maxTime, then hides the bar and clears the flag; while off,
			// the else branch restores the base fire rate and, unless the multishot bar runs, the
			// base speed and a random 3.5 to 5.2 s spawn wait.
			if (Global.speedTimer < maxTime) {
				Global.speedTimer = Global.speedTimer + Time.deltaTime;
				speedBar.fillAmount = 1.0f/maxTime * Global.speedTimer;
			} else {
				speedBar.gameObject.transform.parent.gameObject.SetActive (false);
				Global.showSpeedBar = false;
			}
		} else {
			Global.speedTimer = 0.0f;
			Global.fireRate = 0.19f;
			// When neither bar is active, setMSBar runs after this each frame and sets spawnWait
			// to 4.5.
			if(!Global.showMSBar){
				Global.hurdleSpeed = -5f;
				Global.spawnWait = UnityEngine.Random.Range(3.5f, 5.2f);
			}
		}
	}

	private void setMSBar(){
		if (Global.showMSBar) {
			if (!mulShotBar.gameObject.transform.parent.gameObject.activeSelf)
				mulShotBar.gameObject.transform.parent.gameObject.SetActive (true);

			if (Global.msTimer < maxTime) {
				Global.msTimer = Global.msTimer + Time.deltaTime;
				mulShotBar.fillAmount = 1.0f/maxTime * Global.msTimer;
			} else {
				mulShotBar.gameObject.transform.parent.gameObject.SetActive (false);
				Global.showMSBar = false;
			}
		} else {
			Global.msTimer = 0.0f;
			Global.multiShot = false;
			if(!Global.showSpeedBar){
				Global.hurdleSpeed = -5f;
				Global.spawnWait = 4.5f;
			}
		}
	}

	void waitForDeath(){
		gameUI.SetActive (false);
		// Stops spawning and stores the score in lastScore, so a reload through showAd continues
		// from it.
		StopCoroutine (coroutine);
		
		Global.lastScore = Global.dbScore;
		restart = true;
		failedCode ();
	}

	public void failedCode(){
		// The activeSelf check keeps the score from being added to cash twice when both
		// waitForDeath and cancelBtn reach here.
		if (!failedDialog.activeSelf) {
			gameUI.SetActive (false);
			failedDialog.SetActive (true);
			AudioListener.pause = true;
			failScore.text = Global.dbScore + "";
			PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash", 0) + Global.dbScore);
			if (Global.dbScore > PlayerPrefs.GetInt ("Best", 0)) {
				bestScore.text = Global.dbScore + "";
				PlayerPrefs.SetInt ("Best", Global.dbScore);
				highSource.gameObject.SetActive (true);
			} else {
				bestScore.text = PlayerPrefs.GetInt ("Best", 0) + "";
				highSource.gameObject.SetActive (false);
			}

			AdManager.showAdMob();
		}
	}

	IEnumerator SpawnWaves ()
	{
		yield return new WaitForSeconds(startWait);
		while (true)
		{
			for (int i = 0; i < hazardCount; i++)
			{
				// With showHur off the rest of the wave is skipped, but the coroutine still waits
				// waveWait and tries again.
				if(!showHur){
					break;
				}

				GameObject hazard = hazards[UnityEngine.Random.Range (0, hazards.Length)];
				Instantiate (hazard);

				//Spawn a power UP
				hurCounter ++;
				if(hurCounter % 2 == 0){
					GameObject pickUp = pickUps [UnityEngine.Random.Range (0, pickUps.Length)];
					pickUp = Instantiate (pickUp);
					// Pickup x is random between 0 and 10, close to the 0.5 to 10.5 range the
					// player is clamped to.
					pickUp.transform.position = new Vector3 (UnityEngine.Random.Range(0.0f ,10), pickUp.transform.position.y, pickUp.transform.position.z);
				}

				// spawnWait is read on every spawn, so a power-up changes hazard spacing from the
				// next spawn.
				yield return new WaitForSeconds (Global.spawnWait);
			}
			yield return new WaitForSeconds (waveWait);
		}
	}

	/// <summary>
	/// Reloads with lastScore kept, so Start carries the score over, and a zero hitCont gives back
	/// all three lives.
	/// </summary>
	public void showAd(){
		Global.showVideoAd = true;
		Done_DestroyByContact.hitCont = 0;
		Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// Clears lastScore so the next load starts fresh, then banks the current score.
	/// </summary>
	public void cancelBtn(){
		contDialog.SetActive (false);
		Global.lastScore = 0;
		Global.showVideoAd = true;
		failedCode ();
	}

	void UpdateScore ()
	{
		gameScore.text = Global.dbScore + "";
	}

	public void GameOver ()
	{
		Global.gameOver = true;
	}

	public void pauseBtn(){
		// A time scale of 0 also halts the WaitForSeconds timers in SpawnWaves until resume.
		Time.timeScale = 0;
		AudioListener.pause = true;
		gameUI.SetActive (false);
		pauseDialog.SetActive (true);
	}

	public void resumeBtn(){
		Time.timeScale = 1;
		AudioListener.pause = false;
		gameUI.SetActive (true);
		pauseDialog.SetActive (false);
	}

	public void replayBtn(){
		Time.timeScale = 1;
		Done_DestroyByContact.hitCont = 0;
        AudioListener.pause = false;
		Global.lastScore = 0;
		loadCount = 0;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void homeBtn(){
        AudioListener.pause = false;
		Done_DestroyByContact.hitCont = 0;
		Global.lastScore = 0;
		Time.timeScale = 1;
		Application.LoadLevel (0);
		Global.showVideoAd = false;
		loadCount = 0;
	}
	static int loadCount = 0;
}
