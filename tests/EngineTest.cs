using System;
using System.IO;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts keep static singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with the engine stand-in reset and saves in a fresh temporary folder.</summary>
public abstract class EngineTest : IDisposable {
	protected readonly string saveFolder = Directory.CreateTempSubdirectory("platformer-test").FullName;

	protected EngineTest() {
		Host.Reset();
		Application.persistentDataPath = saveFolder;
	}

	public void Dispose() {
		Host.Reset();
		Directory.Delete(saveFolder, true);
	}

	/// <summary>Starts at the menu, as the example does, then loads a build index.</summary>
	protected static void Open(int buildIndex) {
		Scenes.Register();
		SceneManager.LoadScene(0);
		Host.Frame();
		if (buildIndex == 0) return;
		SceneManager.LoadScene(buildIndex);
		Host.Frame();
	}

	/// <summary>What the scene's button NAME calls, as example/'s click command.</summary>
	protected static void Click(string name) { Scenes.Buttons[name].click(); }

	protected static void Frames(int count) {
		for (int i = 0; i < count; i++) Host.Frame();
	}

	/// <summary>An active object by name, or its copy made from a prefab, as example/ finds them.</summary>
	protected static GameObject Obj(string name) { return Program.Find(name); }

	protected static bool Touch(string a, string b) { return Host.Contact(Obj(a).GetComponent<Collider2D>(), Obj(b).GetComponent<Collider2D>()); }

	protected static string Text(string name) { return Obj(name).GetComponent<Text>().text; }

	protected static float HealthBar() { return ((RectTransform)Obj("health").transform).sizeDelta.x; }

	protected static Rigidbody2D Body(string name) { return Obj(name).GetComponent<Rigidbody2D>(); }

	protected static ScoreAndHealth State() { return ScoreAndHealthCtrl.instance.getScoreAndHealth(); }

	protected ScoreAndHealth Saved() {
		return JsonUtility.FromJson<ScoreAndHealth>(CryptoEngine.Decrypt(File.ReadAllText(Path.Combine(saveFolder, "state.dat"))));
	}
}
