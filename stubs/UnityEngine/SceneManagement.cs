// Stand-in for the Unity engine's scene manager: scenes are built by the builders the host registers,
// and loads and unloads take effect at the end of the frame. Not Unity's code.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Host.ActiveScene }; }

		public static void LoadScene(string name) { LoadSceneAsync(name); }

		public static AsyncOperation LoadSceneAsync(string name) { return Host.Queue(name, true); }

		public static AsyncOperation UnloadSceneAsync(string name) { return Host.Queue(name, false); }
	}
}
