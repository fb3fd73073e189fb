/*
 * The first four values match the build indexes Scenes registers.
 */
namespace Assets.Scripts.Model {
	public enum Scene {
		MENU,
		LEVELS,
		LEVEL1,
		LEVEL2,
		LEADERBOARD
	}
}
