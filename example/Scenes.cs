/*
 * Builds each scene's objects in code, with the components, tags, layers and field values the game
 * scripts read, one builder per build index registered with Host. Host runs a builder inside
 * Host.Build during a scene load, so Awake is held back until the builder returns and every field
 * set after AddComponent is already in place when Awake runs. Helpers make the common shapes
 * (player, enemies, triggers, buttons, effects), and those passed through Prefab become templates
 * kept out of the scene. Buttons maps a command word to a button and its click action for
 * Program's click command.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Common.Constant;
using Assets.Scripts.Model;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for the scene files: one builder per build index makes the objects with the
/// components and Inspector values that the scripts need. Art is left blank.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Masks shift these numbers, e.g. 1 &lt;&lt; GroundLayer is 256 and 1 &lt;&lt; PlayerLayer is
	/// 512.
	/// </summary>
	public const int GroundLayer = 8, PlayerLayer = 9, EnemyLayer = 10;

	/// <summary>The current scene's buttons by command name, with what a click on each calls.</summary>
	public static readonly Dictionary<string, (GameObject button, Action click)> Buttons = new Dictionary<string, (GameObject, Action)>();

	public static void Register() {
		Host.RegisterScene(0, Menu);
		Host.RegisterScene(1, LevelBoard);
		// Build indexes 2 and 3 share one builder, which passes the level number on to the HUD.
		Host.RegisterScene(2, () => Level(1));
		Host.RegisterScene(3, () => Level(2));
	}

	static void Menu() {
		Buttons.Clear();
		ScoreAndHealthCtrl scoreAndHealth = new GameObject("scoreAndHealth").AddComponent<ScoreAndHealthCtrl>();
		scoreAndHealth.player = Prefab(Player());
		MenuCtrl menu = new GameObject("menu").AddComponent<MenuCtrl>();
		Button("play", "play", menu.play);
		Button("exit", "exit", menu.exit);
	}

	static void LevelBoard() {
		Buttons.Clear();
		GameObject board = new GameObject("levelBoard");
		LevelController levels = board.AddComponent<LevelController>();
		MenuCtrl menu = board.AddComponent<MenuCtrl>();
		Button("next", "rightNav", levels.NavigateNext);
		Button("prev", "leftNav", levels.NavigatePrevious);
		for (int i = 1; i <= 9; i++) {
			Text label = null;
			// label is declared before the call so the click lambda captures it and reads the Text
			// assigned right after; each pass gets its own variable, so pos3 passes its own label.
			label = Child(Button("pos" + i, "pos" + i, () => menu.loadScene(label)), "label", 0, typeof(Text)).GetComponent<Text>();
		}
		Button("home", "home", menu.home);
		new GameObject("gameCtrl").AddComponent<GameCtrl>().loadingCanvas = LoadingCanvas();
	}

	static void Level(int level) {
		Buttons.Clear();
		GameObject players = new GameObject("players");
		GameObject player = Player();
		player.transform.parent = players.transform;
		player.transform.localPosition = new Vector3(0, 0.5f);
		// The 120-wide collider centred at (40, -0.5) spans x from -20 to 100 with its top at y 0,
		// half a unit below the player's start.
		GameObject ground = new GameObject("ground", typeof(Collider2D)) { tag = "Ground", layer = GroundLayer };
		ground.transform.position = new Vector3(40, -0.5f);
		ground.GetComponent<Collider2D>().size = new Vector2(120, 1);
		Collectable("coin1", "Coin", 3, 10);
		Collectable("coin2", "Coin", 4, 10);
		Collectable("fruit", "Fruit", 5, 1);
		GameObject enemy = Enemy("enemy", 10, EnemyAI.NORMAL);
		enemy.GetComponent<EnemyCtrl>().patrolSettings.isPatrol = true;
		enemy.GetComponent<EnemyCtrl>().patrolSettings.patrolRadius = 2;
		// The head collider sits half a unit above the enemy body and points back to it.
		Child(enemy, "head", 0.5f, typeof(Collider2D), typeof(EnemyHeadCtrl)).GetComponent<EnemyHeadCtrl>().enemyObject = enemy;
		Enemy("boss", 30, EnemyAI.SMARTEST).GetComponent<EnemyCtrl>().enemyList = EnemyList.LEVEL_CHO_Boss;
		// It has a SpriteRenderer but no Rigidbody2D or Collider2D, so the touch command cannot
		// reach the spawner itself.
		EnemyCtrl spawner = new GameObject("spawner", typeof(SpriteRenderer), typeof(EnemyCtrl)).GetComponent<EnemyCtrl>();
		spawner.transform.position = new Vector3(20, 0.5f);
		spawner.direction = -1;
		spawner.speed = 1;
		spawner.spawnSettings.isSpawn = true;
		spawner.spawnSettings.frequency_In_Seconds = 2;
		spawner.spawnSettings.spawnPosition = spawner.transform;
		// The spawned template has no EnemyCtrl of its own and, as a prefab, stays out of the
		// scene.
		spawner.spawnSettings.enemyInstance = Prefab(EnemyBody("spawned", 0));
		spawner.activationMode = EnemyActivationMode.WITHIN_RANGE;
		spawner.activeZoneRadius = 5;
		spawner.activeZoneLayer = 1 << PlayerLayer;
		Trigger("checkpoint", "CheckPoint", 8);
		Trigger("finish", "Finish", 60);

		// Tagged MainCamera so that Camera.main finds it.
		CameraFollows follow = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" }.AddComponent<CameraFollows>();
		follow.transform.position = new Vector3(0, 1, -10);
		follow.target = player.transform;
		follow.smoothing = 5;
		follow.maxX = 60;
		follow.maxY = 10;

		GameObject health = new GameObject("health", typeof(RectTransform));
		((RectTransform)health.transform).sizeDelta = new Vector2(100, 10);
		GameObject pausePanel = new GameObject("pausePanel");
		GameCtrl game = new GameObject("gameCtrl").AddComponent<GameCtrl>();
		game.pausePanel = pausePanel;
		game.loadingCanvas = LoadingCanvas();
		Button("pause", "pause", game.pauseGame);
		// Parented to pausePanel, which is switched off next, so click resume reports no button
		// until the panel is active again.
		Button("resume", "resume", game.resumeGame).transform.parent = pausePanel.transform;
		pausePanel.SetActive(false);
		Button("home", "home", new GameObject("menu").AddComponent<MenuCtrl>().home);

		SFXCtrl sfx = new GameObject("sfx").AddComponent<SFXCtrl>();
		sfx.sfx.sfx_player_dust = Effect("dust", 0.5f);
		sfx.sfx.sfx_sparkle_effect = Effect("sparkle", 1);
		sfx.sfx.sfx_explode = Prefab(new GameObject("explode"));
		AudioFxCtrl audio = new GameObject("audio").AddComponent<AudioFxCtrl>();
		// PlayClipAtPoint destroys its one-shot object after the clip length, here half a second.
		audio.playerAudio.coinPickUp = new AudioClip { name = "coin", length = 0.5f };
		audio.playerAudio.fruitPickup = new AudioClip { name = "fruit", length = 0.5f };
		audio.player = player.transform;
		new GameObject("state").AddComponent<StateManagementCtrl>();
		new GameObject("mobileUI").AddComponent<MobileUICtrl>().player = player;

		ScoreAndHealthCtrl hud = new GameObject("hud").AddComponent<ScoreAndHealthCtrl>();
		hud.healthProgress = health;
		hud.coins = new GameObject("coins", typeof(Text)).GetComponent<Text>();
		hud.life = new GameObject("life", typeof(Text)).GetComponent<Text>();
		hud.score = new GameObject("score", typeof(Text)).GetComponent<Text>();
		hud.currentLevel = level;
		// A separate prefab player, not the live one under players; playerInitialPosition repeats
		// the live player's start.
		hud.player = Prefab(Player());
		hud.playerContainer = players.transform;
		hud.playerInitialPosition = new Vector2(0, 0.5f);
	}

	static GameObject Prefab(GameObject prefab) {
		// Marking keeps it out of SceneObjects, so it gets no Awake or frame messages,
		// GameObject.Find skips it and a scene load does not destroy it.
		Host.MarkPrefab(prefab);
		return prefab;
	}

	static GameObject Child(GameObject parent, string name, float y, params Type[] components) {
		GameObject child = new GameObject(name, components);
		child.transform.parent = parent.transform;
		// Set after parenting, so y is an offset from the parent: feet at -0.5 sit half a unit
		// below the player.
		child.transform.localPosition = new Vector3(0, y);
		return child;
	}

	static GameObject Button(string command, string name, Action click) {
		GameObject button = new GameObject(name, typeof(Button), typeof(CanvasRenderer));
		// A command registered twice keeps only the later button.
		Buttons[command] = (button, click);
		return button;
	}

	static GameObject Player() {
		GameObject player = new GameObject("player", typeof(Rigidbody2D), typeof(Collider2D), typeof(Animator)) { tag = "Player", layer = PlayerLayer };
		GameObject feet = Child(player, "feet", -0.5f, typeof(Collider2D));
		feet.tag = "PlayerFeet";
		// As a trigger, any contact with the feet sends OnTriggerEnter2D rather than
		// OnCollisionEnter2D.
		feet.GetComponent<Collider2D>().isTrigger = true;
		feet.GetComponent<Collider2D>().size = new Vector2(0.8f, 0.2f);
		feet.AddComponent<PlayerFeetCtrl>().dustParticlePosition = feet.transform;
		PlayerCtrl ctrl = player.AddComponent<PlayerCtrl>();
		ctrl.player.jumpPower = 7;
		ctrl.player.movementSpeed = 4;
		ctrl.player.groundLayer = 1 << GroundLayer;
		ctrl.player.playerFoot = feet.transform;
		return player;
	}

	static GameObject EnemyBody(string name, float x) {
		GameObject enemy = new GameObject(name, typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer)) { tag = "Enemy", layer = EnemyLayer };
		enemy.transform.position = new Vector3(x, 0.5f);
		return enemy;
	}

	static GameObject Enemy(string name, float x, EnemyAI ai) {
		GameObject enemy = EnemyBody(name, x);
		EnemyCtrl ctrl = enemy.AddComponent<EnemyCtrl>();
		ctrl.enemyAI = ai;
		ctrl.direction = 1;
		ctrl.speed = 1;
		ctrl.onCollideDiversion = true;
		return enemy;
	}

	static GameObject Trigger(string name, string tag, float x, params Type[] components) {
		GameObject trigger = new GameObject(name, components) { tag = tag };
		// Added after the constructor's components, so a collectable's Rigidbody2D and FloaterCtrl
		// come before its Collider2D.
		trigger.AddComponent<Collider2D>().isTrigger = true;
		trigger.transform.position = new Vector3(x, 1);
		return trigger;
	}

	static void Collectable(string name, string tag, float x, int value) {
		GameObject collectable = Trigger(name, tag, x, typeof(Rigidbody2D), typeof(FloaterCtrl));
		collectable.AddComponent<CollectableCtrl>().collectableValue = value;
		collectable.GetComponent<Rigidbody2D>().gravityScale = 0;
	}

	static GameObject Effect(string name, float delay) {
		GameObject effect = new GameObject(name, typeof(DestroyWithDelay));
		effect.GetComponent<DestroyWithDelay>().delay = delay;
		return Prefab(effect);
	}

	static GameObject LoadingCanvas() {
		GameObject canvas = new GameObject("loadingCanvas", typeof(ProgressBarController));
		// The slider is a child of the canvas, so it belongs to the same prefab.
		canvas.GetComponent<ProgressBarController>().slider = Child(canvas, "slider", 0, typeof(Slider)).GetComponent<Slider>();
		return Prefab(canvas);
	}
}
