/*
 * Two load modes; SCENE, the first, is the default value.
 */
namespace Assets.Scripts.Model {
	public enum GameLoadMode {
		SCENE,
		CHECKPOINT
	}
}
