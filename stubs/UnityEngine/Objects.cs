// Stand-in for the Unity engine (UnityEngine), which is not on this machine: objects, components,
// the transform tree, and plain state for audio, animation, renderers and assets. Only the members
// that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null and tests false, as in the engine.
		static bool Gone (Object o) => ReferenceEquals (o, null) || o.destroyed;
		public static implicit operator bool (Object o) => !Gone (o);
		public static bool operator == (Object a, Object b) => Gone (a) || Gone (b) ? Gone (a) && Gone (b) : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => base.Equals (o);
		public override int GetHashCode () => base.GetHashCode ();
		internal Object Copy () => (Object)MemberwiseClone ();

		/// <summary>Removes the object at the end of the frame, or t seconds later.</summary>
		public static void Destroy (Object obj, float t = 0f)
		{
			if (obj)
				Engine.Destroy (obj, Time.time + t);
		}

		/// <summary>
		/// Only a GameObject original is cloned here; any other type reaches Engine.Clone as null.
		/// Unity also accepts a component, copies its whole GameObject and returns the copy's
		/// matching component.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object => Engine.Clone (original as GameObject) as T;

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Engine.Clone (original as GameObject);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy as T;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		bool active = true;
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
		/// scripts when the state flips.
		/// </summary>
		public void SetActive (bool value) { active = value; }
		public bool CompareTag (string t) => tag == t;

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T found && c)
					return found;
			return default (T);
		}

		public T[] GetComponents<T> () => components.FindAll (c => c is T).ConvertAll (c => (T)(object)c).ToArray ();

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name) => Engine.objects.Find (g => g.activeInHierarchy && g.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.Find (g => g.activeInHierarchy && g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public bool CompareTag (string t) => gameObject.CompareTag (t);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (this, routine); }
		public void StopCoroutine (IEnumerator routine) { Engine.coroutines.RemoveAll (r => r.routine == routine); }
		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Call { owner = this, method = methodName, at = Time.time + time, every = repeatRate });
		}
	}

	/// <summary>
	/// Local position, rotation and scale under a parent. A child's world position takes its
	/// parent's position and scale; rotations stay each object's own.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		Vector3 angles;
		Transform up;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent => up;
		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public Vector3 lossyScale => up ? Vector3.Scale (up.lossyScale, localScale) : localScale;

		public Vector3 position {
			get => up ? up.position + Vector3.Scale (up.lossyScale, localPosition) : localPosition;
			set {
				if (!up) {
					localPosition = value;
					return;
				}
				Vector3 s = up.lossyScale, d = value - up.position;
				localPosition = new Vector3 (d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public Vector3 eulerAngles {
			get => angles;
			set => angles = new Vector3 (Mathf.Repeat (value.x, 360), Mathf.Repeat (value.y, 360), Mathf.Repeat (value.z, 360));
		}

		public Quaternion rotation { get => Quaternion.Euler (angles.x, angles.y, angles.z); set => eulerAngles = value.eulerAngles; }
		public Vector3 forward => rotation * Vector3.forward;

		public void Translate (float x, float y, float z) { position += rotation * new Vector3 (x, y, z); }

		/// <summary>
		/// Only the world position is kept when worldPositionStays is true; Unity keeps world
		/// rotation and scale as well.
		/// </summary>
		public void SetParent (Transform parent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (up)
				up.children.Remove (this);
			up = parent;
			if (parent)
				parent.children.Add (this);
			if (worldPositionStays)
				position = world;
		}
	}

	public class ScriptableObject : Object { }
	public class Texture2D : Object { }
	public class Sprite : Object { }
	public class Material : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		/// <summary>
		/// Play only sets the flag here; Unity's isPlaying turns false again when the clip ends and
		/// cannot be set from outside.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		/// <summary>
		/// Always returns true here; Unity returns false when there is no default clip to play.
		/// </summary>
		public bool Play () => isPlaying = true;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	[AttributeUsage (AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}
}
