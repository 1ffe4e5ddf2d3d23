// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement), which is not on this
// machine. The host registers the code that builds each scene; a load runs between frames.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		static int active = -1, pending = -1;

		/// <summary>The host's code that builds the scene of this build index.</summary>
		public static void Register (int buildIndex, Action build) { scenes [buildIndex] = build; }

		public static void LoadScene (int sceneBuildIndex) { pending = sceneBuildIndex; }
		public static Scene GetActiveScene () => new Scene { buildIndex = active };

		// At the end of a frame: the scene's objects go and the requested scene is built.
		internal static void LoadPending ()
		{
			if (pending < 0)
				return;
			active = pending;
			pending = -1;
			Engine.Unload ();
			scenes [active] ();
		}
	}
}
