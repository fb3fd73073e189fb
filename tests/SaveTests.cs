using System;
using System.IO;
using Assets.Scripts;
using Assets.Scripts.Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests : EngineTest {
	static ScoreAndHealthCtrl LevelScoreAndHealth() {
		GameObject hud = new GameObject("hud");
		hud.SetActive(false);
		ScoreAndHealthCtrl ctrl = hud.AddComponent<ScoreAndHealthCtrl>();
		ctrl.healthProgress = new GameObject("health", typeof(RectTransform));
		ctrl.coins = hud.AddComponent<Text>();
		ctrl.life = new GameObject("life", typeof(Text)).GetComponent<Text>();
		ctrl.score = new GameObject("score", typeof(Text)).GetComponent<Text>();
		ctrl.player = new GameObject("player");
		ctrl.currentLevel = 1;
		hud.SetActive(true);
		return ctrl;
	}

	[Fact]
	public void SavedProgressIsEncryptedAndLoadsBack() {
		ScoreAndHealthCtrl ctrl = LevelScoreAndHealth();
		ctrl.UpdateScore(450);
		ctrl.UpdateLife(4);
		ctrl.updateHealth(20);
		ctrl.saveState();

		string saved = File.ReadAllText(Path.Combine(saveFolder, "state.dat"));
		Assert.DoesNotContain("score", saved);
		Assert.Contains("\"score\": 450", CryptoEngine.Decrypt(saved));

		ctrl.UpdateScore(0);
		ctrl.loadState(GameLoadMode.SCENE);
		Assert.Equal(450, ctrl.getScoreAndHealth().score);
		Assert.Equal("4", ctrl.life.text);
		Assert.Equal(100, ctrl.getHealth());
	}
}
