using Assets.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : EngineTest {
	[Fact]
	public void StartingALevelCreatesProgressThenRecordsEachLevel() {
		Open(2);
		Assert.Equal(3, Saved().lifeLeft);
		Assert.Equal(1, Saved().HighestLevel);
		Assert.Equal(("3", "0", "0", 100f), (Text("life"), Text("coins"), Text("score"), HealthBar()));

		SceneManager.LoadScene(3);
		Frames(1);
		Touch("player", "checkpoint");
		Assert.Equal((2, 2), (Saved().currentLevel, Saved().HighestLevel));

		SceneManager.LoadScene(2);
		Frames(1);
		Assert.Equal((1, 2), (State().currentLevel, State().HighestLevel));
	}

	[Fact]
	public void ReachingTheFinishTurnsCoinsIntoScoreAndSaves() {
		Open(2);
		Touch("player", "coin1");
		Touch("player", "coin2");
		Touch("player", "finish");
		Assert.Equal(("2", "0"), (Text("score"), Text("coins")));
		Assert.Equal((2f, 0), (Saved().score, Saved().coins));
	}
}
