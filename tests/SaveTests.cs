/*
 * Checks saving. The state file is stored encrypted, decrypts to JSON holding the score, and loads
 * back into the controller. An empty file leaves the state as it is, while text that is not Base64
 * makes loading throw FormatException.
 */
using System;
using System.IO;
using Assets.Scripts;
using Assets.Scripts.Model;
using Xunit;

public class SaveTests : EngineTest {
	[Fact]
	public void SavedProgressIsEncryptedAndLoadsBack() {
		Open(2);
		ScoreAndHealthCtrl ctrl = ScoreAndHealthCtrl.instance;
		ctrl.UpdateScore(450);
		ctrl.UpdateLife(4);
		ctrl.updateHealth(20);
		ctrl.saveState();

		string saved = File.ReadAllText(Path.Combine(saveFolder, "state.dat"));
		Assert.DoesNotContain("score", saved);
		Assert.Contains("\"score\": 450", CryptoEngine.Decrypt(saved));

		ctrl.UpdateScore(0);
		// Loading restores score 450 and 4 lives, while health comes back as 100 rather than the
		// 20 set before saving.
		ctrl.loadState(GameLoadMode.SCENE);
		Assert.Equal(450, ctrl.getScoreAndHealth().score);
		Assert.Equal("4", ctrl.life.text);
		Assert.Equal(100, ctrl.getHealth());
	}

	[Fact]
	public void AnEmptySaveKeepsTheStateAndABrokenOneThrows() {
		Open(2);
		string file = Path.Combine(saveFolder, "state.dat");
		File.WriteAllText(file, "");
		ScoreAndHealthCtrl.instance.UpdateScore(77);
		ScoreAndHealthCtrl.instance.loadState(GameLoadMode.SCENE);
		Assert.Equal(77f, State().score);
		File.WriteAllText(file, "not Base64!");
		Assert.Throws<FormatException>(() => ScoreAndHealthCtrl.instance.loadState(GameLoadMode.SCENE));
	}
}
