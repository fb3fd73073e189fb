/*
 * Builds two lookup tables at construction, one from scene to build index and one from level
 * number to scene, and reports fixed level counts for paging.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model {
	public class GameSceneManager {
		public Dictionary<Scene, int> sceneMapping;
		public Dictionary<int, Scene> levelToSceneMapping;
		public GameSceneManager() {
			loadSceneMapping();
			loadLevelMapping();
		}

		/// <summary>
		/// Throws KeyNotFoundException for any scene not added in loadSceneMapping, and
		/// getSceneByLevel does the same for levels other than 1 and 2.
		/// </summary>
		public int getSceneIndex(Scene scene) {
			return sceneMapping[scene];
		}

		public Scene getSceneByLevel(int level) {
			return levelToSceneMapping[level];
		}

		public int getTotalLevels() {
			return 55;
		}

		public int getLevelPerPage() {
			return 9;
		}

		private void loadSceneMapping() {
			sceneMapping = new Dictionary<Scene, int>();
			sceneMapping.Add(Scene.MENU, 0);
			sceneMapping.Add(Scene.LEADERBOARD, 5);
			sceneMapping.Add(Scene.LEVELS, 1);
			sceneMapping.Add(Scene.LEVEL1, 2);
			sceneMapping.Add(Scene.LEVEL2, 3);
		}

		private void loadLevelMapping() {
			levelToSceneMapping = new Dictionary<int, Scene>();
			levelToSceneMapping.Add(1, Scene.LEVEL1);
			levelToSceneMapping.Add(2, Scene.LEVEL2);
		}
	}
}
