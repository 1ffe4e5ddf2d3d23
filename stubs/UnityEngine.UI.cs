// Stand-in for the Unity engine's UI (UnityEngine.UI), which is not on this machine: text, images and
// a graphic's mesh passed through its mesh effects. Only the members that the game's scripts and
// the example call.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive () => isActiveAndEnabled;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		/// <summary>The mesh as drawn: one quad over the 100 x 100 rect about the pivot, after each mesh effect on the object.</summary>
		public List<UIVertex> mesh {
			get {
				List<UIVertex> verts = new List<UIVertex> ();
				foreach (Vector2 corner in new[] { new Vector2 (-50, -50), new Vector2 (-50, 50), new Vector2 (50, 50), new Vector2 (50, -50) })
					verts.Add (new UIVertex { position = corner, color = color });
				VertexHelper helper = new VertexHelper (verts);
				foreach (BaseMeshEffect effect in gameObject.GetComponents<BaseMeshEffect> ())
					effect.ModifyMesh (helper);
				return verts;
			}
		}
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public float fillAmount = 1;
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh (VertexHelper vh);
	}

	/// <summary>A mesh of quads, four vertices each.</summary>
	public class VertexHelper
	{
		readonly List<UIVertex> verts;

		public VertexHelper (List<UIVertex> verts) { this.verts = verts; }

		public int currentVertCount => verts.Count;
		public void PopulateUIVertex (ref UIVertex vertex, int i) { vertex = verts [i]; }
		public void SetUIVertex (UIVertex vertex, int i) { verts [i] = vertex; }

		/// <summary>The mesh as triangles, two a quad.</summary>
		public void GetUIVertexStream (List<UIVertex> stream)
		{
			stream.Clear ();
			for (int q = 0; q + 3 < verts.Count; q += 4)
				foreach (int i in new[] { 0, 1, 2, 2, 3, 0 })
					stream.Add (verts [q + i]);
		}
	}
}
