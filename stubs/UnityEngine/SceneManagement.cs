// Stand-in for the Unity engine: scene loading by build index, through the scenes a host registers.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>At the start of the next frame the scene's objects go and the index's scene is built.</summary>
		public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }

		/// <summary>Progress reaches 0.9 after a frame; once activation is allowed the scene loads the next frame.</summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) {
			Host.pendingLoad = new AsyncOperation { sceneIndex = sceneBuildIndex };
			return Host.pendingLoad;
		}
	}
}
