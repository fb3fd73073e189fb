/*
 * Enemy behaviour kinds; Scenes uses NORMAL and SMARTEST.
 */
namespace Assets.Scripts {
	public enum EnemyAI {
		NORMAL,
		SMART,
		SMARTEST,
		IMMORTAL
	}
}
