/*
 * Fixed limits for lives, the coins that buy one life, and coin-to-score conversion.
 */
using UnityEngine;

namespace Assets.Scripts.Model.Game {
	public class GameSetting {
		public static readonly int MAX_LIFE = 5;
		public static readonly int COINS_PER_LIFE = 10000;
		public static readonly int COINS_TO_SCORE_FACTOR = 10;
	}
}
