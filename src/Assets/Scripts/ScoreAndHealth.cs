/*
 * Plain serializable record of player progress, which JsonUtility turns into the saved JSON and
 * back.
 */
using System;

namespace Assets.Scripts {
	[Serializable]
	public  class ScoreAndHealth  {
		public float health;
		public float score;
		public int coins;
		public int lifeLeft;
		public int fruits;
		public int currentLevel;
		public int HighestLevel;
		public float playerX;
		public float playerY;
	}
}
