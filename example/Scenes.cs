// Does what Unity's scene files would: builds each scene's objects in code, under the name that the
// scripts load, and sets every field that the scripts read, as the inspector would. The art is blank
// placeholders named after what they stand for. A button is an object named after the manager's
// method that it calls, on the canvas that shows it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		Host.Scenes["Splash"] = Splash;
		Host.Scenes["MainMenu"] = MainMenu;
		Host.Scenes["Scene1"] = Scene1;
		Host.Scenes["Tutorial"] = Tutorial;
	}

	static void Splash()
	{
		GameObject splash = new GameObject("Splash");
		splash.AddComponent<Image>();
		splash.AddComponent<SplashScreen>().images = new List<Sprite> { new Sprite { name = "logo 1" }, new Sprite { name = "logo 2" }, new Sprite { name = "logo 3" } };
	}

	static void MainMenu()
	{
		GameObject managerObject = new GameObject("MainMenuManager");
		MainMenuManager menu = managerObject.AddComponent<MainMenuManager>();
		managerObject.AddComponent<AudioSource>();
		menu.soundFX = new AudioClip { name = "menu sound" };
		Add<AudioSource>("Main Camera", null).clip = new AudioClip { name = "menu music" };

		menu.mainMenuCanvas = Add<Canvas>("mainMenuCanvas", null);
		menu.highScoreText = Add<Text>("highScoreText", menu.mainMenuCanvas);
		Buttons(menu.mainMenuCanvas, "ClickedPlay", "ClickedOptions", "ClickedCredits", "ClickedQuit");
		menu.optionsCanvas = Add<Canvas>("optionsCanvas", null);
		Sliders(menu.optionsCanvas, out menu.musicSlider, out menu.soundsSlider, out menu.controlsSlider);
		Buttons(menu.optionsCanvas, "ClickedOptionsTutorial", "ClickedOptionsResetScore", "ClickedBackOptions");
		menu.creditsCanvas = Add<Canvas>("creditsCanvas", null);
		Buttons(menu.creditsCanvas, "ClickedBackCredits");
		menu.resetScoreCanvas = Add<Canvas>("resetScoreCanvas", null);
		menu.resetText = Add<Text>("resetText", menu.resetScoreCanvas);
		menu.resetButton = Buttons(menu.resetScoreCanvas, "ClickedResetScore");
		Buttons(menu.resetScoreCanvas, "ClickedCancelResetScore");

		Material plain = new Material { name = "plain" };
		GameObject prefab = Ring("MenuRing", plain);
		prefab.AddComponent<MainMenuRing>().ringPrefab = prefab;
		Host.Prefab(prefab);
		// A ring leaves at z -5.5 and comes back at 24.5: five rings six apart fill that stretch.
		for (float z = 0.5f; z <= 24.5f; z += 6)
		{
			Object.Instantiate(prefab, new Vector3(0, 0, z), Quaternion.identity);
		}
	}

	static void Scene1()
	{
		GameObject managerObject = new GameObject("RingManager");
		RingManager rings = managerObject.AddComponent<RingManager>();
		rings.sfxPlayer = managerObject.AddComponent<AudioSource>();
		rings.musicPlayer = Add<AudioSource>("Main Camera", null);
		rings.musicPlayer.clip = new AudioClip { name = "game music" };
		managerObject.AddComponent<MusicPlay>().musicPlayer = rings.musicPlayer;
		rings.soundFX = new List<AudioClip> { new AudioClip { name = "death" }, new AudioClip { name = "safe" }, new AudioClip { name = "bonus" }, new AudioClip { name = "hazard" } };

		Canvas hud = Add<Canvas>("hudCanvas", null);
		rings.scoreGUI = Add<Text>("scoreGUI", hud);
		rings.bonusGUI = Add<Text>("bonusGUI", hud);
		rings.bestGUI = Add<Text>("bestGUI", hud);
		Add<Text>("StartGUI", hud);
		Buttons(hud, "Pause");
		rings.pauseCanvas = Add<Canvas>("pauseCanvas", null);
		Sliders(rings.pauseCanvas, out rings.musicSlider, out rings.soundsSlider, out rings.controlsSlider);
		Buttons(rings.pauseCanvas, "PauseResume", "PauseRestart", "PauseQuit");
		rings.gameOverCanvas = Add<Canvas>("gameOverCanvas", null);
		rings.gameOverGUI = Add<Text>("gameOverGUI", rings.gameOverCanvas);
		rings.gameOverScoreTextGUI = Add<Text>("gameOverScoreTextGUI", rings.gameOverCanvas);
		rings.gameOverScoreGUI = Add<Text>("gameOverScoreGUI", rings.gameOverCanvas);
		rings.gameOverBestTextGUI = Add<Text>("gameOverBestTextGUI", rings.gameOverCanvas);
		rings.gameOverBestGUI = Add<Text>("gameOverBestGUI", rings.gameOverCanvas);
		Buttons(rings.gameOverCanvas, "GameOverRestartButtonClicked", "GameOverQuitButtonClicked");

		// The countdown runs from z 10 until the start ring reaches z 1, nine seconds at the starting speed.
		GameObject startRing = new GameObject("StartRing");
		startRing.transform.position = new Vector3(0, 0, 10);
		startRing.AddComponent<StartRing>();
		StartSequence sequence = startRing.AddComponent<StartSequence>();
		sequence.countdownSFX = new AudioClip { name = "countdown" };
		sequence.goSFX = new AudioClip { name = "go" };
		sequence.sfxPlayer = startRing.AddComponent<AudioSource>();

		Material plain = new Material { name = "plain" }, bonus = new Material { name = "bonus" }, hazard = new Material { name = "hazard" };
		GameObject prefab = Ring("Ring", plain);
		prefab.AddComponent<Ring>().ringPrefab = prefab;
		prefab.AddComponent<SnapRotate>();
		prefab.AddComponent<Light>();
		for (int i = 0; i < prefab.transform.childCount; i++)
		{
			BlockBonus block = prefab.transform.GetChild(i).gameObject.AddComponent<BlockBonus>();
			block.baseMat = plain;
			block.bonusMat = bonus;
			block.hazardMat = hazard;
		}
		Host.Prefab(prefab);
		// The first ring is at z 3.5 when the countdown ends; six apart, a ring back at 24.5 keeps the spacing.
		for (float z = 12.5f; z <= 36.5f; z += 6)
		{
			Object.Instantiate(prefab, new Vector3(0, 0, z), Quaternion.identity);
		}
	}

	static void Tutorial()
	{
		// The rings come before the manager, so that a tap turns the ring before the manager counts it
		// and, on the last tap of a stage, stops taking taps.
		Material plain = new Material { name = "plain" };
		List<GameObject> rings = new List<GameObject>();
		for (int i = 1; i <= 15; i++)
		{
			// Four apart: when a ring passes z 2 the next one is at 6, within reach.
			GameObject ring = Ring("TutorialRing", plain);
			ring.transform.position = new Vector3(0, 0, 4 + 4 * i);
			ring.AddComponent<TutorialRing>();
			ring.AddComponent<TutorialSnapRotate>();
			ring.AddComponent<Light>();
			rings.Add(ring);
		}
		// Block 2 faces the player; a right turn faces the block below it, a left turn the one above.
		rings[7].transform.GetChild(1).gameObject.SetActive(false);
		rings[7].transform.GetChild(2).gameObject.SetActive(false);
		rings[9].transform.GetChild(2).gameObject.SetActive(false);
		rings[9].transform.GetChild(3).gameObject.SetActive(false);
		rings[11].transform.GetChild(0).GetComponent<Renderer>().material = new Material { name = "bonus" };
		rings[13].transform.GetChild(4).GetComponent<Renderer>().material = new Material { name = "hazard" };

		GameObject managerObject = new GameObject("TutorialManager");
		TutorialManager tutorial = managerObject.AddComponent<TutorialManager>();
		tutorial.tutorialCanvas = Add<Canvas>("tutorialCanvas", null);
		tutorial.textList = new List<Text>();
		for (int i = 0; i < 23; i++)
		{
			tutorial.textList.Add(Add<Text>("text " + i, tutorial.tutorialCanvas));
		}
		tutorial.tapLeftCanvas = Add<Canvas>("tapLeftCanvas", null);
		tutorial.tapRightCanvas = Add<Canvas>("tapRightCanvas", null);
		tutorial.tutorialMusic = Add<AudioSource>("Main Camera", null);
		tutorial.tutorialMusic.clip = new AudioClip { name = "tutorial music" };
		tutorial.tutorialSFX = managerObject.AddComponent<AudioSource>();
		tutorial.safeSFX = new AudioClip { name = "safe" };
		tutorial.bonusSFX = new AudioClip { name = "bonus" };
	}

	static T Add<T>(string name, Component parent) where T : Component, new()
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		return g.AddComponent<T>();
	}

	static Button Buttons(Canvas canvas, params string[] methods)
	{
		Button button = null;
		foreach (string method in methods)
		{
			button = Add<Button>(method, canvas);
		}
		return button;
	}

	/// <summary>
	/// Music and sounds start on and inverted controls off, as the preferences do.
	/// </summary>
	static void Sliders(Canvas canvas, out Slider music, out Slider sounds, out Slider controls)
	{
		music = Add<Slider>("musicSlider", canvas);
		music.value = 1;
		sounds = Add<Slider>("soundsSlider", canvas);
		sounds.value = 1;
		controls = Add<Slider>("controlsSlider", canvas);
	}

	/// <summary>
	/// A ring of eight blocks, the children in the order of the positions that SnapRotate counts.
	/// </summary>
	static GameObject Ring(string name, Material plain)
	{
		GameObject ring = new GameObject(name);
		for (int i = 0; i < 8; i++)
		{
			Add<Renderer>("block " + i, ring.transform).material = plain;
		}
		return ring;
	}
}
