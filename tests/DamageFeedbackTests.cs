/*
 * Checks the feedback for damage: hit sounds, splatters sized by damage, tracking arrows coloured
 * by health, and pooled blood pixels. In the first test, damage on a zombie and a tracked survivor
 * changes the arrows from green through orange and red to a death sprite, and the arrow is removed
 * later. The second test counts pixel Awake calls to show that an explosion reuses pre-pooled
 * pixels and returns them.
 */
using SplatterSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 6: damage feedback - sounds, splatters, blood pixels, tracking arrows.
public class DamageFeedbackTests : Part1Scene
{
	// Splatter branches: damage (up to 100) / 100 * 6 * 0.8..1.25, and 1.3 times that for a killing hit.
	[Fact]
	public void HitSoundsSplatterAndArrow()
	{
		GameObject arrowPrefab = Prefab("Arrow", 0, typeof(Image), typeof(TrackArrowState));
		Sprite green = new Sprite(), orange = new Sprite(), red = new Sprite(), dead = new Sprite();
		With(arrowPrefab.GetComponent<TrackArrowState>(), "arrow", arrowPrefab.GetComponent<Image>(), "greenPanel", green, "orangePanel", orange, "redPanel", red, "deathSprite", dead);
		Tracker tracker = Live<Tracker>("arrowPrefab", arrowPrefab.GetComponent<TrackArrowState>());
		// The zombie's feedback fields are set before it is activated.
		GameObject zombieGo = Off("Zombie", typeof(CircleCollider2D), typeof(StupidEnemy), typeof(DamageRepresentation), typeof(TrackTarget));
		With(zombieGo.GetComponent<DamageRepresentation>(), "_pixelExplosion", Prefab("Blood", 0, typeof(PixelExplosion)).GetComponent<PixelExplosion>(), "takeDamageSounds", new[] { Sound(), Sound() });
		zombieGo.SetActive(true);
		var zombie = zombieGo.GetComponent<StupidEnemy>();
		GameObject tracked = SurvivorPrefab();
		tracked.AddComponent<TrackTarget>();
		CharacterBehaviour survivor = Survivor(new Vector3(-20, 0), null, tracked);
		Host.Frame();
		Image arrow = tracker.GetComponentInChildren<Image>();
		Assert.Same(green, arrow.sprite);
		// A survivor's arrow follows its health fraction: 75 of 150 is orange; the other arrow is the zombie's.
		survivor.DealDamage(new Damage { damage = 75 }, null);
		Image[] arrows = tracker.GetComponentsInChildren<Image>();
		Image survivorArrow = Assert.Single(arrows, a => a.sprite == orange);
		// Whichever arrow is not orange after the survivor's hit belongs to the zombie.
		arrow = Assert.Single(arrows, a => a != survivorArrow);

		zombie.DealDamage(new Damage { damage = 50, direction = Vector3.right }, null);
		// After the hit, two audio sources are playing.
		Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying).Length);
		var splatters = MeshSplatterFactory.Instance.MeshSplatterManager.Spawned;
		// 50 damage gives 0.5 × 6 = 3 branches, so the range is 2.4 to 3.75.
		Assert.InRange(splatters[0].numBranchesMean, 0.5f * 6 * 0.8f, 0.5f * 6 * 1.25f);
		Assert.Equal((Vector3.right, Color.red), (splatters[0].direction, splatters[0].color));
		Assert.Same(orange, arrow.sprite);
		zombie.DealDamage(new Damage { damage = 30 }, null);
		// 80 damage in total turns the zombie's arrow red.
		Assert.Same(red, arrow.sprite);
		Assert.InRange(splatters[1].numBranchesMean, 0.3f * 6 * 0.8f, 0.3f * 6 * 1.25f);
		zombie.DealDamage(new Damage { damage = 30 }, null);
		// The third hit (110 in total) kills the zombie, so its 30 damage gives 1.3 × 0.3 × 6 =
		// 2.34, in the range 1.872 to 2.925.
		Assert.InRange(splatters[2].numBranchesMean, 1.3f * 0.3f * 6 * 0.8f, 1.3f * 0.3f * 6 * 1.25f);
		Host.RunFor(1.2f);
		Assert.Same(dead, arrow.sprite);
		Host.RunFor(3f);
		// A destroyed Unity object compares false, so this checks that the arrow is gone after the
		// extra 3 s.
		Assert.False(arrow);
	}

	/// <summary>
	/// Counts every Awake, so it counts pixels created, not pixels active.
	/// </summary>
	class Made : MonoBehaviour
	{
		public static int count;
		void Awake() => count++;
	}

	[Fact]
	public void BloodPixelsFromAndToPool()
	{
		Made.count = 0;
		var pixel = Prefab("Pixel", 0, typeof(SpriteRenderer), typeof(KillBloodAnimationOnReset), typeof(Made)).GetComponent<SpriteRenderer>();
		Live<PrePoolBlood>("pixelPrefab", pixel, "count", 12);
		// With min and max at 100%, the explosion uses exactly 10 pixels.
		var explosion = Live<PixelExplosion>("pixelPrefab", pixel, "amountInPixels", 10f, "minPercentage", 1f, "maxPercentage", 1f, "explodeOnStart", true, "useLifeTime", true);
		Host.Frame();
		// 10 pixels are active but only the 12 pooled ones were ever made: the explosion took its
		// pixels from the pool.
		Assert.Equal((10, 12), (Object.FindObjectsOfType<Made>().Length, Made.count));
		Host.RunFor(2.1f);
		// After their lifetime no pixel is active and the explosion object has turned itself off.
		Assert.Equal((0, false), (Object.FindObjectsOfType<Made>().Length, explosion.gameObject.activeSelf));
	}
}
