/*
 * Checks level flow across build indexes 2 and 3. Starting a level writes fresh progress,
 * checkpoints save position and level reached, and the finish turns coins into score. The camera
 * eases after the player within bounds, pause stops time, and the state store replaces values by
 * key.
 */
using Assets.Scripts;
using Assets.Scripts.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : EngineTest {
	[Fact]
	public void StartingALevelCreatesProgressThenRecordsEachLevel() {
		Open(2);
		Assert.Equal(3, Saved().lifeLeft);
		Assert.Equal(1, Saved().HighestLevel);
		// A fresh start shows three lives, no coins or score, and a health bar 100 wide.
		Assert.Equal(("3", "0", "0", 100f), (Text("life"), Text("coins"), Text("score"), HealthBar()));

		// Build index 3 holds level 2, so its checkpoint records current and highest level as 2;
		// going back to index 2 lowers only the current level.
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
		// Two coins of 10 make 20, which the finish turns into a score of 2, one point per ten
		// coins.
		Assert.Equal(("2", "0"), (Text("score"), Text("coins")));
		Assert.Equal((2f, 0), (Saved().score, Saved().coins));
	}

	[Fact]
	public void ACheckpointSavesItsPositionAndGoes() {
		Open(2);
		GameObject checkpoint = Obj("checkpoint");
		Touch("player", "checkpoint");
		Assert.Equal((8f, 1f), (Saved().playerX, Saved().playerY));
		Frames(1);
		Assert.False(checkpoint);
	}

	[Fact]
	public void TheCameraEasesAfterThePlayerWithinItsBounds() {
		Open(2);
		Transform camera = Camera.main.transform;
		Obj("player").transform.position = new Vector3(10, 0.5f);
		Frames(1);
		Assert.InRange(camera.position.x, 0.1f, 9.9f);
		Frames(200);
		// After 200 frames the easing settles on the player's x to two places, while targets past
		// 60 or below 0 stop at those bounds.
		Assert.Equal(10f, camera.position.x, 2);
		Obj("player").transform.position = new Vector3(100, 0.5f);
		Frames(200);
		Assert.Equal(60f, camera.position.x);
		Obj("player").transform.position = new Vector3(-15, 0.5f);
		Frames(200);
		Assert.Equal(0f, camera.position.x);
	}

	[Fact]
	public void PauseStopsTimeUntilResumeOrASceneLoad() {
		Open(2);
		GameObject panel = GameCtrl.instance.pausePanel;
		Host.SetAxis("Horizontal", 1);
		Click("pause");
		Frames(10);
		Assert.Equal((0f, true, 0f), (Time.timeScale, panel.activeSelf, Obj("player").transform.position.x));
		Click("resume");
		Frames(10);
		Assert.Equal((1f, false), (Time.timeScale, panel.activeSelf));
		Assert.True(Obj("player").transform.position.x > 0);
		Click("pause");
		// Loading a scene while paused puts the time scale back to 1 at once, before any frame
		// runs.
		GameCtrl.instance.loadNextScene(3);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AStateKeyIsReplacedAndAnUnsetOneIsNull() {
		Open(2);
		StateManagementCtrl.instance.setState(StateKey.PLAYER, "other");
		Assert.Equal("other", StateManagementCtrl.instance.getState(StateKey.PLAYER));
		// A newly added store starts empty, so an unset key reads as null.
		Assert.Null(new GameObject("store").AddComponent<StateManagementCtrl>().getState(StateKey.PLAYER));
	}
}
