// The host's part, which the Unity engine plays in the real game: it builds the menu (scene 0) and
// the game (scene 1) from the game's scripts, as the scene files would hold them, and turns typed
// commands into touches, button taps and keys. The engine stand-in in stubs/ runs the frames.
// Art, sounds and materials are blank placeholders with names.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Every frame passed to Engine.Frame is 0.02 seconds long, so "wait 1" runs Math.Round(1 /
	/// 0.02) = 50 frames.
	/// </summary>
	const float FrameTime = 0.02f;
	/// <summary>
	/// The last position given by touch or move is kept here, so that release, which takes no
	/// coordinates, lifts finger 0 where it last was.
	/// </summary>
	static Vector2 finger;
	/// <summary>
	/// BuildGame sets these before it calls Shot, Player, Hurdle and Cube. Those helpers read them,
	/// so this order must be kept.
	/// </summary>
	static GameObject prefabs, explosion, playerExplosion;
	static Material[] colours;

	public static void Main ()
	{
		Boot ();
		string line;
		// The loop ends on the quit command, at end of input (ReadLine gives null), or once
		// Application.Quit has set quitRequested.
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null && line.Trim () != "quit")
			Console.Write (Run (line));
	}

	/// <summary>Starts the game on a portrait Android phone, in the menu.</summary>
	public static void Boot ()
	{
		// BuildGame later reads this resolution. Its camera size is 5.35 * 1920 / 1080, about
		// 9.51.
		Screen.SetResolution (1080, 1920, true);
		Application.platform = RuntimePlatform.Android;
		Application.identifier = "com.example.hurdleshooter";
		// Both scenes are registered before the load. LoadScene only marks scene 0 as pending, so
		// the first frame builds the menu at its end, and the second frame gives the menu's
		// behaviours their Start and first Update.
		SceneManager.Register (0, BuildMenu);
		SceneManager.Register (1, BuildGame);
		SceneManager.LoadScene (0);
		Frames (2);
	}

	/// <summary>Runs one typed command and returns what it shows.</summary>
	public static string Run (string line)
	{
		// A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps,
		// so "  touch  1 2" gives three words.
		string[] word = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (word.Length == 0 ? "" : word [0]) {
			case "":
				return "";
			case "click":
				return Click (word [1]);
			case "touch":
			case "move":
				// A missing coordinate throws IndexOutOfRangeException, and text that is not a
				// number throws FormatException. The catch below turns both into "cannot read".
				finger = new Vector2 (Number (word [1]), Number (word [2]));
				// Finger 0 only holds for the next frame. After that frame, Input.EndFrame turns
				// Began or Moved into Stationary and removes it once Ended.
				Input.SetTouch (0, word [0] == "touch" ? TouchPhase.Began : TouchPhase.Moved, finger);
				break;
			case "release":
				Input.SetTouch (0, TouchPhase.Ended, finger);
				break;
			case "key":
				// Parsing ignores case, so "key space" gives KeyCode.Space. An unknown name throws
				// ArgumentException.
				Input.SetKeyDown ((KeyCode)Enum.Parse (typeof (KeyCode), word [1], true));
				break;
			case "wait":
				// For example, "wait 0.5" runs 25 frames. No extra frame follows, unlike the input
				// commands.
				Frames ((int)Math.Round (Number (word [1]) / FrameTime));
				return "";
			case "show":
				// Substring(5) cuts "show" and one separator from the trimmed line. The rest stays
				// whole, so names with spaces such as "Main Camera" work.
				return Show (word.Length > 1 ? line.Trim ().Substring (5).Trim () : null);
			default:
				return "commands: click METHOD, touch X Y, move X Y, release, key K, wait SECONDS, show [NAME], quit\n";
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			return "cannot read: " + line + "\n";
		}
		// Only touch, move, release and key reach here. One frame runs so the input they queued is
		// seen.
		Frames (1);
		return "";
	}

	static float Number (string s) => float.Parse (s, CultureInfo.InvariantCulture);

	static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame (FrameTime);
	}

	// As a UI button does: the first active behaviour with this public method gets it, in a frame.
	static string Click (string method)
	{
		// Objects are searched in creation order and components in their order on the object. The
		// first match wins.
		foreach (GameObject g in Engine.objects.ToArray ())
			foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour> ()) {
				// Only public, parameterless instance methods match, inherited ones included.
				MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
				// Methods declared in a namespace are skipped, so engine members such as
				// UIBehaviour.IsActive never count as buttons. Only the game's global-namespace
				// scripts do.
				if (b.isActiveAndEnabled && m != null && m.DeclaringType.Namespace == null) {
					Engine.Send (b, method);
					Frames (1);
					return "";
				}
			}
		return "no button calls " + method + "\n";
	}

	static string Show (string name)
	{
		StringBuilder s = new StringBuilder ();
		// With a name, only that object and its active children are described. Without one, every
		// active root object is.
		GameObject top = name == null ? null : GameObject.Find (name);
		if (name != null && !top)
			return "no active object " + name + "\n";
		foreach (GameObject g in Engine.objects)
			if (top ? g == top : g.transform.parent == null && g.activeSelf)
				Describe (g, 0, s);
		// PlayerPrefs keeps its ints in a SortedDictionary, so keys print in order.
		s.Append ("prefs:");
		foreach (var pref in PlayerPrefs.ints)
			s.Append (' ').Append (pref.Key).Append ('=').Append (pref.Value);
		return s.Append ('\n').ToString ();
	}

	static void Describe (GameObject g, int depth, StringBuilder s)
	{
		// Each level of depth indents two more spaces.
		s.Append (' ', depth * 2).Append (g.name).Append (' ').Append (g.transform.position);
		foreach (Component c in g.GetComponents<Component> ()) {
			if (c is Text text)
				s.Append (" text \"").Append (text.text).Append ('"');
			if (c is Image image)
				s.Append (" fill ").Append (image.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture));
			if (c is AudioSource audio && audio.isPlaying)
				s.Append (" playing ").Append (audio.clip ? audio.clip.name : "");
			if (c is Renderer renderer && !renderer.enabled)
				s.Append (" hidden");
			// Graphic.mesh builds a fresh four-vertex quad and runs the object's mesh effects on
			// it. Sorting by y then gives the lowest vertex first and the highest last. Without an
			// effect, both ends would show the plain colour.
			if (c is Graphic graphic && g.GetComponent<BaseMeshEffect> ()) {
				var mesh = graphic.mesh;
				mesh.Sort ((a, b) => a.position.y.CompareTo (b.position.y));
				s.Append (" bottom ").Append (mesh [0].color).Append (" top ").Append (mesh [mesh.Count - 1].color);
			}
		}
		s.Append ('\n');
		// Inactive children are left out with everything under them.
		for (int i = 0; i < g.transform.childCount; i++)
			if (g.transform.GetChild (i).gameObject.activeSelf)
				Describe (g.transform.GetChild (i).gameObject, depth + 1, s);
	}

	/// <summary>
	/// The position is set after parenting, so x, y and z are local to the parent. The object is
	/// deactivated last, after it is fully set up.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
	{
		GameObject g = new GameObject (name) { tag = tag };
		if (parent)
			g.transform.SetParent (parent.transform, false);
		g.transform.localPosition = new Vector3 (x, y, z);
		g.SetActive (active);
		return g;
	}

	static AudioSource Sound (GameObject g, string clip)
	{
		AudioSource audio = g.AddComponent<AudioSource> ();
		// The clip is blank, and only its name shows, as "playing NAME" in Show.
		audio.clip = new AudioClip { name = clip };
		return audio;
	}

	static void BuildMenu ()
	{
		Make ("Main Camera", null, 0, 0, -10, "MainCamera").AddComponent<Camera> ();
		Make ("Menu").AddComponent<MenuController> ();
		GameObject music = Make ("Music");
		music.AddComponent<AudioSource> ();
		music.AddComponent<PlaySound> ().mClip = new AudioClip { name = "menu theme" };
		GameObject title = Make ("Title", null, 0, 3);
		title.AddComponent<Text> ().text = "Hurdle Shooter";
		title.AddComponent<GradienText> ();
		GameObject ship = Make ("Ship", tag: "Draggable");
		ship.AddComponent<BoxCollider> ();
		ship.AddComponent<MeshRenderer> ();
		Make ("Drag Input").AddComponent<Dragged2> ();
		// The gun garage starts inactive, so its two dialogs start inactive in the hierarchy.
		GameObject jets = Make ("Jet Garage"), guns = Make ("Gun Garage", active: false);
		GardgeController garage = Make ("Garage").AddComponent<GardgeController> ();
		garage.pNoCashDialog = Make ("Jet No Cash Dialog", jets);
		garage.pStoreDailog = Make ("Jet Store Dialog", jets, active: false);
		garage.fNoCashDialog = Make ("Gun No Cash Dialog", guns);
		garage.fStoreDailog = Make ("Gun Store Dialog", guns, active: false);
		garage.store = garage.gameObject.AddComponent<Purchaser> ();
		garage.store.cashText = Make ("Cash").AddComponent<Text> ();
		garage.store.ShowAdPanel = Make ("Show Ad Panel");
	}

	static void BuildGame ()
	{
		// Engine.Active only takes objects active in the hierarchy. Templates under this inactive
		// parent therefore never get Start, Update or physics.
		prefabs = Make ("Prefabs", active: false);
		// These three materials form one shared array, given to every hurdle cube's HurdleSpec.
		colours = new[] { new Material { name = "Red" }, new Material { name = "Green" }, new Material { name = "Blue" } };
		explosion = Make ("Explosion", prefabs);
		explosion.AddComponent<Done_DestroyByTime> ().lifetime = 1;
		explosion.AddComponent<Rigidbody> ();
		explosion.AddComponent<Done_RandomRotator> ().tumble = 5;
		playerExplosion = Make ("Player Explosion", prefabs);
		playerExplosion.AddComponent<Done_DestroyByTime> ().lifetime = 1;
		GameObject[] shots = { Shot ("Fire Bolt", 20), Shot ("Fire Laser", 30) };

		// The screen's width spans world x 0..10.7; the camera looks down on the plane, and its view
		// runs from z 0 to 19, where hurdles leave displayborder.
		float size = 5.35f * Screen.height / Screen.width;
		GameObject[] players = { Player ("Plane Red", shots), Player ("Plane Blue", shots) };
		// The camera sits at z 9.51, the centre of the z 0 to 19 span. Its 90-degree x rotation
		// makes it look down.
		GameObject view = Make ("Main Camera", null, 5.35f, 20, size, "MainCamera");
		view.transform.eulerAngles = new Vector3 (90, 0, 0);
		view.AddComponent<Camera> ().orthographicSize = size;
		CamerScript follow = view.AddComponent<CamerScript> ();
		follow.target = players [0];
		// With size 9.51, offset is 7.51.
		follow.offset = size - 2;
		Make ("Background", null, 5.35f, -5).AddComponent<Done_BGScroller> ().tileSizeZ = 20;
		GameObject boundary = Make ("Boundary", null, 5.35f, 0, 18, "Boundary");
		boundary.AddComponent<BoxCollider> ().size = new Vector3 (30, 20, 44);
		boundary.AddComponent<Done_DestroyByBoundary> ();
		Make ("displayborder", null, 5.35f, 0, 30).AddComponent<BoxCollider> ().size = new Vector3 (30, 20, 22);
		Sound (Make ("Sound", tag: "Sound"), "hit");
		GameObject turret = Make ("Turret", null, 5.35f, 0, 18);
		// The turret is its own shotSpawn, so enemy bolts leave from z 18 with this 180-degree
		// turn about y.
		turret.transform.eulerAngles = new Vector3 (0, 180, 0);
		Sound (turret, "enemy shot");
		Done_WeaponController weapon = turret.AddComponent<Done_WeaponController> ();
		weapon.shot = Shot ("Enemy Bolt", 10);
		weapon.shotSpawn = turret.transform;
		weapon.fireRate = 1;
		weapon.delay = 0.5f;

		GameObject gui = Make ("GameGui");
		Make ("Score Label", gui).AddComponent<Text> ().text = "Score";
		Done_GameController game = Make ("GameController", tag: "GameController").AddComponent<Done_GameController> ();
		game.gameScore = Make ("Score", gui).AddComponent<Text> ();
		game.speedBar = Make ("Speed Bar", Make ("Speed Bar Frame", gui, active: false)).AddComponent<Image> ();
		game.mulShotBar = Make ("MultiShot Bar", Make ("MultiShot Bar Frame", gui, active: false)).AddComponent<Image> ();
		// Three life images named Life1 to Life3 are made. No field holds them.
		for (int i = 1; i <= 3; i++)
			Make ("Life" + i, gui).AddComponent<Image> ();
		game.gameUI = Make ("Game UI");
		Make ("Pause Button", game.gameUI);
		game.pauseDialog = Make ("Pause Dialog", active: false);
		game.failedDialog = Make ("Failed Dialog", active: false);
		game.failScore = Make ("Fail Score", game.failedDialog).AddComponent<Text> ();
		game.bestScore = Make ("Best Score", game.failedDialog).AddComponent<Text> ();
		game.highSource = Make ("New Best", game.failedDialog, active: false);
		game.contDialog = Make ("Continue Dialog", active: false);
		game.players = players;
		game.hazardCount = 5;
		game.startWait = 1;
		game.waveWait = 2;
		// The two numbers are rows and cubes per row. For example, "HurdleMove1" gets one row of
		// three cubes, and the spinner one cube.
		game.hazards = new[] {
			Hurdle<Hurdle1Script> ("Hurdle1", 1, 5), Hurdle<Hurdle2Script> ("Hurdle2", 2, 5),
			Hurdle<Hurdle3Script> ("Hurdle3", 2, 5), Hurdle<Hurdle4Script> ("Hurdle4", 2, 5),
			Hurdle<Hurdle5Script> ("Hurdle5", 2, 5), Hurdle<Hurdle6Script> ("Hurdle6", 2, 5),
			Hurdle<HurdleMove1Script> ("HurdleMove1", 1, 3), Hurdle<HurdleMove2> ("HurdleMove2", 2, 5),
			Hurdle<RotateHurdle> ("Spinner", 1, 1)
		};
		// Both pickups start at z 25, beyond the top of the view at z 19.
		GameObject speedUp = Make ("SpeedUp", prefabs, 5, 0, 25);
		speedUp.AddComponent<FireUp> ();
		GameObject multiShot = Make ("MultiShot", prefabs, 5, 0, 25);
		multiShot.AddComponent<MultiShots> ();
		multiShot.AddComponent<RotateOnZNew> ();
		game.pickUps = new[] { speedUp, multiShot };
		foreach (GameObject pickUp in game.pickUps) {
			pickUp.AddComponent<SphereCollider> ();
			pickUp.AddComponent<MeshRenderer> ();
			pickUp.AddComponent<Done_Mover> ();
		}
	}

	static GameObject Shot (string name, float speed)
	{
		// Only names containing "Fire" are the players' shots. They get the playerFire tag and a
		// small box collider. The enemy bolt gets neither.
		GameObject shot = Make (name, prefabs, tag: name.Contains ("Fire") ? "playerFire" : "Untagged");
		if (name.Contains ("Fire"))
			shot.AddComponent<BoxCollider> ().size = new Vector3 (0.2f, 0.2f, 0.6f);
		shot.AddComponent<Rigidbody> ();
		shot.AddComponent<Bullet_Mover> ().speed = speed;
		shot.AddComponent<Done_DestroyByTime> ().lifetime = 1.5f;
		return shot;
	}

	static GameObject Player (string name, GameObject[] shots)
	{
		// Both planes start inactive at the screen's centre x, near the bottom at z 2.
		GameObject plane = Make (name, null, 5.35f, 0, 2, "Player", false);
		plane.AddComponent<BoxCollider> ();
		Sound (plane, "shot");
		Done_PlayerController control = plane.AddComponent<Done_PlayerController> ();
		// Both planes share one shots array, with the bolt first and the laser second.
		control.shot = shots;
		// The centre spawn is 1 ahead; the side spawns are 0.5 left and right and 0.8 ahead.
		control.shotSpawn = Make ("Shot Spawn", plane, 0, 0, 1).transform;
		control.shotSpawn1 = Make ("Shot Spawn Left", plane, -0.5f, 0, 0.8f).transform;
		control.shotSpawn2 = Make ("Shot Spawn Right", plane, 0.5f, 0, 0.8f).transform;
		return plane;
	}

	// A hazard: its root moves, a row under it holds the numbered cubes, and its script lays them
	// out. The spinner is one cube that its own script sizes, turning on a capsule.
	static GameObject Hurdle<T> (string name, int rows, int cubes) where T : MonoBehaviour, new ()
	{
		GameObject root = Make (name, prefabs);
		root.AddComponent<Done_Mover> ();
		GameObject[] layers = new GameObject[rows], first = new GameObject[cubes];
		bool spinner = typeof (T) == typeof (RotateHurdle);
		for (int i = 0; i < rows; i++) {
			layers [i] = Make ("Row" + i, root);
			for (int j = 0; j < cubes; j++) {
				// Names join row and cube index. For example, row 1, cube 3 is "hur13".
				GameObject cube = Cube ("hur" + i + j, layers [i], spinner);
				if (i == 0)
					first [j] = cube;
			}
		}
		// The spinner's cube, not its root, gets the script and the RotateOnZ, at local (5.35, 0,
		// 25).
		if (spinner) {
			first [0].transform.localPosition = new Vector3 (5.35f, 0, 25);
			first [0].AddComponent<T> ();
			first [0].AddComponent<RotateOnZ> ();
			return root;
		}
		T script = root.AddComponent<T> ();
		// GetField finds public fields only. Each script type given here must declare a public
		// totHur.
		typeof (T).GetField ("totHur").SetValue (script, 5);
		// Scripts with an obj field get row 0's cubes. The others get every row through layers.
		FieldInfo cubesField = typeof (T).GetField ("obj");
		if (cubesField != null)
			cubesField.SetValue (script, first);
		else
			typeof (T).GetField ("layers").SetValue (script, layers);
		return root;
	}

	static GameObject Cube (string name, GameObject row, bool capsule)
	{
		// Every cube is tagged Enemy. Only the spinner's cube gets a capsule collider.
		GameObject cube = Make (name, row, tag: "Enemy");
		if (capsule)
			cube.AddComponent<CapsuleCollider> ();
		else
			cube.AddComponent<BoxCollider> ();
		cube.AddComponent<MeshRenderer> ();
		cube.AddComponent<Animation> ();
		cube.AddComponent<HurdleSpec> ().hurdles = colours;
		Done_DestroyByContact contact = cube.AddComponent<Done_DestroyByContact> ();
		contact.explosion = explosion;
		contact.playerExplosion = playerExplosion;
		contact.scoreValue = 1;
		// The number text sits two levels down, on Number under Label, and starts empty.
		Make ("Number", Make ("Label", cube)).AddComponent<Text> ();
		return cube;
	}
}
