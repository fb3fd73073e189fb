namespace Assets.Scripts.Common.Constant {
	/// <summary>
	/// ALWAYS comes first: a spawned copy keeps the default and has no spawnPosition.
	/// </summary>
	public enum EnemyActivationMode {
		ALWAYS,
		WITHIN_RANGE
	}
}
