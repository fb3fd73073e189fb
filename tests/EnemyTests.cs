/*
 * Checks enemies in build index 2. A stomp on the head scores, disables the enemy and lets it fall
 * away, and each AI kind maps to a score and damage value. Patrols turn at their ends and flip the
 * sprite, walls turn an enemy while ground and player do not, and a spawner makes copies only
 * while the player is near.
 */
using Assets.Scripts;
using UnityEngine;
using Xunit;

public class EnemyTests : EngineTest {
	[Fact]
	public void AStompScoresAndTheEnemyFallsAndGoes() {
		Open(2);
		GameObject enemy = Obj("enemy"), head = Obj("head");
		Touch("feet", "head");
		Assert.Equal(("150", "Untagged"), (Text("score"), enemy.tag));
		Assert.False(enemy.GetComponent<EnemyCtrl>().enabled);
		Assert.All(enemy.GetComponents<Collider2D>(), c => Assert.False(c.enabled));
		Assert.False(head.activeSelf);
		Frames(10);
		// With its colliders off, the physics step no longer stops it on the ground, so gravity
		// takes it below 0.5 within ten frames.
		Assert.True(enemy.transform.position.y < 0.5f);
		Frames(40);
		Assert.False(enemy);
	}

	[Theory]
	[InlineData(EnemyAI.NORMAL, 150, -34)]
	[InlineData(EnemyAI.SMART, 300, -50)]
	[InlineData(EnemyAI.SMARTEST, 600, -100)]
	[InlineData(EnemyAI.IMMORTAL, 0, -100)]
	[InlineData((EnemyAI)9, 150, -34)]
	public void EachKindHasItsScoreAndDamage(EnemyAI kind, float score, float health) {
		EnemySettings settings = EnemyFacade.GetSetting(kind);
		Assert.Equal((score, health), (settings.score, settings.health));
	}

	[Fact]
	public void APatrolTurnsWithItsSpriteAtItsEnd() {
		Open(2);
		Assert.True(Obj("enemy").GetComponent<SpriteRenderer>().flipX);
		Frames(10);
		Assert.Equal(1f, Body("enemy").velocity.x);
		Frames(40);
		Assert.Equal(-1f, Body("enemy").velocity.x);
		Assert.False(Obj("enemy").GetComponent<SpriteRenderer>().flipX);
		// Paused on the frame it turned, it must not turn back: after resuming it walks away.
		Click("pause");
		Frames(1);
		Click("resume");
		Frames(50);
		// Ending near x = 10 shows the enemy kept walking after resuming rather than turning
		// again.
		Assert.InRange(Obj("enemy").transform.position.x, 9.9f, 10.1f);
	}

	[Fact]
	public void AnEnemyTurnsOnAWallButNotOnPlayerOrGround() {
		Open(2);
		EnemyCtrl enemy = Obj("enemy").GetComponent<EnemyCtrl>();
		// A bare object carrying only a collider is enough to count as a wall.
		new GameObject("wall", typeof(Collider2D));
		Touch("enemy", "ground");
		Touch("enemy", "player");
		Assert.Equal(1, enemy.direction);
		Touch("enemy", "wall");
		Assert.Equal(-1, enemy.direction);
	}

	[Fact]
	public void TheSpawnerCopiesEnemiesOnlyNearThePlayerAndTheyGoWhenItLeaves() {
		Open(2);
		Frames(120);
		Assert.Null(Obj("spawned"));
		// At x = 17 the player is within the spawner's reach, and 102 frames later a copy exists,
		// walking left at speed 1.
		Obj("player").transform.position = new Vector3(17, 0.5f);
		Frames(102);
		GameObject copy = Obj("spawned");
		EnemyCtrl ctrl = copy.GetComponent<EnemyCtrl>();
		Assert.Equal((1f, -1, EnemyAI.NORMAL), (ctrl.speed, ctrl.direction, ctrl.enemyAI));
		Assert.Equal(-1f, copy.GetComponent<Rigidbody2D>().velocity.x);
		// Back at x = 0 the player is out of reach, and the copy is removed within two frames.
		Obj("player").transform.position = new Vector3(0, 0.5f);
		Frames(2);
		Assert.False(copy);
	}
}
