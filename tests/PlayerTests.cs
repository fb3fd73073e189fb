/*
 * Checks the player in build index 2. The horizontal axis and touch buttons set walking speed and
 * facing, and a jump leaves only from the ground. Landing feet make dust, enemy hits take health
 * once per window, and health and its bar stay within 0 and 100. Death costs a life and respawns a
 * clone at the last checkpoint, and a boss kill does so through an explosion.
 */
using Assets.Scripts;
using Assets.Scripts.Model;
using UnityEngine;
using Xunit;

public class PlayerTests : EngineTest {
	[Fact]
	public void TheHorizontalAxisWalksAndFaces() {
		Open(2);
		Host.SetAxis("Horizontal", -1);
		Frames(1);
		// Axis -1 times speed 4 gives velocity -4, while the animator gets the unsigned speed 4
		// and the scale flips to -1 to face left.
		Assert.Equal(-4f, Body("player").velocity.x);
		Assert.Equal(-1f, Obj("player").transform.localScale.x);
		Assert.Equal(4f, Obj("player").GetComponent<Animator>().GetFloat("speed"));
	}

	[Fact]
	public void TouchButtonsWinOverKeysAndAJumpInTheAirFiresOnLanding() {
		Open(2);
		MobileUICtrl touch = Object.FindObjectOfType<MobileUICtrl>();
		Host.SetAxis("Horizontal", 1);
		// With the key axis at 1, a held touch button still wins and walks left; after stop, the
		// axis walks right again.
		touch.moveLeft();
		Frames(1);
		Assert.Equal(-4f, Body("player").velocity.x);
		touch.stop();
		Frames(1);
		Assert.Equal(4f, Body("player").velocity.x);
		// Lifted to y = 2 the player is airborne when jump is pressed, so it keeps falling; some
		// forty frames later it has landed and the held jump fires upward.
		Obj("player").transform.position = new Vector3(0, 2);
		Frames(1);
		touch.Jump();
		Frames(1);
		Assert.True(Body("player").velocity.y < 0);
		Frames(40);
		Assert.True(Body("player").velocity.y > 0);
	}

	[Fact]
	public void OnlyAGroundedPlayerJumps() {
		Open(2);
		Animator animator = Obj("player").GetComponent<Animator>();
		Obj("player").transform.position = new Vector3(0, 3);
		Frames(1);
		Host.SetAxis("Jump", 1);
		Frames(1);
		Assert.False(animator.GetBool("isGrounded"));
		Assert.True(animator.GetFloat("jumpVelocity") < 0);
		Assert.True(Body("player").velocity.y < 0);
		Host.SetAxis("Jump", 0);
		// Fifty frames are enough for the fall from y = 3 to land, after which the jump sets an
		// upward speed of 7.
		Frames(50);
		Assert.True(animator.GetBool("isGrounded"));
		Host.SetAxis("Jump", 1);
		Frames(1);
		Assert.Equal(7f, Body("player").velocity.y);
	}

	[Fact]
	public void FeetOnGroundMakeDustThatGoesAfterItsDelay() {
		Open(2);
		Touch("feet", "ground");
		GameObject dust = Obj("dust");
		Assert.Equal(Obj("feet").transform.position, dust.transform.position);
		// Dust lives more than 20 frames and at most 30.
		Frames(20);
		Assert.True(dust);
		Frames(10);
		Assert.False(dust);
	}

	[Fact]
	public void AnEnemyHitTakesHealthOnceInItsWindow() {
		Open(2);
		// One hit takes 34 of 100 health and turns off collision between layers 9 and 10, so a
		// second touch in the window is not reported; after 51 frames the next hit leaves 32.
		Assert.True(Touch("player", "enemy"));
		Assert.Equal((66f, 66f), (State().health, HealthBar()));
		Assert.True(Physics2D.GetIgnoreLayerCollision(9, 10));
		Assert.True(Obj("player").GetComponent<Animator>().GetBool("isPlayerHit"));
		Assert.False(Touch("player", "enemy"));
		Frames(51);
		Assert.True(Touch("player", "enemy"));
		Assert.Equal(32f, State().health);
	}

	[Fact]
	public void HealthStaysWithin0And100WithTheBarFollowing() {
		Open(2);
		// Setting and changing health clamp alike: 100 + 50 stays 100, -150 gives 0, setting 150
		// gives 100 and setting -1 gives 0.
		ScoreAndHealthCtrl.instance.updateDeltaHealth(50);
		Assert.Equal(100f, HealthBar());
		ScoreAndHealthCtrl.instance.updateDeltaHealth(-150);
		Assert.Equal(0f, HealthBar());
		ScoreAndHealthCtrl.instance.updateHealth(150);
		Assert.Equal(100f, State().health);
		ScoreAndHealthCtrl.instance.updateHealth(-1);
		Assert.Equal(0f, HealthBar());
	}

	[Fact]
	public void DyingCostsALifeAndRespawnsAtTheCheckpoint() {
		Open(2);
		Touch("player", "checkpoint");
		((Player)StateManagementCtrl.instance.getState(StateKey.PLAYER)).movementSpeed = 6;
		// At 30 health one hit of 34 kills, which costs a life and saves 2.
		ScoreAndHealthCtrl.instance.updateHealth(30);
		GameObject player = Obj("player");
		Touch("player", "enemy");
		Assert.Equal((0f, 2), (HealthBar(), Saved().lifeLeft));
		Assert.Equal("Untagged", player.tag);
		Assert.True(player.GetComponent<Animator>().GetBool("isPlayerDead"));
		Assert.False(player.GetComponent<PlayerCtrl>().enabled);
		Assert.False(Camera.main.GetComponent<CameraFollows>().enabled);
		// After 152 frames a clone sits under the players object at the checkpoint's x of 8, and
		// the camera follows it again at full health.
		Frames(152);
		GameObject clone = Obj("player");
		Assert.Equal(("player(Clone)", "players", 8f), (clone.name, clone.transform.parent.name, clone.transform.position.x));
		Assert.Equal(clone.transform, Camera.main.GetComponent<CameraFollows>().target);
		Assert.True(Camera.main.GetComponent<CameraFollows>().enabled);
		Assert.Equal(100f, HealthBar());
		Object.FindObjectOfType<MobileUICtrl>().moveRight();
		Assert.Equal(6f, clone.GetComponent<Rigidbody2D>().velocity.x);
	}

	[Fact]
	public void KilledByTheBossExplodesAndRestarts() {
		Open(2);
		GameObject boss = Obj("boss");
		// The boss touch removes both boss and player by the next frame and leaves an explosion
		// that outlasts the respawn at 150 frames, then goes within 350 more.
		Touch("player", "boss");
		Frames(1);
		Assert.False(boss);
		Assert.Null(Obj("player"));
		GameObject explosion = Obj("explode");
		Assert.Equal(2, Saved().lifeLeft);
		Frames(150);
		Assert.Equal("player(Clone)", Obj("player").name);
		Assert.True(explosion);
		Frames(350);
		Assert.False(explosion);
	}
}
