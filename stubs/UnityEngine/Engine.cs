// Stand-in for the Unity engine (UnityEngine), which is not on this machine: the frame loop, time,
// coroutine waits, input, the screen, PlayerPrefs, Debug, the application and the Android bridge
// (a device that prints what it is asked). Engine is the host's handle on the loop; the rest has
// the engine's names. Only the members that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator routine; public float until; public int frame; public bool endOfFrame; }
		internal class Call { public MonoBehaviour owner; public string method; public float at, every; }

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Routine> coroutines = new List<Routine> ();
		internal static readonly List<Call> invokes = new List<Call> ();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static int frame;

		/// <summary>
		/// Runs one frame of the given length: Start for behaviours that have not started, FixedUpdate,
		/// physics, Update, due invokes and coroutines, end-of-frame waits, due destroys, then a
		/// requested scene load.
		/// </summary>
		public static void Frame (float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = Active<MonoBehaviour> ();
			foreach (MonoBehaviour b in live)
				if (b.isActiveAndEnabled && !b.started) {
					b.started = true;
					Send (b, "Start");
				}
			foreach (MonoBehaviour b in live)
				if (b && b.isActiveAndEnabled)
					Send (b, "FixedUpdate");
			Physics.Simulate (Time.deltaTime);
			foreach (MonoBehaviour b in live)
				if (b && b.isActiveAndEnabled)
					Send (b, "Update");
			foreach (Call c in invokes.ToArray ()) {
				if (c.at > Time.time && c.owner)
					continue;
				if (c.every < 0 || !c.owner)
					invokes.Remove (c);
				else
					c.at += c.every;
				if (c.owner)
					Send (c.owner, c.method);
			}
			Resume (false);
			Resume (true);
			foreach (KeyValuePair<Object, float> d in doomed.ToArray ())
				if (d.Value <= Time.time) {
					doomed.Remove (d);
					Kill (d.Key);
				}
			Input.EndFrame ();
			SceneManager.LoadPending ();
		}

		/// <summary>The components of this type on active objects, but for turned-off behaviours and colliders.</summary>
		internal static List<T> Active<T> () where T : Component
		{
			List<T> list = new List<T> ();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T t && !(c is Behaviour b && !b.enabled) && !(c is Collider col && !col.enabled))
							list.Add (t);
			return list;
		}

		/// <summary>Calls the named method of a behaviour, private ones too; what it throws is logged.</summary>
		internal static void Send (MonoBehaviour b, string method, params object[] args)
		{
			(Type, string) key = (b.GetType (), method);
			if (!methods.TryGetValue (key, out MethodInfo m))
				methods [key] = m = key.Item1.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (b, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, routine = routine };
			coroutines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			bool more = false;
			try {
				more = r.owner && r.routine.MoveNext ();
			} catch (Exception e) {
				Console.Error.WriteLine (e);
			}
			if (!more) {
				coroutines.Remove (r);
				return;
			}
			r.frame = frame;
			r.endOfFrame = r.routine.Current is WaitForEndOfFrame;
			r.until = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.NegativeInfinity;
		}

		static void Resume (bool endOfFrame)
		{
			foreach (Routine r in coroutines.ToArray ())
				if (coroutines.Contains (r) && r.endOfFrame == endOfFrame && (endOfFrame || r.frame < frame && r.until <= Time.time))
					Step (r);
		}

		internal static void Destroy (Object obj, float at) { doomed.Add (new KeyValuePair<Object, float> (obj, at)); }

		static void Kill (Object o)
		{
			if (o.destroyed || o is Transform)
				return;
			if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray ())
					Kill (child.gameObject);
				g.transform.SetParent (null, false);
				foreach (Component c in g.components)
					c.destroyed = true;
				objects.Remove (g);
			} else if (o is Component c)
				c.gameObject.components.Remove (c);
			o.destroyed = true;
		}

		/// <summary>Removes every object of the scene, with its waits, invokes and contacts.</summary>
		internal static void Unload ()
		{
			foreach (GameObject g in objects.ToArray ())
				Kill (g);
			coroutines.Clear ();
			invokes.Clear ();
			doomed.Clear ();
		}

		/// <summary>
		/// Copies an object with its children and components, named "NAME(Clone)". Fields of the copied
		/// components that point at objects inside the original point at their copies instead.
		/// </summary>
		internal static GameObject Clone (GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			List<Component> made = new List<Component> ();
			GameObject copy = Copy (original, map, made);
			copy.name = original.name + "(Clone)";
			foreach (Component c in made)
				for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue (c);
						if (v is Object o && map.TryGetValue (o, out Object n))
							f.SetValue (c, n);
						else if (v is Object[] list) {
							list = (Object[])list.Clone ();
							for (int i = 0; i < list.Length; i++)
								if (!ReferenceEquals (list [i], null) && map.TryGetValue (list [i], out n))
									list [i] = n;
							f.SetValue (c, list);
						}
					}
			return copy;
		}

		static GameObject Copy (GameObject g, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject copy = new GameObject (g.name) { tag = g.tag };
			copy.SetActive (g.activeSelf);
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localScale = g.transform.localScale;
			copy.transform.eulerAngles = g.transform.eulerAngles;
			map [g] = copy;
			map [g.transform] = copy.transform;
			foreach (Component c in g.components)
				if (!(c is Transform)) {
					Component n = (Component)c.Copy ();
					n.gameObject = copy;
					if (n is MonoBehaviour b)
						b.started = false;
					copy.components.Add (n);
					made.Add (n);
					map [c] = n;
				}
			foreach (Transform child in g.transform.children)
				Copy (child.gameObject, map, made).transform.SetParent (copy.transform, false);
			return copy;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Space, Return, Escape, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch> fingers = new List<Touch> ();
		static KeyCode key;

		public static int touchCount => fingers.Count;
		public static Touch[] touches => fingers.ToArray ();
		public static Vector3 mousePosition { get; private set; }
		public static bool GetKeyDown (KeyCode k) => k != KeyCode.None && k == key;

		/// <summary>The host's touch for the next frame: a finger goes down, moves or lifts.</summary>
		public static void SetTouch (int fingerId, TouchPhase phase, Vector2 position)
		{
			fingers.RemoveAll (t => t.fingerId == fingerId);
			fingers.Add (new Touch { fingerId = fingerId, phase = phase, position = position });
			fingers.Sort ((a, b) => a.fingerId - b.fingerId);
			mousePosition = fingers [0].position;
		}

		/// <summary>The host's key, down for the next frame.</summary>
		public static void SetKeyDown (KeyCode k) { key = k; }

		// After a frame a lifted finger is gone, and one that began or moved is held still.
		internal static void EndFrame ()
		{
			key = KeyCode.None;
			fingers.RemoveAll (t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < fingers.Count; i++)
				fingers [i] = new Touch { fingerId = fingers [i].fingerId, position = fingers [i].position, phase = TouchPhase.Stationary };
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;
		public static int sleepTimeout = SleepTimeout.SystemSetting;

		public static void SetResolution (int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	/// <summary>Ints kept for the run of the program.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) => ints.TryGetValue (key, out int v) ? v : defaultValue;
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static string identifier { get; set; } = "";
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		/// <summary>Set by Quit, for the host to stop.</summary>
		public static bool quitRequested { get; private set; }
		public static int loadedLevel => SceneManager.GetActiveScene ().buildIndex;

		public static void LoadLevel (int index) { SceneManager.LoadScene (index); }
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }

		public static void Quit ()
		{
			quitRequested = true;
			Console.WriteLine ("Application.Quit");
		}
	}

	/// <summary>A Java object on the device: an intent keeps its action, type and extras.</summary>
	public class AndroidJavaObject
	{
		readonly string className;
		string action, type, extras = "";

		public AndroidJavaObject (string className, params object[] args) { this.className = className; }

		// Intent constants follow Android's names: ACTION_SEND is android.intent.action.SEND.
		public T GetStatic<T> (string fieldName)
		{
			if (typeof (T) == typeof (string)) {
				string[] part = fieldName.Split ('_', 2);
				return (T)(object)("android.intent." + part [0].ToLowerInvariant () + "." + part [1]);
			}
			return (T)(object)new AndroidJavaObject (className + "." + fieldName);
		}

		public T Call<T> (string methodName, params object[] args)
		{
			Call (methodName, args);
			return (T)(object)this;
		}

		public void Call (string methodName, params object[] args)
		{
			if (methodName == "setAction")
				action = (string)args [0];
			else if (methodName == "setType")
				type = (string)args [0];
			else if (methodName == "putExtra")
				extras += "\n  " + args [0] + ": " + args [1];
			else if (args.Length > 0 && args [0] is AndroidJavaObject intent)
				Console.WriteLine (className + "." + methodName + " " + intent.action + " " + intent.type + intent.extras);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}
}
