/*
 * Drives the game scene through the Play helpers and checks what follows after simulated time: run
 * start and reset, wave spawning, hurdle layout, scrolling and rotating, the plane's touch control
 * and shots, scoring, crashes and the failed dialog, pickups, the boundary, the turret, pause and
 * the buttons after a failed run. Every test starts from Play.Menu or Play.Game, then advances
 * with Play.Run commands such as "wait", "click", "touch", "move", "release" and "key". Results
 * are read from Engine.objects, the Global statics, PlayerPrefs and UI components.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Counts objects in Engine.objects whose name matches exactly; callers pass clone names, which
	/// end in "(Clone)".
	/// </summary>
	static int Count (string clone) => Engine.objects.Count (g => g.name == clone);

	[Fact]
	public void RunStartResetsTheRunOrKeepsTheLastScore ()
	{
		Play.Menu ();
		// Car 1 is expected to bring up the blue plane; the score, multishot flag and hurdle speed
		// get leftover values first, so the asserts show that starting a run resets them.
		PlayerPrefs.SetInt ("Car", 1);
		Global.dbScore = 9;
		Global.multiShot = true;
		Global.hurdleSpeed = -15;
		Play.Run ("click playBtnScript", "wait 0.02");
		Assert.Equal ("0", Play.Get<Text> ("Score").text);
		Assert.False (Global.multiShot);
		Assert.Equal (-5f, Global.hurdleSpeed);
		// GameObject.Find skips inactive objects, so null means the red plane is absent or
		// switched off.
		Assert.NotNull (GameObject.Find ("Plane Blue"));
		Assert.Null (GameObject.Find ("Plane Red"));

		// With lastScore set, the showAd button starts the run from that score instead of zero.
		Global.lastScore = 7;
		Play.Run ("click showAd", "wait 0.02");
		Assert.Equal ("7", Play.Get<Text> ("Score").text);
	}

	[Fact]
	public void WavesSpawnAHazardEachSpawnWaitAndAPickupWithEverySecond ()
	{
		Done_GameController game = Play.Game (waves: true);
		GameObject.Find ("Plane Red").SetActive (false);
		// Two hazards a wave put the waveWait pause inside the timeline checked below.
		game.hazardCount = 2;
		// seen keeps every clone ever observed, so hazards and pickups destroyed later still
		// count.
		HashSet<GameObject> seen = new HashSet<GameObject> ();
		(int, int) Spawned (float seconds)
		{
			// Steps in 0.1 s waits; Math.Round turns 0.9 s into 9 steps, 4.5 s into 45 and 6.3 s
			// into 63.
			for (int i = 0; i < System.Math.Round (seconds * 10); i++) {
				Play.Run ("wait 0.1");
				seen.UnionWith (Engine.objects.Where (g => g.name.EndsWith ("(Clone)")));
			}
			// Counts the seen clones named after a hazard prefab, then those named after a pickup
			// prefab.
			return (seen.Count (g => game.hazards.Any (h => g.name == h.name + "(Clone)")), seen.Count (g => game.pickUps.Any (p => g.name == p.name + "(Clone)")));
		}
		// Time adds up to 0.9, 1.1, 5.6, 11.9 and 12.1 s: the first hazard comes between 0.9 and
		// 1.1, the second and the first pickup by 5.6, the third only between 11.9 and 12.1.
		Assert.Equal ((0, 0), Spawned (0.9f));
		Assert.Equal ((1, 0), Spawned (0.2f));
		Assert.Equal ((2, 1), Spawned (4.5f));
		// After the wave's two hazards: spawnWait 4.5, then waveWait 2.
		Assert.Equal ((2, 1), Spawned (6.3f));
		// The second hazard near 5.5 s plus 4.5 and 2 puts the next wave's first hazard near 12.0
		// s, inside this last 0.2 s.
		Assert.Equal ((3, 1), Spawned (0.2f));
	}

	/// <summary>
	/// across is the x step between columns, rowStep the z step between rows, and checkerboard
	/// hides each cube whose row plus column is even; xs and zs, when given, fix each column's x
	/// and z for all rows alike, as in HurdleMove1.
	/// </summary>
	[Theory]
	[InlineData ("Hurdle1", 2.19f, 0f, false)]
	[InlineData ("Hurdle2", 2.19f, 2.19f, true)]
	[InlineData ("Hurdle3", 2.19f, 2.19f, true)]
	[InlineData ("Hurdle4", 2.19f, 2.19f, false)]
	[InlineData ("Hurdle5", 2.19f, 1.19f, true)]
	[InlineData ("Hurdle6", 2.19f, 2.19f, false)]
	[InlineData ("HurdleMove1", 0f, 0f, false, new[] { 1.07f, 9.68f, 1.17f }, new[] { 25f, 22.81f, 20.62f })]
	[InlineData ("HurdleMove2", 2.19f, 2.19f, false)]
	public void HurdleLaysItsCubesAcrossTheScreenFromZ25 (string name, float across, float rowStep, bool checkerboard, float[] xs = null, float[] zs = null)
	{
		Play.Game ();
		Transform hurdle = Play.Spawn (name).transform;
		for (int i = 0; i < hurdle.childCount; i++)
			for (int j = 0; j < hurdle.GetChild (i).childCount; j++) {
				Transform cube = hurdle.GetChild (i).GetChild (j);
				// Worked case: Hurdle5, row 1, column 2 expects x = 1.07 + 2 × 2.19 = 5.45, z = 25
				// − 1.19 = 23.81 above the hurdle's own z, and the cube active since 1 + 2 is odd.
				Assert.Equal (xs?[j] ?? 1.07f + j * across, cube.position.x, 0.01);
				Assert.Equal (zs?[j] ?? 25 - i * rowStep, cube.position.z - hurdle.position.z, 0.01);
				Assert.Equal (2.14f, cube.localScale.x, 0.01);
				Assert.Equal (!checkerboard || (i + j) % 2 == 1, cube.gameObject.activeSelf);
			}
	}

	[Fact]
	public void CubesGetANumberAndAMaterialAndTheSpinnerASize ()
	{
		Play.Game ();
		// Only the first row of Hurdle4 is checked; each cube's number is the Text two levels down
		// its first child.
		foreach (Transform row in new[] { Play.Spawn ("Hurdle4").transform.GetChild (0) })
			for (int j = 0; j < row.childCount; j++) {
				Transform cube = row.GetChild (j);
				Assert.InRange (int.Parse (cube.GetChild (0).GetChild (0).GetComponent<Text> ().text), 1, 9);
				Assert.Contains (cube.GetComponent<MeshRenderer> ().material.name, new[] { "Red", "Green", "Blue" });
			}
		// The spinner's turning part is the first child of its first child.
		Transform spinner = Play.Spawn ("Spinner").transform.GetChild (0).GetChild (0);
		Assert.InRange (spinner.localScale.x, 2.4f, 3f);
		Assert.Equal (0.25f, spinner.GetComponent<CapsuleCollider> ().radius);
	}

	[Fact]
	public void MoversScrollAndFollow ()
	{
		Play.Game ();
		Transform hurdle = Play.Spawn ("Hurdle4").transform, plane = GameObject.Find ("Plane Red").transform;
		Play.Run ("wait 1");
		// After 1 s the hurdle is near z −5.
		Assert.Equal (-5, hurdle.position.z, 0.15);
		// The background scrolls at −5 a second and loops through 0..20: Time.time 1.1, for
		// example, gives Repeat(−5.5, 20) = 14.5.
		Assert.Equal (Mathf.Repeat (Time.time * -5, 20), GameObject.Find ("Background").transform.position.z, 0.01);
		plane.position = new Vector3 (5, 0, 4);
		Play.Run ("wait 0.02");
		// With the plane at z 4 the camera is expected at 4 + 5.35 × 16 / 9 − 2 ≈ 11.51.
		Assert.Equal (4 + 5.35 * 16 / 9 - 2, GameObject.Find ("Main Camera").transform.position.z, 0.01);
	}

	[Fact]
	public void RotatorsTurnTheirObjects ()
	{
		Play.Game ();
		Transform spinner = Play.Spawn ("Spinner").transform.GetChild (0).GetChild (0), pickUp = Play.Spawn ("MultiShot").transform;
		GameObject explosion = Object.Instantiate (spinner.GetComponent<Done_DestroyByContact> ().explosion);
		// In 0.1 s the spinner turns +40° about y and the pickup −40° about z; Repeat keeps the
		// expected angle in 0..360, so a start of y 340 expects 20.
		float y = spinner.eulerAngles.y, z = pickUp.eulerAngles.z;
		Play.Run ("wait 0.1");
		Assert.Equal (Mathf.Repeat (y + 40, 360), spinner.eulerAngles.y, 0.01);
		Assert.Equal (Mathf.Repeat (z - 40, 360), pickUp.eulerAngles.z, 0.01);
		Vector3 spin = explosion.GetComponent<Rigidbody> ().angularVelocity;
		Assert.InRange (spin.magnitude, 0.0001f, 5f);
	}

	[Fact]
	public void PlaneFollowsTheFingerAndFiresItsShotAtTheFireRate ()
	{
		Play.Menu ();
		// Fire 1 gives laser shots instead of bolts, as the counts below check.
		PlayerPrefs.SetInt ("Fire", 1);
		Play.Run ("click playBtnScript", "wait 0.02");
		GameObject.Find ("GameController").GetComponent<Done_GameController> ().showHur = false;
		Transform plane = GameObject.Find ("Plane Red").transform;
		// A 216-pixel drag moves the plane 2.14 units, from 5.35 to 7.49.
		Play.Run ("touch 540 300", "move 756 300", "wait 0.96");
		Assert.Equal (5.35 + 2.14, plane.position.x, 0.01);
		Assert.Equal (5, Count ("Fire Laser(Clone)"));
		Assert.Equal (0, Count ("Fire Bolt(Clone)"));
		Transform shot = GameObject.Find ("Fire Laser(Clone)").transform;
		float z = shot.position.z;
		Play.Run ("wait 0.1");
		// The laser covers 3 units in 0.1 s, 30 a second.
		Assert.Equal (z + 3, shot.position.z, 0.01);
		Play.Run ("wait 0.6");
		// Within another 0.6 s the shot is destroyed, and a destroyed object tests false.
		Assert.False (shot);
	}

	[Fact]
	public void PlaneStaysBetweenTheClamps ()
	{
		Play.Game ();
		Transform plane = GameObject.Find ("Plane Red").transform;
		// A 540-pixel drag right would take the plane 5.35 units to 10.7; the clamp holds it at
		// 10.5, and dragging back to the left edge stops at 0.5.
		Play.Run ("touch 540 300", "move 1080 300");
		Assert.Equal (10.5f, plane.position.x);
		Play.Run ("release", "touch 1080 300", "move 0 300");
		Assert.Equal (0.5f, plane.position.x);
	}

	[Fact]
	public void ShotsCountACubeDownOnlyOnceItIsInView ()
	{
		Play.Game ();
		Transform cube = Play.Spawn ("Hurdle1").transform.GetChild (0).GetChild (2);
		// The count is set to 3 so three hits remove the cube.
		cube.GetChild (0).GetChild (0).GetComponent<Text> ().text = "3";
		Play.Run ("wait 1.2");
		// At 1.2 s shots have made explosions and sound, yet the score and the cube's count are
		// untouched while the cube is out of view.
		Assert.Equal (0, Global.dbScore);
		Assert.Equal ("3", cube.GetChild (0).GetChild (0).GetComponent<Text> ().text);
		Assert.NotEqual (0, Count ("Explosion(Clone)"));
		Assert.True (Play.Get<AudioSource> ("Sound").isPlaying);
		Play.Run ("wait 1.3");
		// By 2.5 s the cube is in view; its three hits bring the score to 3 and destroy it.
		Assert.Equal (3, Global.dbScore);
		Assert.False (cube);
		Assert.DoesNotContain (Engine.objects, g => g.name == "Fire Bolt(Clone)" && !g.GetComponent<Collider> ());
	}

	[Fact]
	public void ThirdCrashEndsTheRunAndTheFailedDialogFollows ()
	{
		Done_GameController game = Play.Game ();
		Transform gui = GameObject.Find ("GameGui").transform;
		Global.dbScore = 5;
		Play.Crash ();
		// Children 4 to 6 of GameGui go off from the last one as crashes add up: one crash leaves
		// 4 and 5 on.
		Assert.Equal (new[] { true, true, false }, new[] { 4, 5, 6 }.Select (i => gui.GetChild (i).gameObject.activeSelf));
		Play.Crash ();
		Assert.Equal (new[] { true, false, false }, new[] { 4, 5, 6 }.Select (i => gui.GetChild (i).gameObject.activeSelf));
		// The third crash turns child 4 off and removes the plane; the failed dialog waits a
		// further 0.1 s, and both logs are joined to look for the ad request.
		string log = Play.Crash () + Play.Run ("wait 1.1");
		Assert.False (gui.GetChild (4).gameObject.activeSelf);
		Assert.Null (GameObject.Find ("Plane Red"));
		Assert.False (game.failedDialog.activeSelf);
		log += Play.Run ("wait 0.1");
		// The score is read back rather than assumed to be 5, since the run went on for 1.2 s
		// after it was set.
		int score = Global.dbScore;
		Assert.True (game.failedDialog.activeSelf);
		Assert.Equal (score + "", game.failScore.text);
		Assert.Equal (score + "", game.bestScore.text);
		Assert.True (game.highSource.activeSelf);
		// Cash and Best both end equal to the score, and the high-score marker shows.
		Assert.Equal (score, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (score, PlayerPrefs.GetInt ("Best"));
		Assert.Contains ("ad requested", log);
	}

	[Fact]
	public void FailedDialogCreditsCashOnceAndKeepsOnlyANewBest ()
	{
		Done_GameController game = Play.Game ();
		PlayerPrefs.SetInt ("Best", 1000);
		PlayerPrefs.SetInt ("Cash", 10);
		Global.dbScore = 5;
		Play.Run ("click failedCode", "click cancelBtn");
		// Cash is credited once across both clicks, 10 + 5 = 15, not 20; Best stays 1000 since 5
		// is lower, so the marker stays hidden.
		Assert.Equal (15, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (1000, PlayerPrefs.GetInt ("Best"));
		Assert.Equal ("1000", game.bestScore.text);
		Assert.False (game.highSource.activeSelf);
	}

	[Fact]
	public void PickingUpSpeedQuickensTheRunUntilItsBarRunsOut ()
	{
		Play.Game ();
		// Placed at x 5.35, z 2, where the plane starts, the pickup is taken within 0.04 s.
		GameObject pickUp = Object.Instantiate (Play.Prefab ("SpeedUp"), new Vector3 (5.35f, 0, 2), Quaternion.identity);
		Play.Run ("wait 0.04");
		Assert.False (pickUp);
		Assert.Equal ((-15f, 0.05f, 1.5f), (Global.hurdleSpeed, Global.fireRate, Global.spawnWait));
		Play.Run ("wait 7.25");
		// The bar is half full after about 7.3 s and gone by about 14.6 s, when speed, fire rate
		// and spawn wait are back to −5, 0.19 and 4.5.
		Assert.Equal (0.5, Play.Get<Image> ("Speed Bar").fillAmount, 0.01);
		Play.Run ("wait 7.3");
		Assert.Null (GameObject.Find ("Speed Bar Frame"));
		Assert.Equal ((-5f, 0.19f, 4.5f), (Global.hurdleSpeed, Global.fireRate, Global.spawnWait));
	}

	[Fact]
	public void MultiShotFiresThreeAtOnceUntilItsBarRunsOut ()
	{
		Play.Game ();
		Object.Instantiate (Play.Prefab ("MultiShot"), new Vector3 (5.35f, 0, 2), Quaternion.identity);
		Play.Run ("wait 0.3");
		Assert.True (Global.multiShot);
		Assert.Equal (-15f, Global.hurdleSpeed);
		// Each volley puts bolts at the plane's x 5.35 and 0.5 either side; Distinct folds the
		// repeated volleys into those three values.
		Assert.Equal (new[] { 4.85, 5.35, 5.85 }, Engine.objects.Where (g => g.name == "Fire Bolt(Clone)").Select (g => System.Math.Round (g.transform.position.x, 2)).Distinct ().OrderBy (x => x));
		Play.Run ("wait 14.5");
		Assert.Null (GameObject.Find ("MultiShot Bar Frame"));
		Assert.False (Global.multiShot);
		Assert.Equal ((-5f, 4.5f), (Global.hurdleSpeed, Global.spawnWait));
	}

	[Fact]
	public void BoundaryRemovesTheWholeHurdleWhoseCubeLeavesIt ()
	{
		Play.Game ();
		GameObject hurdle = Play.Spawn ("Hurdle4");
		Play.Run ("wait 0.1");
		Assert.True (hurdle);
		// At z −29 the front row of Hurdle4 sits at −4; a cube leaving the boundary removes the
		// whole hurdle within 0.04 s.
		hurdle.transform.position = new Vector3 (0, 0, -29);
		Play.Run ("wait 0.04");
		Assert.False (hurdle);
	}

	[Fact]
	public void TurretFiresAfterItsDelayThenEveryFireRate ()
	{
		Play.Game ();
		Play.Run ("wait 0.44");
		// The first enemy bolt appears between 0.44 and 0.54 s, the second within the next second.
		Assert.Equal (0, Count ("Enemy Bolt(Clone)"));
		Play.Run ("wait 0.1");
		Assert.Equal (1, Count ("Enemy Bolt(Clone)"));
		Assert.True (Play.Get<AudioSource> ("Turret").isPlaying);
		Play.Run ("wait 1");
		Assert.Equal (2, Count ("Enemy Bolt(Clone)"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartsIt ()
	{
		Done_GameController game = Play.Game ();
		Play.Run ("click pauseBtn");
		float time = Time.time;
		Play.Run ("wait 1");
		// Time.time does not move while paused; audio is paused and only the pause dialog shows.
		Assert.Equal (time, Time.time);
		Assert.True (game.pauseDialog.activeSelf && !game.gameUI.activeSelf && AudioListener.pause);
		Play.Run ("click resumeBtn");
		Assert.True (Time.time > time);
		Assert.True (!game.pauseDialog.activeSelf && game.gameUI.activeSelf && !AudioListener.pause);
	}

	[Fact]
	public void ReplayBringsTheLivesBackAndHomeGoesToTheMenu ()
	{
		Play.Game ();
		Play.Die (4);
		Assert.Null (GameObject.Find ("Life3"));
		Play.Run ("click replayBtn", "wait 0.02");
		// Replay resets hitCont to 0, brings Life3 back and restarts the score.
		Assert.Equal (0, Done_DestroyByContact.hitCont);
		Assert.NotNull (GameObject.Find ("Life3"));
		Assert.Equal ("0", Play.Get<Text> ("Score").text);
		Play.Die (4);
		Play.Run ("click homeBtn");
		// Home leads to the menu, and a run started from there begins at 0 again.
		Assert.NotNull (GameObject.Find ("Menu"));
		Play.Run ("click playBtnScript", "wait 0.02");
		Assert.Equal ("0", Play.Get<Text> ("Score").text);
	}

	[Fact]
	public void AfterAFailedRunShowAdContinuesAndCancelStartsOver ()
	{
		Play.Game ();
		Play.Die (4);
		int kept = Global.lastScore;
		Play.Run ("click showAd", "wait 0.02");
		// lastScore keeps the failed run's score, expected between 4 and 100, and showAd continues
		// from it.
		Assert.InRange (kept, 4, 100);
		Assert.Equal (kept + "", Play.Get<Text> ("Score").text);
		Play.Crash ();
		// After continuing, a crash does not end the run; cancel then clears lastScore and the
		// failed dialog shows.
		Assert.False (Global.gameOver);
		Play.Run ("click cancelBtn");
		Assert.Equal (0, Global.lastScore);
		Assert.NotNull (GameObject.Find ("Failed Dialog"));
	}

	[Fact]
	public void KeyRReloadsOnlyAfterAFailedRun ()
	{
		Done_GameController game = Play.Game ();
		Play.Run ("key R", "wait 0.02");
		// Before any failure R changes nothing: the same controller survives.
		Assert.True (game);
		Play.Die (4);
		Play.Run ("key R", "wait 0.02");
		// After a failed run R reloads: the old controller is destroyed, a new GameController
		// starts at score 0, and a crash no longer ends the run.
		Assert.False (game);
		Assert.NotNull (GameObject.Find ("GameController"));
		Assert.Equal ("0", Play.Get<Text> ("Score").text);
		Play.Crash ();
		Assert.False (Global.gameOver);
	}
}
