using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the main menu canvases and stores the music, sounds, inverted controls and high score
/// preferences that the game scene reads back.
/// </summary>
public class MainMenuManager : MonoBehaviour
{	
	public Canvas mainMenuCanvas;					//GUI canvas for main menu;
	public Canvas optionsCanvas;					//GUI canvas for options menu;
	public Canvas creditsCanvas;					//GUI canvas for credits menu;
	public Canvas resetScoreCanvas;					//GUI canvas for rst high score menu;
	public AudioClip soundFX;						//sound file uploaded in editor;
	public Slider musicSlider;						//GUI element for controlling music on/off/value;
	public Slider soundsSlider;						//GUI element for controlling sound on/off/value;
	public Slider controlsSlider;					//GUI element for controlling inverted controls on/off/value;
	public Button resetButton;						//GUI element for activating resetting high score;
	public Text resetText;							//GUI text for main menu reset menu;
	public Text highScoreText;						//GUI element for displaying high score;
	/// <summary>
	/// Read every frame by each menu ring, so changing it in the inspector changes the background
	/// speed at once.
	/// </summary>
	public float f_speed = 1f;						//speed of rings in the background of the menu;
	/// <summary>
	/// Must not exceed the number of block positions on a menu ring, or the ring's fill loop never
	/// ends.
	/// </summary>
	public int i_safeBlocks = 3;					//number of safe gaps to be generated;
	private AudioSource mainMenuMusic;				//audio source for menu music;
	
	private void Start ()
	{
		optionsCanvas.enabled = false;			//initial condition is no options menu;
		creditsCanvas.enabled = false;			//initial condition is no credits menu;
		resetScoreCanvas.enabled = false;		//initial condition is no reset high score menu;
		
		// Needs an object named exactly "Main Camera" carrying an AudioSource, or every music call
		// below throws.
		mainMenuMusic = GameObject.Find("Main Camera").GetComponent<AudioSource>();				//audio source reference in script;
		
		// A stored score of 0 counts as no score, which is how a reset score is hidden.
		if (PlayerPrefs.HasKey("HighScore") && PlayerPrefs.GetFloat("HighScore") > 0f)			//if there is a high score saved,
		{
			// The format pads to at least five digits, so 1234.6 shows as "01235"; the # places
			// add digits without padding.
			highScoreText.text = "High Score: " + PlayerPrefs.GetFloat("HighScore").ToString("00000###");	//set high score text on GUI;
		}
		else
		{
			highScoreText.text = string.Empty;																//otherwise set text to blank;
		}
		
		// A first run stores music on but does not start it here, so music first plays on the next
		// visit to this menu.
		if (PlayerPrefs.HasKey("Music"))														//if the player has chosen an option for music,
		{
			int i_playMusic = PlayerPrefs.GetInt("Music");												//retrieve player prefs as int,
			if (i_playMusic == 0)																			//if preference is off,
			{
				musicSlider.value = 0;																			//set the gui slider to off,
			}
			else if (i_playMusic == 1)																		//else if the preference is on,
			{
				musicSlider.value = 1;																			//set the gui slider to on,
				mainMenuMusic.Play();																			//and play the music;
			}
		}
		else
		{
			// The slider is left at its scene default, so that default should match the stored
			// value of 1.
			PlayerPrefs.SetInt("Music", 1);																//otherwise, set a music preference,
			PlayerPrefs.Save();																			//and save it ;
		}
		
		if (PlayerPrefs.HasKey("Sounds"))														//if the player has chosen an option for sound effects,
		{
			int i_playSounds = PlayerPrefs.GetInt("Sounds");											//retrieve player prefs as int,
			if (i_playSounds == 0)																			//if preference is off,
			{
				soundsSlider.value = 0;																			//set the gui slider to off;
			}
			else if (i_playSounds == 1)																		//else if the preference is on,
			{
				soundsSlider.value = 1;																			//set the gui slider to on;
			}
		}
		else
		{
			PlayerPrefs.SetInt("Sounds", 1);															//otherwise, set a sounds preference,
			PlayerPrefs.Save();																			//and save it ;
		}

		if (PlayerPrefs.HasKey("InvertedControls"))												//if the player has chosen an option for inverted controls,
		{
			int i_invertControls = PlayerPrefs.GetInt("InvertedControls");								//retrieve player prefs as int,
			if (i_invertControls == 0)																		//if preference is off,
			{
				controlsSlider.value = 0;																		//set the gui slider to off;
			}
			else if (i_invertControls == 1)																	//else if the preference is on,
			{
				controlsSlider.value = 1;																		//set the gui slider to on;
			}
		}
		else
		{
			// Inverted controls default to off, unlike music and sounds which default to on.
			PlayerPrefs.SetInt("InvertedControls", 0);													//otherwise, set a controls preference,
			PlayerPrefs.Save();																			//and save it ;
		}
	}
	
	private void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))													//if esc is pressed,
		{
			Application.Quit();																			//quit the game;
		}
		
		if (Input.GetKeyDown(KeyCode.Backspace))													//if backspace is pressed,
		{
			// Deletes every key, including the high score and the "Tutorial" key, so the tutorial
			// runs again on the next Play.
			PlayerPrefs.DeleteAll();																	//reset all preferences;
		}

		// Refreshed every frame so a reset or a cleared score shows without reloading the scene.
		if (PlayerPrefs.HasKey("HighScore") && PlayerPrefs.GetFloat("HighScore") > 0f)			//if there is a high score saved,
		{
			highScoreText.text = "High Score: " + PlayerPrefs.GetFloat("HighScore").ToString("00000###");	//display high score on GUI;
		}
		else
		{
			highScoreText.text = string.Empty;																//otherwise display nothing;
		}
	}

	public void ClickedPlay ()						//if "play" button is clicked (in main menu canvas);
	{
		// Any value other than 1, or no key at all, sends the player through the tutorial first.
		if (PlayerPrefs.HasKey("Tutorial") && PlayerPrefs.GetInt("Tutorial") == 1)						//check if the tutorial preference is off and load game, otherwise;
		{
			Application.LoadLevel("Scene1");															//proceed to the game;
		}
		else																							//if tutorial preference is on;
		{
			// The tutorial scene reads this key to know where to go when it ends; it must be saved
			// before the scene loads.
			PlayerPrefs.SetString("TutorialNextLevel", "Scene1");										//pass forwards which scene you'll be going to next;
			PlayerPrefs.Save();																			//save tutorial next level pref;
			Application.LoadLevel("Tutorial");															//and go to the tutorial;
		}
	}

	public void ClickedOptions ()					//if "options" button is clicked (in main menu canvas);
	{
		mainMenuCanvas.enabled = false;					//disable main menu canvas;
		optionsCanvas.enabled = true;					//and enable options menu canvas;
	}

	public void ClickedCredits ()					//if "credits" button is clicked (in main menu canvas);
	{
		mainMenuCanvas.enabled = false;					//disable main menu canvas;
		creditsCanvas.enabled = true;					//and enable credits menu canvas;
	}

	public void ClickedBackCredits ()				//if "back" button from credits is clicked (in credits menu canvas);
	{
		creditsCanvas.enabled = false;					//disable credits menu canvas;
		mainMenuCanvas.enabled = true;					//and enable main menu canvas;
	}

	public void ClickedBackOptions ()				//if "back" button from options is clicked (in options menu canvas);
	{
		optionsCanvas.enabled = false;					//disable options menu canvas;
		mainMenuCanvas.enabled = true;					//and enable main menu canvas;
	}

	public void ClickedQuit ()						//if "quit" button is clicked (in main menu canvas);
	{
		Application.Quit();								//quit the game;
	}

	public void ClickedOptionsResetScore()			//if "reset high score" button is clicked (in options menu canvas);
	{
		optionsCanvas.enabled = false;					//disable options menu canvas;	
		resetScoreCanvas.enabled = true;				//and enable reset high score menu canvas;
		// Re-enabled because a previous confirm disables it, and the canvas can be reopened
		// without reloading the scene.
		resetButton.enabled = true;						//enable the reset button in the reset high score menu canvas;
		resetText.text = "Are you sure? This will permanently reset your High Score!";	//and set reset text on reset high score menu canvas;
	}
	
	public void ClickedResetScore()					//if confirm to reset high score is selected (in reset high score menu canvas);
	{
		// Disabled so the confirm cannot be pressed again while the reset message is showing.
		resetButton.enabled = false;
		resetText.text = "High Score has been reset.";	//set text on reset high score menu canvas;
		// With no saved key there is nothing to clear, so no key is created.
		if (PlayerPrefs.HasKey("HighScore"))													//if there is a score key saved;
		{
			PlayerPrefs.SetFloat("HighScore", 0f);													//set high score to 0;
			PlayerPrefs.Save();																		//and save;
		}
	}
	
	public void ClickedCancelResetScore()			//if cancel resetting high score is selected (in reset high score menu canvas);
	{
		resetScoreCanvas.enabled = false;				//disable reset high score menu canvas;		
		optionsCanvas.enabled = true;					//and enable options menu canvas;
	}
	
	public void ClickedOptionsTutorial()			//if "tutorial" button is clicked (in options menu canvas);
	{
		PlayerPrefs.SetString("TutorialNextLevel", "MainMenu");									//pass forwards this is a manual tutorial run;
		PlayerPrefs.Save();																		//save tutorial next level pref;
		Application.LoadLevel("Tutorial");														//and go to the tutorial;
	}

	/// <summary>
	/// Only the exact slider values 0 and 1 act; the slider needs whole-number steps, or values in
	/// between are ignored.
	/// </summary>
	public void ToggleMusic()					//when music slider is used to toggle music on/off;
	{
		if (musicSlider.value == 0)					//if music slider is set to off;
		{
			mainMenuMusic.Stop();						//stop music;
			PlayerPrefs.SetInt("Music", 0);				//save music off preference;
			PlayerPrefs.Save();							//and save;
		}
		else if (musicSlider.value == 1)			//if music slider is set to on;
		{
			mainMenuMusic.Play();						//play music;
			PlayerPrefs.SetInt("Music", 1);				//save music on preference;
			PlayerPrefs.Save();							//and save;	
		}
	}
	
	public void ToggleSound()					//when sound effects slider is used to toggle sound on/off;
	{
		if (soundsSlider.value == 0)				//if sounds slider is set to off;
		{
			PlayerPrefs.SetInt("Sounds", 0);			//save sounds off preference;
			PlayerPrefs.Save();							//and save;
		}
		else if (soundsSlider.value == 1)			//if sounds slider is set to on;
		{
			// Plays the sound as a sample only when sounds are switched on; needs an AudioSource
			// on this object.
			AudioSource sfxPlayer = GetComponent<AudioSource>();	//get the audio source on this object;
			sfxPlayer.clip = soundFX;								//assign the sound effect;
			sfxPlayer.Play();										//play sound effect;
			PlayerPrefs.SetInt("Sounds", 1);				//save sounds on preference;
			PlayerPrefs.Save();								//and save;
		}
	}
	
	public void ToggleControls()				//when controls slider is used to toggle inverted controls on/off;
	{
		if (controlsSlider.value == 0)				//if inverted controls slider is set to off;
		{
			PlayerPrefs.SetInt("InvertedControls", 0);	//save inverted controls off preference;
			PlayerPrefs.Save();							//and save;
		}
		else if (controlsSlider.value == 1)			//if inverted controls slider is set to on;
		{
			PlayerPrefs.SetInt("InvertedControls", 1);	//save inverted controls on preference;
			PlayerPrefs.Save();							//and save;
		}
	}
	
	/// <summary>
	/// Read by each menu ring once at spawn.
	/// </summary>
	public int GetSafeBlocks()					//returns number of safe blocks;
	{
		return i_safeBlocks;
	}
	
	public float GetSpeed()						//returns speed of rings;
	{
		return f_speed;
	}
}
