/*
 * Each test plays one job of the game through its scenes, as a player would. A test opens a scene
 * with Play.Start, then sends commands through Play.Run and searches the screen text that Run
 * returns. Commands are waits in seconds, button names (the objects that Scenes puts on each
 * canvas), key names, slider settings and touches at a screen x. Between commands a test may set
 * PlayerPrefs, a RingManager chance or the screen width directly. Engine state is static, so the
 * tests depend on Drive's assembly attribute to run one at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, driven as a player drives it.
/// </summary>
public class JobTests
{
	[Fact]
	public void SplashAdvancesItsImagesThenLoadsTheMainMenu()
	{
		// The waits add up: the first logo shows at 0.5 s, the splash is still up on its third
		// logo at 1.5 s, and by 4 s the main menu has loaded.
		Play.Start(null, "Splash");
		Assert.Contains("image: logo 1", Play.Run("wait 0.5"));
		string last = Play.Run("wait 1");
		Assert.Contains("== Splash ==", last);
		Assert.Contains("image: logo 3", last);
		Assert.Contains("== MainMenu ==", Play.Run("wait 2.5"));
	}

	[Fact]
	public void MainMenuSwitchesCanvasesShowsTheHighScoreAndQuits()
	{
		Play.Start(null, "MainMenu");
		// Without a saved high score, the menu shows no high score line.
		Assert.DoesNotContain("High Score", Play.Run("wait 0"));
		string options = Play.Run("ClickedOptions");
		Assert.Contains("optionsCanvas:", options);
		Assert.DoesNotContain("mainMenuCanvas:", options);
		Assert.Contains("mainMenuCanvas:", Play.Run("ClickedBackOptions"));
		string credits = Play.Run("ClickedCredits");
		Assert.Contains("creditsCanvas:", credits);
		Assert.DoesNotContain("mainMenuCanvas:", credits);
		Assert.Contains("mainMenuCanvas:", Play.Run("ClickedBackCredits"));

		// The high score is padded to eight digits, so 1234 shows as 00001234, once a frame has
		// run with the new value.
		PlayerPrefs.SetFloat("HighScore", 1234f);
		Assert.Contains("\"High Score: 00001234\"", Play.Run("wait 0"));
		Assert.Contains("the game has quit", Play.Run("Escape"));

		// The first run has already quit, so ClickedQuit needs a freshly started menu.
		Play.Start(null, "MainMenu");
		Assert.Contains("the game has quit", Play.Run("ClickedQuit"));
	}

	[Fact]
	public void OptionsSaveTheirPreferencesForTheNextScenesAndBackspaceDeletesThem()
	{
		Play.Start(null, "MainMenu");
		Play.Run("wait 0");
		Play.Run("ClickedOptions");
		AudioSource music = Drive.Find<AudioSource>("Main Camera");
		// Setting the music slider to 0 stops the camera's source, and setting it back to 1 plays
		// the menu music again, which then appears in the list of sounds.
		Play.Run("musicSlider 0");
		Assert.False(music.isPlaying);
		Assert.Contains("sounds: menu music", Play.Run("musicSlider 1"));
		Assert.True(music.isPlaying);
		Play.Run("musicSlider 0");
		Assert.Contains("sounds: menu sound", Play.Run("soundsSlider 1"));
		Play.Run("soundsSlider 0");
		Play.Run("controlsSlider 1");
		Assert.Equal((0, 0, 1), (PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("Sounds"), PlayerPrefs.GetInt("InvertedControls")));

		// The tutorial plays no music now, and back in the menu the sliders show the saved values.
		Assert.DoesNotContain("tutorial music", Play.Run("ClickedOptionsTutorial"));
		Play.Run("Escape");
		Assert.Contains("musicSlider 0  soundsSlider 0  controlsSlider 1", Play.Run("ClickedOptions"));

		Play.Run("Backspace");
		// Backspace removes the three option keys, not just their values.
		Assert.False(PlayerPrefs.HasKey("Music") || PlayerPrefs.HasKey("Sounds") || PlayerPrefs.HasKey("InvertedControls"));
	}

	[Fact]
	public void HighScoreResetSetsItToZeroOrCancelsBackToTheOptions()
	{
		Play.Start(null, "MainMenu");
		PlayerPrefs.SetFloat("HighScore", 500f);
		Assert.Contains("\"High Score: 00000500\"", Play.Run("wait 0"));
		Play.Run("ClickedOptions");
		Assert.Contains("Are you sure?", Play.Run("ClickedOptionsResetScore"));
		// After a confirmed reset the screen no longer lists the reset button, and the saved high
		// score reads 0.
		string reset = Play.Run("ClickedResetScore");
		Assert.Contains("\"High Score has been reset.\"", reset);
		Assert.DoesNotContain("[ClickedResetScore]", reset);
		Assert.Equal(0f, PlayerPrefs.GetFloat("HighScore"));
		Assert.Contains("optionsCanvas:", Play.Run("ClickedCancelResetScore"));
		Assert.DoesNotContain("High Score", Play.Run("ClickedBackOptions"));
	}

	[Fact]
	public void PlayOpensTheTutorialFirstThenTheGame()
	{
		Play.Start(null, "MainMenu");
		Play.Run("wait 0");
		// On the first play the menu sends the player to the tutorial and saves Scene1 as the
		// level that follows it.
		Assert.Contains("== Tutorial ==", Play.Run("ClickedPlay"));
		Assert.Equal("Scene1", PlayerPrefs.GetString("TutorialNextLevel"));
		Play.Run("Escape");
		// Once the Tutorial flag is 1, Play skips the tutorial and goes straight to the game.
		PlayerPrefs.SetInt("Tutorial", 1);
		Assert.Contains("== Scene1 ==", Play.Run("ClickedPlay"));

		// In the game, Escape opens the pause canvas, so PauseQuit is the way back to the menu.
		Play.Run("Escape");
		Play.Run("PauseQuit");
		Play.Run("ClickedOptions");
		Assert.Contains("== Tutorial ==", Play.Run("ClickedOptionsTutorial"));
		Assert.Contains("== MainMenu ==", Drive.FinishTutorial());
	}

	[Fact]
	public void TutorialStopsTheRingsUntilTheTapsAskedForThenStartsTheGame()
	{
		Play.Start(null, "MainMenu");
		Play.Run("wait 0");
		Assert.Contains("\"Welcome to ", Play.Run("ClickedPlay"));
		Assert.Contains("\"The ACTIVE BLOCKS are lit up and appear brighter.\"", Play.Run("wait 20"));
		// By 31 s the first stage has stopped its ring at z 6 and asks for right taps.
		string stopped = Play.Run("wait 11");
		Assert.Contains("TAP on the RIGHT", stopped);
		Assert.Contains("ring at z 6.0, lit, facing block 2", stopped);
		// A left key or a left-half touch neither turns the ring nor counts toward the stage; x
		// 700 is on the right half of the starting width, so that touch turns from block 2 to
		// block 1.
		Assert.Contains("ring at z 6.0, lit, facing block 2", Play.Run("LeftArrow"));
		Assert.Contains("ring at z 6.0, lit, facing block 2", Play.Run("touch 100"));
		Assert.Contains("facing block 1", Play.Run("touch 700"));
		// The screen turns to 1600 wide: x 700 is on its left half now, and neither turns nor counts.
		Host.Resize(1600);
		Assert.Contains("facing block 1", Play.Run("touch 700"));
		// The second right tap completes the stage, with block 0 facing the player, and one second
		// later the ring has moved on from z 6.
		string passed = Play.Run("RightArrow");
		Assert.Contains("\"Well done.\"", passed);
		Assert.Contains("facing block 0: >0 plain", passed);
		Assert.DoesNotContain("ring at z 6.0", Play.Run("wait 1"));

		Assert.Contains("TAP on the LEFT", Play.Run("wait 7"));
		Assert.Contains("facing block 2", Play.Run("RightArrow"));
		Play.Run("LeftArrow");
		Assert.Contains("\"Excellent.\"", Play.Run("LeftArrow"));
		Play.Run("wait 8");
		Play.Run("RightArrow");
		Assert.Contains("\"Nice! Bonus Points!\"", Play.Run("RightArrow"));
		Play.Run("wait 8");
		Play.Run("LeftArrow");
		Assert.Contains("\"Good job!\"", Play.Run("LeftArrow"));
		// After the last stage, the tutorial sets the Tutorial flag and loads the game.
		Assert.Contains("== Scene1 ==", Play.Run("wait 12"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));

		Play.Start(null, "Tutorial");
		Assert.Contains("== MainMenu ==", Play.Run("Escape"));
	}

	[Fact]
	public void GameCountsDownThenTurnsTheRingAndScoresTheBlockPassed()
	{
		Play.Start(null, "Scene1");
		RingManager rings = Drive.Find<RingManager>("RingManager");
		// With both chances at 1, every ring has a bonus block and a hazard block for TurnTo to
		// find.
		rings.f_bonusChance = 1;
		rings.f_hazardChance = 1;
		Assert.Contains("\"3\"", Play.Run("wait 0"));
		// The countdown shows 3, 2 and 1 at 0, 2 and 5 s, and GO at 8 s.
		Assert.Contains("\"2\"", Play.Run("wait 2"));
		Assert.Contains("\"1\"", Play.Run("wait 3"));
		string go = Play.Run("wait 3");
		Assert.Contains("\"GO!\"", go);
		Assert.Contains("facing block 2", go);
		Assert.Contains("facing block 1", Play.Run("RightArrow"));
		Assert.Contains("facing block 0", Play.Run("touch 700"));
		// A right turn from block 0 wraps round to block 7.
		Assert.Contains("facing block 7", Play.Run("RightArrow"));
		Assert.Contains("facing block 0", Play.Run("LeftArrow"));
		Assert.Contains("facing block 1", Play.Run("touch 100"));
		// The screen turns to 1600 wide: x 700 is on its left half now.
		Host.Resize(1600);
		Assert.Contains("facing block 2", Play.Run("touch 700"));
		Assert.Contains("facing block 1", Play.Run("touch 900"));
		Play.Run("Pause");
		Play.Run("controlsSlider 1");
		Play.Run("PauseResume");
		// With inverted controls, each input turns the other way: the right key goes from 1 to 2
		// and a left-half touch goes from 2 to 1.
		Assert.Contains("facing block 2", Play.Run("RightArrow"));
		Assert.Contains("facing block 1", Play.Run("touch 100"));
		Play.Run("Pause");
		Play.Run("controlsSlider 0");
		Play.Run("PauseResume");
		Assert.Contains("game music", Play.Run("wait 1.5"));
		Assert.StartsWith("Score: ", Drive.Find<Text>("scoreGUI").text);

		Drive.TurnTo("bonus");
		// Passing the bonus block adds 50 points, with 2 points of slack for rounding, and the
		// bonus text shows them padded.
		Assert.InRange(ScoreJump(), 48, 52);
		Assert.Equal("00050", Drive.Find<Text>("bonusGUI").text);
		Play.Run("wait 2");
		Drive.TurnTo("hazard");
		Assert.InRange(ScoreJump(), -52, -48);
		Assert.Equal("-00050", Drive.Find<Text>("bonusGUI").text);
	}

	/// <summary>
	/// Frame by frame until the ring within reach passes: the change in the score text beyond the
	/// distance run in a frame. Each score shown is rounded, so it is within 2 of the points added.
	/// </summary>
	static int ScoreJump()
	{
		Text score = Drive.Find<Text>("scoreGUI");
		List<int> scores = new List<int>();
		GameObject ring = Drive.RingInReach();
		// The ring must take at least two frames to reach z 1.8, or scores[1] below is out of
		// range.
		while (ring.transform.position.z > 1.8f)
		{
			Host.Step(Play.FrameStep);
			// The first seven characters are "Score: ".
			scores.Add(int.Parse(score.text.Substring(7)));
		}
		// run is the per-frame growth measured in the first two frames. jump is the largest
		// deviation from run, kept with its sign: for scores 100, 103, 106, 156, run is 3 and jump
		// is 47.
		int run = scores[1] - scores[0], jump = 0;
		for (int i = 1; i < scores.Count; i++)
		{
			jump = System.Math.Abs(scores[i] - scores[i - 1] - run) > System.Math.Abs(jump) ? scores[i] - scores[i - 1] - run : jump;
		}
		return jump;
	}

	[Fact]
	public void PauseStopsTheRingsWithItsSlidersAndResumesRestartsOrQuits()
	{
		Play.Start(null, "Scene1");
		PlayerPrefs.SetInt("Music", 1);
		PlayerPrefs.SetInt("Sounds", 0);
		PlayerPrefs.SetInt("InvertedControls", 1);
		// With Sounds at 0 the countdown clip never plays.
		Assert.DoesNotContain("countdown", Play.Run("wait 9.5"));
		RingManager rings = Drive.Find<RingManager>("RingManager");
		AudioSource music = Drive.Find<AudioSource>("Main Camera");
		float speed = rings.GetSpeed();
		GameObject ring = Drive.RingInReach();
		float z = ring.transform.position.z;

		Assert.Contains("pauseCanvas:  musicSlider 1  soundsSlider 0  controlsSlider 1", Play.Run("Escape"));
		Play.Run("wait 1");
		// While paused, the ring does not move.
		Assert.Equal(z, ring.transform.position.z);
		Play.Run("musicSlider 0");
		Play.Run("controlsSlider 0");
		Assert.False(music.isPlaying);
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("InvertedControls")));
		Assert.DoesNotContain("pauseCanvas", Play.Run("Escape"));
		// Resuming keeps the speed the game had before the pause, and music that was switched off
		// stays off.
		Assert.InRange(rings.GetSpeed(), speed, speed + 0.01f);
		Play.Run("wait 0.5");
		Assert.False(music.isPlaying);
		Assert.True(ring.transform.position.z < z);

		Play.Run("Pause");
		Play.Run("musicSlider 1");
		Assert.True(music.isPlaying);
		// PauseRestart reloads the game, so its countdown starts again at 3.
		Assert.Contains("\"3\"", Play.Run("PauseRestart"));
		Play.Run("Escape");
		Assert.Contains("== MainMenu ==", Play.Run("PauseQuit"));
	}

	[Fact]
	public void GameOverShowsTheScoreSavesAHighScoreAndLetsItsButtonsActAfterADelay()
	{
		Play.Start(null, "Scene1");
		RingManager rings = Drive.Find<RingManager>("RingManager");
		// With both chances at 0, each ring has only plain blocks and gaps, so steering into a gap
		// ends the game.
		rings.f_bonusChance = 0;
		rings.f_hazardChance = 0;
		Play.Run("wait 8");
		Drive.TurnTo("plain");
		Play.Run("wait 5");
		Drive.TurnTo("gap");
		Drive.WaitFor(rings.GetGameOver);
		// Clicked at once, the restart button does nothing yet and the game over canvas stays up;
		// it works after the 0.3 s wait.
		string over = Play.Run("GameOverRestartButtonClicked");
		Assert.Contains("gameOverCanvas:  \"GAME OVER\"  \"Final Score:\"", over);
		Assert.Contains("\"You set a new High Score!\"", over);
		string best = Drive.Find<Text>("gameOverScoreGUI").text;
		Assert.Equal(best, PlayerPrefs.GetFloat("HighScore").ToString("00000###"));

		Play.Run("wait 0.3");
		Assert.Contains("\"3\"", Play.Run("GameOverRestartButtonClicked"));
		// The restart rebuilt the scene, so the old RingManager is no longer in it.
		rings = Drive.Find<RingManager>("RingManager");
		Play.Run("wait 9.5");
		Assert.Equal(" Best: " + best, Drive.Find<Text>("bestGUI").text);
		Drive.TurnTo("gap");
		Drive.WaitFor(rings.GetGameOver);
		Assert.Contains("\"You didn't beat the High Score.\"  \"" + best + "\"", Play.Run("wait 0.3"));
		// From the game over screen, Escape goes to the menu, which shows the saved best.
		Assert.Contains("\"High Score: " + best + "\"", Play.Run("Escape"));
	}
}
