namespace Assets.Scripts.Model {
	/// <summary>
	/// NONE, the default, marks an ordinary enemy.
	/// </summary>
	public enum EnemyList {
		NONE,
		LEVEL_CHO_Boss
	}
}
