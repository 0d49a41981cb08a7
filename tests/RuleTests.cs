/*
 * Tests for RingManager's rules and for the ring layouts it builds. The first two tests construct
 * a bare RingManager, set its fields and call its getters directly. The scene tests start a scene
 * with Play.Start, find the manager with Drive.Find, set its fields before Play.Run advances play,
 * and then read the result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
	[Theory]
	[InlineData(200f, 800f, 0.9f)]
	[InlineData(0f, 2f, 0.7f)]
	[InlineData(0f, 0.5f, 0.5f)]
	public void ThreeBlockChanceFallsFromStartToEndOverTheDistance(float start, float end, float chance)
	{
		// The run has gone a distance of 1.
		RingManager rings = new GameObject("RingManager").AddComponent<RingManager>();
		rings.f_start3distance = start;
		rings.f_end3distance = end;
		Assert.Equal(chance, rings.Get3Chance(), 0.0001f);
	}

	[Theory]
	[InlineData(2f, 3)]
	[InlineData(0f, 2)]
	public void SafeBlocksAreThreeWithTheChanceElseTwo(float chance, int blocks)
	{
		// A chance of 2 gives three safe blocks and a chance of 0 gives two.
		RingManager rings = new GameObject("RingManager").AddComponent<RingManager>();
		rings.f_start3chance = chance;
		Assert.Equal(blocks, rings.GetSafeBlocks());
	}

	[Fact]
	public void SpeedRisesOncePlayBeginsToItsMaximumAndNoFurther()
	{
		Play.Start(null, "Scene1");
		RingManager rings = Drive.Find<RingManager>("RingManager");
		rings.f_accel = 20;
		Play.Run("wait 0");
		Assert.Equal(1f, rings.GetSpeed());
		rings.SetReady();
		Play.Run("wait 0");
		// One frame after SetReady, f_accel of 20 is expected to add 20/30, giving about 1.667.
		Assert.Equal(1f + 20f / 30, rings.GetSpeed(), 0.0001f);
		Play.Run("wait 1");
		// After a further second the speed is expected to stop at 7.
		Assert.Equal(7f, rings.GetSpeed());

		// Restarting the scene gives a fresh manager; without SetReady the speed reads 7 even with
		// f_minSpeed set to 9.
		Play.Start(null, "Scene1");
		Drive.Find<RingManager>("RingManager").f_minSpeed = 9;
		Play.Run("wait 0");
		Assert.Equal(7f, Drive.Find<RingManager>("RingManager").GetSpeed());
	}

	[Fact]
	public void RingsShowTheSafeBlocksGivenWithBonusAndHazardOnDifferentOnes()
	{
		// Two safe blocks: a hazard put on the bonus block shows in one ring of two; four scenes of five rings.
		for (int scene = 0; scene < 4; scene++)
		{
			Play.Start(null, "Scene1");
			RingManager manager = Drive.Find<RingManager>("RingManager");
			// A chance of 0 gives two safe blocks per ring.
			manager.f_start3chance = 0;
			manager.f_bonusChance = 1;
			manager.f_hazardChance = 1;
			Play.Run("wait 0");
			foreach (GameObject ring in Host.Objects.Where(g => g.GetComponent<Ring>() != null))
			{
				GameObject[] blocks = Enumerable.Range(0, 8).Select(i => ring.transform.GetChild(i).gameObject).ToArray();
				// Packing the active, bonus and hazard counts into one tuple checks all three in a
				// single assert.
				Assert.Equal((2, 1, 1), (blocks.Count(b => b.activeSelf), blocks.Count(b => Play.Kind(b) == "bonus"), blocks.Count(b => Play.Kind(b) == "hazard")));
			}
		}

		// The menu's rings always keep the block facing the player.
		Play.Start(null, "MainMenu");
		Play.Run("wait 0");
		foreach (GameObject ring in Host.Objects.Where(g => g.GetComponent<MainMenuRing>() != null))
		{
			// Child 2 is the block that must stay active.
			Assert.True(ring.transform.GetChild(2).gameObject.activeSelf);
			Assert.Equal(3, Enumerable.Range(0, 8).Count(i => ring.transform.GetChild(i).gameObject.activeSelf));
		}
	}
}
