using System.Linq;
using SplatterSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 6: damage feedback - sounds, splatters, blood pixels, tracking arrows.</summary>
public class DamageFeedbackTests : Part1Scene
{
	[Fact]
	public void HitPlaysSoundsSplattersByDamageAndTheArrowFollowsHealthToDeath()
	{
		GameObject blood = Prefab("Blood", 0, typeof(PixelExplosion));
		GameObject arrowPrefab = Prefab("Arrow", 0, typeof(Image), typeof(TrackArrowState));
		Sprite green = new Sprite(), orange = new Sprite(), red = new Sprite(), dead = new Sprite();
		Set(Set(Set(Set(Set(arrowPrefab.GetComponent<TrackArrowState>(), "arrow", arrowPrefab.GetComponent<Image>()),
			"greenPanel", green), "orangePanel", orange), "redPanel", red), "deathSprite", dead);
		GameObject tracker = Off("Tracker", typeof(Tracker));
		Set(tracker.GetComponent<Tracker>(), "arrowPrefab", arrowPrefab.GetComponent<TrackArrowState>());
		tracker.SetActive(true);
		GameObject zombieGo = Off("Zombie", typeof(CircleCollider2D), typeof(StupidEnemy), typeof(DamageRepresentation), typeof(TrackTarget));
		Set(Set(zombieGo.GetComponent<DamageRepresentation>(), "_pixelExplosion", blood.GetComponent<PixelExplosion>()), "takeDamageSounds", new[] { Sound(), Sound() });
		zombieGo.SetActive(true);
		var zombie = zombieGo.GetComponent<StupidEnemy>();
		Host.Frame();
		Image arrow = tracker.GetComponentInChildren<Image>();
		Assert.Same(green, arrow.sprite);

		zombie.DealDamage(new Damage { damage = 50, direction = Vector3.right }, null);
		Assert.Equal(2, Object.FindObjectsOfType<AudioSource>().Count(a => a.isPlaying));
		MeshSplatterManager splatters = MeshSplatterFactory.Instance.MeshSplatterManager;
		var splatter = splatters.Spawned.Single();
		Assert.InRange(splatter.numBranchesMean, 0.5f * 6 * 0.8f, 0.5f * 6 * 1.25f);
		Assert.Equal(Vector3.right, splatter.direction);
		Assert.Equal(Color.red, splatter.color);
		Assert.Same(orange, arrow.sprite);
		zombie.DealDamage(new Damage { damage = 30 }, null);
		Assert.Same(red, arrow.sprite);
		Assert.InRange(splatters.Spawned[1].numBranchesMean, 0.3f * 6 * 0.8f, 0.3f * 6 * 1.25f);
		zombie.DealDamage(new Damage { damage = 30 }, null);
		Assert.InRange(splatters.Spawned[2].numBranchesMean, 1.3f * 0.3f * 6 * 0.8f, 1.3f * 0.3f * 6 * 1.25f);
		Host.RunFor(1.2f);
		Assert.Same(dead, arrow.sprite);
		Assert.True(arrow);
		Host.RunFor(3f);
		Assert.False(arrow);
	}

	class Made : MonoBehaviour
	{
		public static int count;
		void Awake() => count++;
	}

	[Fact]
	public void BloodPixelsComeFromThePoolAndGoBack()
	{
		Made.count = 0;
		GameObject pixel = Prefab("Pixel", 0, typeof(SpriteRenderer), typeof(KillBloodAnimationOnReset), typeof(Made));
		GameObject pre = Off("PrePool", typeof(PrePoolBlood));
		Set(Set(pre.GetComponent<PrePoolBlood>(), "pixelPrefab", pixel.GetComponent<SpriteRenderer>()), "count", 12);
		pre.SetActive(true);
		var explosion = Make("Blood", typeof(PixelExplosion)).GetComponent<PixelExplosion>();
		explosion.pixelPrefab = pixel.GetComponent<SpriteRenderer>();
		explosion.amountInPixels = 10;
		explosion.minPercentage = explosion.maxPercentage = 1f;
		explosion.explodeOnStart = explosion.useLifeTime = true;
		Host.Frame();
		Assert.Equal(10, Object.FindObjectsOfType<Made>().Length);
		Assert.Equal(12, Made.count);
		Host.RunFor(2.1f);
		Assert.Empty(Object.FindObjectsOfType<Made>());
		Assert.False(explosion.gameObject.activeSelf);
	}

	[Fact]
	public void DestroyAfterDurationShrinksThenDestroys()
	{
		GameObject go = Off("Temp", typeof(DestroyAfterDuration));
		Set(go.GetComponent<DestroyAfterDuration>(), "duration", 1f);
		go.SetActive(true);
		Host.RunFor(1.2f);
		Assert.True(go);
		Assert.True(go.transform.localScale.x < 1f);
		Host.RunFor(0.4f);
		Assert.False(go);
	}
}
