/*
 * A single key, PLAYER, which is also the default value.
 */
namespace Assets.Scripts.Model {
	public enum StateKey {
		PLAYER
	}
}
