/*
 * Maps an enemy AI level to a fixed pair of score and health values, and declares the patrol and
 * spawn settings that Unity serializes for the inspector.
 */
using System;
using UnityEngine;

namespace Assets.Scripts {
	public class EnemyFacade{

		public EnemyFacade() {}

		/// <summary>
		/// Enum values with no case fall through to default and get the NORMAL pair (150, -34),
		/// while IMMORTAL yields a score of 0.
		/// </summary>
		public static EnemySettings GetSetting(EnemyAI enemyAI) {
			switch(enemyAI) {
			case EnemyAI.NORMAL :
				return new EnemySettings(150, -34);
			case EnemyAI.SMART :
				return new EnemySettings(300, -50);
			case EnemyAI.SMARTEST :
				return new EnemySettings(600, -100);
			case EnemyAI.IMMORTAL :
				return new EnemySettings(0, -100);
			default :
				return new EnemySettings(150, -34);
			}
		}
	}

	[System.Serializable]
	public class EnemyPatrolSettings {
		public bool isPatrol;
		public float patrolRadius;
	}

	public class EnemySettings {
		public EnemySettings(float score, float health) {
			this.score = score;
			this.health = health;
		}
		public float score { get; set;}
		public float health { get; set;}
	}

	[System.Serializable]
	public class EnemySpawnSettings {
		public bool isSpawn;
		public float frequency_In_Seconds;
		public GameObject enemyInstance;
		public Transform spawnPosition;
	}
}
