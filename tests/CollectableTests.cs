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
}
