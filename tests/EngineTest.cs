using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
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
		SceneManager.LoadScene(buildIndex);
		Host.Frame();
	}

	protected static void Frames(int count) {
		for (int i = 0; i < count; i++) Host.Frame();
	}
}
