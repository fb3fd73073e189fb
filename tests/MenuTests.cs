/*
 * Checks the menu at build index 0 and the level board at build index 1. Menu buttons move between
 * scenes and quit. The board opens on a set page, slots that are locked or past the last level are
 * disabled and faded, and a level click loads through a progress bar.
 */
using System.Collections.Generic;
using Assets.Scripts.Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest {
	static string Label(int slot) { return Obj("pos" + slot).GetComponentInChildren<Text>().text; }

	[Fact]
	public void MenuButtonsOpenTheBoardTheMenuAGivenSceneAndQuit() {
		Open(0);
		Click("play");
		Frames(1);
		Assert.Equal(1, Host.ActiveScene);
		Click("home");
		Frames(1);
		Assert.Equal(0, Host.ActiveScene);
		Object.FindObjectOfType<MenuCtrl>().loadScene(3);
		Frames(1);
		Assert.Equal(3, Host.ActiveScene);
		Click("home");
		Frames(1);
		Click("exit");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void TheBoardOpensOnTheUnlockedPageAndALevelLoadsWithTheBar() {
		Open(1);
		GameObject left = Obj("leftNav");
		// The board opens with 19 in the first slot, and two prev clicks reach the page starting
		// at 1, so each page holds nine levels.
		Assert.Equal(("19", true, true), (Label(1), left.activeSelf, Obj("rightNav").activeSelf));
		Assert.False(Obj("pos3").GetComponent<Button>().enabled);
		Assert.Equal(0.5f, Obj("pos3").GetComponent<CanvasRenderer>().GetAlpha());
		Click("prev");
		Click("prev");
		Assert.Equal(("1", false), (Label(1), left.activeSelf));
		Click("pos1");
		Frames(1);
		// The bar reads full one frame after the click, and the scene itself changes on the
		// following frame.
		Assert.Equal(1f, Object.FindObjectOfType<ProgressBarController>().slider.value);
		Frames(1);
		Assert.Equal(2, Host.ActiveScene);
	}

	[Fact]
	public void TheLastPageHidesTheRightNavigationAndTheSlotsPastLevel55() {
		Open(1);
		GameObject right = Obj("rightNav");
		for (int i = 0; i < 4; i++) Click("next");
		// Four next clicks from 19 add nine each, reaching 55 on the last page. There the right
		// navigation hides, and slots past 55 are disabled and made fully clear.
		Assert.Equal(("55", false), (Label(1), right.activeSelf));
		Assert.False(Obj("pos2").GetComponent<Button>().enabled);
		Assert.Equal(0f, Obj("pos2").GetComponent<CanvasRenderer>().GetAlpha());
		Assert.Equal(Color.clear, Obj("pos2").GetComponentInChildren<Text>().color);
	}

	[Fact]
	public void OnlyLevels1And2HaveScenes() {
		GameSceneManager scenes = new GameSceneManager();
		// Level 1 maps to build index 2 and level 2 to 3, while level 3 throws
		// KeyNotFoundException.
		Assert.Equal((2, 3), (scenes.getSceneIndex(scenes.getSceneByLevel(1)), scenes.getSceneIndex(scenes.getSceneByLevel(2))));
		Assert.Throws<KeyNotFoundException>(() => scenes.getSceneByLevel(3));
	}
}
