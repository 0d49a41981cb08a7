using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What a player reads off the screen and does, through the example's scenes and commands.
/// </summary>
static class Drive
{
	public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	public static GameObject RingInReach() => Host.Objects.Single(Play.InReach);

	/// <summary>
	/// Turns the ring within reach right until a block of that kind faces the player.
	/// </summary>
	public static void TurnTo(string kind)
	{
		GameObject ring = RingInReach();
		SnapRotate rotate = ring.GetComponent<SnapRotate>();
		int target = Enumerable.Range(0, 8).First(i => Play.Kind(ring.transform.GetChild(i).gameObject) == kind);
		while (rotate.GetPosition() != target)
		{
			Play.Run("RightArrow");
		}
	}

	public static void WaitFor(Func<bool> condition)
	{
		for (int frame = 0; frame < 3000 && !condition(); frame++)
		{
			Host.Step(Play.FrameStep);
		}
		Assert.True(condition());
	}

	/// <summary>
	/// The taps that the tutorial asks for, to its end.
	/// </summary>
	public static string FinishTutorial()
	{
		string screen = "";
		foreach (string command in new[] { "wait 31", "RightArrow", "RightArrow", "wait 8", "LeftArrow", "LeftArrow", "wait 8",
			"RightArrow", "RightArrow", "wait 8", "LeftArrow", "LeftArrow", "wait 12" })
		{
			screen = Play.Run(command);
		}
		return screen;
	}
}
