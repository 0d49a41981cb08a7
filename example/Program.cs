// The game's start: does Unity's part around the scripts and no more. It builds the scenes
// (Scenes.cs), runs the frames at a fixed step, and turns typed commands, one a line, into keys,
// touches, button clicks, slider moves and time passing; after each it prints what a player would
// see and hear. The preferences are kept in prefs.txt in the working directory.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

Play.Start("prefs.txt", "Splash");
Host.Step(Play.FrameStep);
System.Console.Write(Play.Show());
string line;
while (!Host.QuitRequested && (line = System.Console.ReadLine()) != null)
{
	if (line.Trim() != "")
	{
		System.Console.Write("> " + line.Trim() + "\n" + Play.Run(line));
	}
}
// Unity writes the preferences when the game ends.
PlayerPrefs.Save();

public static class Play
{
	public const float FrameStep = 1f / 30;

	static readonly Dictionary<string, string> sliderMethods = new Dictionary<string, string>
	{
		["musicSlider"] = "ToggleMusic", ["soundsSlider"] = "ToggleSound", ["controlsSlider"] = "ToggleControls",
	};

	/// <summary>
	/// Builds the scene, which starts in the next frame; with no file the preferences stay in memory.
	/// </summary>
	public static void Start(string prefsFile, string scene)
	{
		Host.Reset(800, prefsFile);
		Scenes.Register();
		Host.Load(scene);
	}

	/// <summary>
	/// `LeftArrow`, `RightArrow`, `Escape`, `Backspace`: the key down for a frame; `touch X`: a touch
	/// at screen x; `wait S`: S seconds; a slider's name and a value: the slider moved; else the name
	/// of a button shown. A scene that loads also gets its first frame.
	/// </summary>
	public static string Run(string command)
	{
		string[] words = command.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		int loads = Host.Loads;
		if (words.Length == 1 && System.Enum.GetNames<KeyCode>().Contains(words[0]))
		{
			Host.Press(System.Enum.Parse<KeyCode>(words[0]));
		}
		else if (words.Length == 2 && words[0] == "touch" && Number(words[1], out float x))
		{
			Host.Touch(x);
		}
		else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out float seconds))
		{
			for (int frames = (int)System.Math.Round(seconds / FrameStep); frames > 1; frames--)
			{
				Host.Step(FrameStep);
			}
		}
		else if (words.Length == 2 && sliderMethods.ContainsKey(words[0]) && Shown<Slider>(words[0]) is Slider slider && Number(words[1], out float value))
		{
			slider.value = value;
			Click(sliderMethods[words[0]]);
		}
		else if (words.Length == 1 && Shown<Button>(words[0]) is Button button && button.enabled)
		{
			Click(words[0]);
		}
		else
		{
			return "no such command, or its button is not shown\n";
		}
		Host.Step(FrameStep);
		if (Host.Loads != loads)
		{
			Host.Step(FrameStep);
		}
		return Show();
	}

	/// <summary>
	/// The scene, each canvas shown with its texts, buttons and sliders, the rings within reach,
	/// and the clips started since the last call.
	/// </summary>
	public static string Show()
	{
		StringBuilder screen = new StringBuilder("== " + Application.loadedLevelName + " ==\n");
		foreach (GameObject g in Host.Objects.Where(o => o.activeInHierarchy))
		{
			if (g.GetComponent<Image>() is Image image)
			{
				screen.Append("image: " + image.sprite?.name + "\n");
			}
			if (g.GetComponent<Canvas>() is Canvas canvas && canvas.enabled)
			{
				screen.Append(g.name + ":" + string.Concat(Enumerable.Range(0, g.transform.childCount).Select(i => Part(g.transform.GetChild(i).gameObject))) + "\n");
			}
			if (InReach(g))
			{
				screen.Append(Ring(g));
			}
		}
		if (Host.Played.Count > 0)
		{
			screen.Append("sounds: " + string.Join(", ", Host.Played.Select(clip => clip.name)) + "\n");
			Host.Played.Clear();
		}
		if (Host.QuitRequested)
		{
			screen.Append("the game has quit\n");
		}
		return screen.ToString();
	}

	/// <summary>
	/// A game or tutorial ring (they carry a Light) between z 2 and 7, where it takes input.
	/// </summary>
	public static bool InReach(GameObject g) => g.GetComponent<Light>() != null && g.transform.position.z >= 2 && g.transform.position.z < 7;

	/// <summary>
	/// What a block shows: gap, or its material (plain, bonus, hazard).
	/// </summary>
	public static string Kind(GameObject block) => block.activeSelf ? block.GetComponent<Renderer>().material.name : "gap";

	static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

	static T Shown<T>(string name) where T : Component
	{
		GameObject g = GameObject.Find(name);
		return g?.transform.parent?.GetComponent<Canvas>()?.enabled == true ? g.GetComponent<T>() : null;
	}

	static void Click(string method)
	{
		MonoBehaviour manager = (MonoBehaviour)GameObject.Find("MainMenuManager")?.GetComponent<MainMenuManager>() ?? GameObject.Find("RingManager").GetComponent<RingManager>();
		manager.GetType().GetMethod(method).Invoke(manager, null);
	}

	static string Part(GameObject g)
	{
		if (g.GetComponent<Text>() is Text text)
		{
			return string.IsNullOrEmpty(text.text) ? "" : "  \"" + text.text + "\"";
		}
		if (g.GetComponent<Slider>() is Slider slider)
		{
			return "  " + g.name + " " + slider.value;
		}
		return g.GetComponent<Button>().enabled ? "  [" + g.name + "]" : "";
	}

	static string Ring(GameObject ring)
	{
		int facing = ring.GetComponent<SnapRotate>()?.GetPosition() ?? ring.GetComponent<TutorialSnapRotate>().GetPosition();
		IEnumerable<string> blocks = Enumerable.Range(0, ring.transform.childCount).Select(i => ring.transform.GetChild(i).gameObject)
			.Select((b, i) => (i == facing ? ">" : "") + i + " " + Kind(b));
		return "ring at z " + ring.transform.position.z.ToString("0.0", CultureInfo.InvariantCulture) + (ring.GetComponent<Light>().enabled ? ", lit" : "")
			+ ", facing block " + facing + ": " + string.Join(", ", blocks) + "\n";
	}
}
