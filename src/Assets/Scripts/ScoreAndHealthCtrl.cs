/*
 * Keeps one persistent controller for health, score, coins, lives and fruits, mirrors each change
 * to the UI texts and health bar, and saves the record encrypted to state.dat. Each scene's copy
 * hands its UI and player references to the surviving instance on Awake, and then loadState reads
 * the file and UpdateGameData redraws the UI. Every public method works on instance, so calling it
 * on any copy changes the shared state.
 */
using Assets.Scripts.Model;
using Assets.Scripts.Model.Game;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts {
	public class ScoreAndHealthCtrl : MonoBehaviour {
		/// <summary>
		/// Its RectTransform width is set to the health value, so the bar spans 0 to 100 units.
		/// </summary>
		public GameObject healthProgress;
		public Text coins;
		public Text life;
		public Text score;
		public GameObject player;
		public Transform playerContainer;
		public Vector2 playerInitialPosition;
		/// <summary>
		/// The scene's level number, where 0 skips loading state in Awake.
		/// </summary>
		public int currentLevel;

		public static ScoreAndHealthCtrl instance;

		private ScoreAndHealth scoreAndHealth = new ScoreAndHealth();
		private Dictionary<int, string> levelInfo = new Dictionary<int, string>();

		private FileStream file;

		private void Awake() {
			if (instance == null) {
				// Kept across scene loads so score and lives carry over between levels.
				DontDestroyOnLoad(this.gameObject);
				instance = this;
				LoadLevelInfo();
			} else if (instance != this) {
				// A later scene's copy passes its scene objects to the surviving instance and then
				// removes only this component, not its GameObject.
				instance.player = this.player;
				instance.healthProgress = this.healthProgress;
				instance.coins = this.coins;
				instance.life = this.life;
				instance.score = this.score;
				instance.currentLevel = this.currentLevel;
				// These coordinates are overwritten if the loadState below reads a saved file.
				instance.scoreAndHealth.playerX = this.player.transform.position.x;
				instance.scoreAndHealth.playerY = this.player.transform.position.y;
				instance.playerContainer = this.playerContainer;
				Destroy(this);
			}

			// Runs for both the first copy and later copies, and a scene with currentLevel 0
			// leaves the in-memory state unchanged.
			if(instance.currentLevel != 0) {
				instance.loadState(GameLoadMode.SCENE, instance.currentLevel);
			}
		}

		public ScoreAndHealth getScoreAndHealth() {
			return instance.scoreAndHealth;
		}
		private void LoadLevelInfo() {
			levelInfo.Add(0, "Menu");
			levelInfo.Add(1, "Lvl2");
			levelInfo.Add(2, "Lvl1");
		}

		/// <summary>
		/// Adds a change to health and clamps the result to 0..100: at 80, a change of -34 gives
		/// 46, and at 20 it gives 0, not -14.
		/// </summary>
		public void updateDeltaHealth(float health) {
			float newHealth = instance.scoreAndHealth.health + health;
			if (newHealth < 0) newHealth = 0;
			if (newHealth > 100) newHealth = 100;

			instance.scoreAndHealth.health = newHealth;
			RectTransform rectComponent = (RectTransform)instance.healthProgress.transform;
			rectComponent.sizeDelta = new Vector2(newHealth, rectComponent.rect.height);
		}
		/// <summary>
		/// This method only raises HighestLevel, so level 3 followed by level 2 leaves it at 3.
		/// </summary>
		public void updateLevel(int level) {
			instance.scoreAndHealth.currentLevel = level;
			if(instance.scoreAndHealth.currentLevel > instance.scoreAndHealth.HighestLevel) {
				instance.scoreAndHealth.HighestLevel = instance.scoreAndHealth.currentLevel;
			}
		}
		public void updatePlayerTransform(Transform pos) {
			instance.scoreAndHealth.playerX = pos.position.x;
			instance.scoreAndHealth.playerY = pos.position.y;
		}
		public void updateHealth(float health) {
			if (health < 0) health = 0;
			if (health > 100) health = 100;

			instance.scoreAndHealth.health = health;
			RectTransform rectComponent = (RectTransform)instance.healthProgress.transform;
			rectComponent.sizeDelta = new Vector2(health, rectComponent.rect.height);
		}

		public float getHealth() {
			return instance.scoreAndHealth.health;
		}

		public void UpdateDeltaScore(float score) {
			instance.scoreAndHealth.score += score;
			instance.score.text = instance.scoreAndHealth.score.ToString();
		}

		public void UpdateScore(float score) {
			instance.scoreAndHealth.score = score;
			instance.score.text = score.ToString();
		}

		/// <summary>
		/// Setting coins may trade COINS_PER_LIFE of them for a life straight away, so the shown
		/// count can drop.
		/// </summary>
		public void UpdateCoins(int coins) {
			instance.scoreAndHealth.coins = coins;
			instance.coins.text = coins + string.Empty;
			recalculateLife();
		}

		public void UpdateDeltaCoins(int coins) {
			instance.scoreAndHealth.coins += coins;
			instance.coins.text = instance.scoreAndHealth.coins + string.Empty;
			recalculateLife();
		}

		private void recalculateLife() {
			// Converts at most one life per call: 9,800 coins plus 500 becomes 300 coins and one
			// more life, and at MAX_LIFE the coins keep growing.
			if(instance.scoreAndHealth.lifeLeft < GameSetting.MAX_LIFE && instance.scoreAndHealth.coins >= GameSetting.COINS_PER_LIFE) {
				instance.scoreAndHealth.coins -= GameSetting.COINS_PER_LIFE;
				instance.coins.text = instance.scoreAndHealth.coins + string.Empty;
				UpdateDeltaLife(1);
			}
		}
		/// <summary>
		/// Turns coins into score by integer division, so 345 coins add 34 points and the remainder
		/// is lost, then clears coins and saves.
		/// </summary>
		public void processLevelCompletion() {
			instance.scoreAndHealth.score += (instance.scoreAndHealth.coins/GameSetting.COINS_TO_SCORE_FACTOR);
			UpdateCoins(0);
			instance.score.text = (instance.scoreAndHealth.score + string.Empty);
			instance.saveState();
		}

		public void UpdateFruits(int fruits) {
			instance.scoreAndHealth.fruits = fruits;
		}

		public void UpdateDeltaFruits(int fruits) {
			instance.scoreAndHealth.fruits += fruits;
		}

		public void UpdateLife(int life) {
			instance.scoreAndHealth.lifeLeft = life;
			instance.life.text = life + string.Empty;
		}

		public void UpdateDeltaLife(int life) {
			instance.scoreAndHealth.lifeLeft += life;
			instance.life.text = instance.scoreAndHealth.lifeLeft + string.Empty;
		}

		/// <summary>
		/// Redraws health, coins and score from the record, and because coins go through
		/// UpdateCoins, a pending life trade can happen here.
		/// </summary>
		public void UpdateGameData() {
			updateHealth(instance.scoreAndHealth.health);
			UpdateCoins(instance.scoreAndHealth.coins);
			UpdateScore(instance.scoreAndHealth.score);
		}

		/// <summary>
		/// SCENE mode starts the level with zero coins and records the level number, while
		/// CHECKPOINT keeps the coins and rebuilds the player at the saved position.
		/// </summary>
		public void UpdateGameData(GameLoadMode mode, int levelNumber) {
			updateHealth(instance.scoreAndHealth.health);
			UpdateScore(instance.scoreAndHealth.score);
			UpdateLife(instance.scoreAndHealth.lifeLeft);

			if (mode == GameLoadMode.SCENE) {
				UpdateCoins(0);
				updateLevel(levelNumber);
			} else if (mode == GameLoadMode.CHECKPOINT) {
				UpdateCoins(instance.scoreAndHealth.coins);
				Vector2 playerPosition = new Vector2(instance.scoreAndHealth.playerX, instance.scoreAndHealth.playerY);
				CameraFollows cameraFollows = Camera.main.GetComponent<CameraFollows>();
				MobileUICtrl mUICtrl = UnityEngine.Object.FindObjectOfType<MobileUICtrl>();
				// Spawns a copy of the player reference handed over in Awake.
				GameObject respawnedPlayer = Instantiate(instance.player, playerPosition, Quaternion.identity);

				mUICtrl.ResetPlayerController(respawnedPlayer);
				PlayerCtrl playerController = respawnedPlayer.GetComponent<PlayerCtrl>();
				// Jump power and speed come from the state store, so a PLAYER entry must have been
				// set before a checkpoint load.
				Player p = (Player)StateManagementCtrl.instance.getState(StateKey.PLAYER);
				playerController.player.jumpPower = p.jumpPower;
				playerController.player.movementSpeed = p.movementSpeed;
				cameraFollows.target = respawnedPlayer.transform;
				// The player stays inactive while it is reparented, placed and tagged, then is
				// re-enabled so its OnEnable handlers run after the final setup.
				respawnedPlayer.SetActive(false);
				respawnedPlayer.transform.parent = instance.playerContainer;
				respawnedPlayer.transform.localPosition = playerPosition;
				respawnedPlayer.tag = "Player";
				respawnedPlayer.SetActive(true);
				cameraFollows.enabled = true;
			}
		}

		/// <summary>
		/// Overwrites state.dat in the persistent data folder with the encrypted, pretty-printed
		/// JSON of the record.
		/// </summary>
		public void saveState() {
			string json = JsonUtility.ToJson(instance.scoreAndHealth, true);
			File.WriteAllText(Application.persistentDataPath + "/state.dat", CryptoEngine.Encrypt(json));
		}

		public void loadState(GameLoadMode mode, int levelNumber) {
			string filePath = Application.persistentDataPath + "/state.dat";

			// An existing empty file keeps the in-memory record, and a missing file creates and
			// saves a new default record.
			if (File.Exists(filePath)) {
				string content = File.ReadAllText(filePath);
				if (!content.Equals(string.Empty)) {
					content = CryptoEngine.Decrypt(content);
					instance.scoreAndHealth = JsonUtility.FromJson<ScoreAndHealth>(content);
				}

			} else {
				setInitialState();
				instance.saveState();
			}

			// Health is always reset to full after loading, whatever was saved.
			instance.scoreAndHealth.health = 100;
			UpdateGameData(mode, levelNumber);
		}

		public void loadState(GameLoadMode mode) {
			loadState(mode, instance.scoreAndHealth.currentLevel);		
		}
		private void setInitialState() {
			instance.scoreAndHealth.coins = 0;
			instance.scoreAndHealth.health = 100;
			instance.scoreAndHealth.lifeLeft = 3;
			instance.scoreAndHealth.score = 0;
			instance.scoreAndHealth.fruits = 0;
			instance.scoreAndHealth.playerX = playerInitialPosition.x;
			instance.scoreAndHealth.playerY = playerInitialPosition.y;
			instance.scoreAndHealth.currentLevel = instance.currentLevel;
			instance.scoreAndHealth.HighestLevel = (instance.currentLevel > instance.scoreAndHealth.HighestLevel) ? instance.currentLevel : instance.scoreAndHealth.HighestLevel;
		}
	}
}
