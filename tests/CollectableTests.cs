/*
 * Checks collectables in build index 2. A coin raises the coin text, stops floating, gets an
 * upward push, and leaves a sparkle and a one-shot sound before it goes. A fruit is counted once a
 * checkpoint saves. Coins past ten thousand trade for a life, and collectables bob around their
 * start height.
 */
using Assets.Scripts;
using UnityEngine;
using Xunit;

public class CollectableTests : EngineTest {
	[Fact]
	public void ACoinIsCountedWithSparkleAndSoundAndGoesAfterTwoSeconds() {
		Open(2);
		GameObject coin = Obj("coin1");
		Touch("player", "coin1");
		Assert.Equal("10", Text("coins"));
		Assert.False(coin.GetComponent<FloaterCtrl>().isActive);
		Assert.True(coin.GetComponent<Rigidbody2D>().velocity.y > 0);
		Assert.NotNull(Obj("sparkle"));
		AudioSource sound = Obj("One shot audio").GetComponent<AudioSource>();
		Assert.Equal(("coin", 3f), (sound.clip.name, sound.transform.position.x));
		// Ninety-nine frames leave the coin in place and the hundredth removes it.
		Frames(99);
		Assert.True(coin);
		Frames(1);
		Assert.False(coin);
	}

	[Fact]
	public void AFruitIsCountedSavedAndSounded() {
		Open(2);
		Touch("player", "fruit");
		Assert.Equal("fruit", Obj("One shot audio").GetComponent<AudioSource>().clip.name);
		Assert.NotNull(Obj("sparkle"));
		Touch("player", "checkpoint");
		Assert.Equal(1, Saved().fruits);
	}

	[Fact]
	public void TenThousandCoinsBuyALifeOnlyBelowTheMaximum() {
		Open(2);
		// 9995 plus the coin's 10 gives 10005, which buys a life: 3 lives become 4 and the count
		// drops to 5.
		ScoreAndHealthCtrl.instance.UpdateCoins(9995);
		Touch("player", "coin1");
		Assert.Equal((4, 5), (State().lifeLeft, State().coins));
		// At five lives the same total is kept whole, so five acts as the ceiling.
		ScoreAndHealthCtrl.instance.UpdateLife(5);
		ScoreAndHealthCtrl.instance.UpdateCoins(10005);
		Assert.Equal((5, 10005), (State().lifeLeft, State().coins));
	}

	[Fact]
	public void CollectablesBobAroundTheirStartHeight() {
		Open(2);
		Transform coin = Obj("coin2").transform;
		float low = 1, high = 1;
		for (int i = 0; i < 500; i++) {
			Frames(1);
			low = System.Math.Min(low, coin.position.y);
			high = System.Math.Max(high, coin.position.y);
		}
		// The bounds put the bob about an eighth of a unit either side of the start height of 1.
		Assert.InRange(low, 0.875f, 0.88f);
		Assert.InRange(high, 1.12f, 1.125f);
	}
}
