using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Runs a game round: ring speed, distance, score, safe block chances, pause and game-over screens,
/// sound, and the saved high score.
/// </summary>
public class RingManager : MonoBehaviour
{
	public AudioSource sfxPlayer;										//audio file for sound effects,
	public AudioSource musicPlayer;										//audio file for music;
	public Text scoreGUI;												//gui reference to score text;
	public Text bonusGUI;												//gui reference to score popup text;
	public Text bestGUI;												//gui reference to best text;
	public Canvas pauseCanvas;
	public Canvas gameOverCanvas;										//gui reference to the game over menu;
	public Text gameOverGUI;											//gui reference to the game over text;
	public Text gameOverScoreGUI;										//gui reference to game over score label;
	public Text gameOverScoreTextGUI;									//gui reference to final score text;
	public Text gameOverBestGUI;										//gui reference to best text;
	public Text gameOverBestTextGUI;									//gui reference to best text;
	public Slider musicSlider;
	public Slider soundsSlider;
	public Slider controlsSlider;
	private float f_speed;												//ring speed;
	private float f_pausedSpeed;										//speed before pause was called;
	public float f_minSpeed = 1f;										//minimum ring speed;
	public float f_maxSpeed = 7f;										//maximum ring speed;
	public float f_accel = 0.01f;										//current acceleration value;
	public int i_safeBlocks = 3;										//number of safe blocks on each ring;
	/// <summary>
	/// Used when the roll in GetSafeBlocks fails the three-block chance.
	/// </summary>
	public int i_safeBlocksLow = 2;										//number of safe blocks in the event of an unlikely change;
	public float f_bonusChance = 0.05f;									//chance of a bonus block applied to a gap;
	public float f_bonusValue = 50f;									//score value of a bonus square;
	public float f_hazardChance = 0.05f;								//chance of a hazard block;
	public float f_hazardValue = -50f;									//score value of a hazardl square;
	/// <summary>
	/// Starts at 1, so even a run that ends at once scores 1000 points before bonuses.
	/// </summary>
	private float f_distance = 1f;										//current distance travelled (used for 3 chance change over time);
	public float f_start3chance = 0.9f;									//chance of getting 3 blocks at the start of the game;
	public float f_start3distance = 200f;								//maximum distance for start chance;
	public float f_end3chance = 0.5f;									//chance of getting 3 blocks at the end of the game;
	/// <summary>
	/// Between the two distances the chance moves in a straight line from the start chance to the
	/// end chance.
	/// </summary>
	public float f_end3distance = 800f;									//distance when end chance value is reached;
	private float f_bonusScore = 0;										//bonus points accrued from gaps;
	private float f_totalScore = 0;										//current total score;
	public List<AudioClip> soundFX = new List<AudioClip>();				//array of sound files uploaded in editor;
	private bool b_playSounds = true;									//user preference for playing sounds;
	private int i_ringsPassedTotal = 0;									//total number of rings passed, used for score calcs;
	private float f_gameOverDelay = 0;									//buffer time before allowing changed scenes;
	private bool b_ready = false;										//whether game can begin;
	private bool b_gameOver = false;									//is the game over? true/false;
	private bool b_paused = false;										//is Pause is called? true/false;
	private bool b_soundsChanged = false;								//has the sound preference been changed?;
	private bool b_musicChanged = false;								//has the music preference been changed?;
	private float f_highScore = 0;										//highest score value stored;
	
	private void Start ()
	{
		pauseCanvas.enabled = false;					//initial condition is pause is not called;
		gameOverCanvas.enabled = false;					//initial condition is game is not over;
		
		// Clamped so the run cannot start above the maximum speed.
		if (f_minSpeed > f_maxSpeed)					//if min speed is greater than max speed,
		{
			f_minSpeed = f_maxSpeed;						//set min speed equal to max speed;
		}
		f_speed = f_minSpeed;							//start with minimum ring speed;
		
		if (PlayerPrefs.HasKey("Sounds"))									//if the player has chosen an option for sounds,
		{
			int i_playSounds = PlayerPrefs.GetInt("Sounds");							//retrieve player prefs as int,
			if (i_playSounds == 0)															//if preference is off,
			{
				b_playSounds = false;															//set flag for sounds being playable to off;
			}
			else if (i_playSounds == 1)														//else if the preference is on,
			{
				b_playSounds = true;															//set flag for sounds being playable to on;
			}
		}
		
		HighScoreLoad();										//load high score at the start of the game;
	}
	
	private void Update ()
	{
		// The check before adding keeps speed from overshooting the maximum; at max 7 and 6.999,
		// one step of 0.01 per second lands on exactly 7.
		if (f_speed < f_maxSpeed && b_ready == true && b_gameOver == false && b_paused == false) //if speed is less than max and pause is not called,
		{
			if (f_speed > f_maxSpeed - (f_accel * Time.deltaTime))											// however, if it was about to go over the limit,
			{
				f_speed = f_maxSpeed;																	// just set it to the max speed instead;
			}
			else																							// otherwise accelerate the ring speed;
			{
				f_speed = f_speed + (f_accel * Time.deltaTime);
			}
		}
		
		// Distance only grows while playing; multiplied by 1000 it gives the score, so 2.5 units
		// plus a 50 bonus scores 2550.
		if (b_ready == true && b_gameOver == false && b_paused == false)
		{
			f_distance = f_distance + (f_speed * Time.deltaTime);			// keep track of total distance the ring has gone, for score and 3 chance;
		}
		
		// Updated even after game over, but distance has stopped by then, so the score stays
		// fixed.
		f_totalScore = (f_distance * 1000f) + f_bonusScore;					// keep track of total score so far;
		
		// Escape does nothing while paused after game over, since neither flag case matches.
		if (Input.GetKeyDown(KeyCode.Escape))								// if escape key is pressed;
		{
			if (b_gameOver == false && b_paused == false)						//if the game is not over and is not paused,
			{
				Pause();															//call Pause() method;
			}
			else if (b_paused == false && b_gameOver == true)					//else if the game is not paused and is over,
			{
				Application.LoadLevel("MainMenu");									//load the main menu scene;
			}
			else if (b_paused == true && b_gameOver == false)					//else if the game is paused and is not over,
			{
				PauseResume();														//call the PauseResume() method;
			}
		}

		if (scoreGUI != null)														//if there is a scoreGUI object attached in impector,
		{
			if (b_ready == false || b_gameOver == true || b_paused == true)			//if the game is not ready, is over, or is paused,
			{
				scoreGUI.text = string.Empty;											//set it's text to blank;
			}
			else																	//otherwise;
			{
				scoreGUI.text = "Score: " + f_totalScore.ToString("00000###");			//display the formatted total score in it's text;
			}
		}

		if (bestGUI != null)														//if there is a bestGUI object attached in impector,
		{
			if (b_ready == false || b_gameOver == true || b_paused == true)			//if the game is not ready, is over, or is paused,
			{
				bestGUI.text = string.Empty;								    		//set it's text to blank;
			}
			else if (f_highScore == 0)												//otherwise, if no high score has been achieved,
			{
				bestGUI.text = string.Empty;											//set it's text to blank;
			}
			else if (f_highScore > f_totalScore)									//otherwise, if high score is greater than current score,
			{
				bestGUI.color = Color.white;											//set the text colour to white;
				bestGUI.text = " Best: " + f_highScore.ToString("00000###");			//and display high score;
			}
			else																	//otherwise, if current score is greater than high score,
			{
				bestGUI.color = Color.green;											//set the text colour to green;
				bestGUI.text = "NEW HIGH SCORE!";										//and display a success message;
			}
		}
		
		// The delay starts at game over and caps at 0.25 seconds, which gates the game-over
		// buttons.
		if (b_gameOver == true && f_gameOverDelay < 0.25f)						//if the game is over and the timer has not been reached,
		{
			f_gameOverDelay += Time.deltaTime;											//increase the timer;
		}
	}
	
	/// <summary>
	/// ringType must be -1, 0, 1 or 2; the sound list needs at least four clips because the index
	/// is ringType plus one.
	/// </summary>
	public void RingPassed(int ringType) // called when a ring is passed;
	{
		// Cleared on every pass, so a bonus or hazard popup lasts only until the next ring.
		bonusGUI.text = string.Empty;															//set bonus gui text to be blank;
		
		if (b_playSounds == true)																//if sounds are on,
		{
			sfxPlayer.clip = soundFX[ringType + 1];													//set clip to passed int + 1 in sound array;
			sfxPlayer.Play();																		//play sound;
		}
		
		if (ringType == -1)																	//if death block, end game;
		{
			GameOver();
		}
		
		else
		{		
			// Counted only for rings passed alive.
			i_ringsPassedTotal++;																	//increment number of rings passed;

			if (ringType == 1)																	//if bonus block;
			{
				f_bonusScore = f_bonusScore + f_bonusValue;												//add bonus value to bonusScore;
				bonusGUI.color = Color.green;															//set colour to green;
				bonusGUI.text = f_bonusValue.ToString("00###");											//and set text to bonus value, formatted with leading 0s;
			}

			if (ringType == 2)																	//if hazard block;
			{
				f_bonusScore = f_bonusScore + f_hazardValue;											//add hazard value to bonusScore;
				bonusGUI.color = Color.red;																//set colour to red;
				bonusGUI.text = f_hazardValue.ToString("00###");										//and set text to hazard value, formatted with leading 0s;
			}
		}
	}

	/// <summary>
	/// Speed is saved and set to zero; rings read it every frame and stop, and PauseResume puts it
	/// back.
	/// </summary>
	public void Pause()									//called when pause is activated;
	{
		b_paused = true;								//define that pause has been called;
		bonusGUI.text = string.Empty;					//set bonusGUI text to be blank;		
		f_pausedSpeed = f_speed;						//store current speed to re-apply later;
		f_speed = 0f;									//pause the game;
		pauseCanvas.enabled = true;						//enable the pause menu;

		// Syncs the pause sliders with the stored preferences, filling in defaults if a key is
		// missing.
		if (PlayerPrefs.HasKey("Music"))											//if the player has chosen an option for music,
		{
			int i_playMusic = PlayerPrefs.GetInt("Music");								//retrieve player prefs as int,
			if (i_playMusic == 0)															//if preference is off,
			{
				musicSlider.value = 0;															//set the pause gui slider to off;
			}
			else if (i_playMusic == 1)														//else if the preference is on,
			{
				musicSlider.value = 1;															//set the pause gui slider to on;
			}
		}
		else																		//otherwise,
		{
			PlayerPrefs.SetInt("Music", 1);													//set a music preference flag,
			PlayerPrefs.Save();																//and save it ;
		}
		
		if (PlayerPrefs.HasKey("Sounds"))											//if the player has chosen an option for sound effects,
		{
			int i_playSounds = PlayerPrefs.GetInt("Sounds");							//retrieve player prefs as int,
			if (i_playSounds == 0)															//if preference is off,
			{
				soundsSlider.value = 0;															//set the pause gui slider to off;
			}
			else if (i_playSounds == 1)														//else if the preference is on,
			{
				soundsSlider.value = 1;															//set the pause gui slider to on;
			}
		}
		else																		//otherwise,
		{
			PlayerPrefs.SetInt("Sounds", 1);												//set a sounds preference flag,
			PlayerPrefs.Save();																//and save it ;
		}

		if (PlayerPrefs.HasKey("InvertedControls"))									//if the player has chosen an option for inverted controls,
		{
			int i_invertControls = PlayerPrefs.GetInt("InvertedControls");				//retrieve player prefs as int,
			if (i_invertControls == 0)														//if preference is off,
			{
				controlsSlider.value = 0;														//set the pause gui slider to off;
			}
			else if (i_invertControls == 1)													//else if the preference is on,
			{
				controlsSlider.value = 1;														//set the pause gui slider to on;
			}
		}
		else																		//otherwise,
		{
			PlayerPrefs.SetInt("InvertedControls", 0);										//set a controls preference flag,
			PlayerPrefs.Save();																//and save it ;
		}
	}
		
	public void PauseResume()							//called when "Resume" button is clicked;
	{
		// Sounds are reread here because the pause slider may have changed them; the music flag is
		// picked up by MusicPlay.
		b_paused = false;								//define that pause has not been called;
		f_speed = f_pausedSpeed;						//re-instate the game's original speed before pausing;
		pauseCanvas.enabled = false;					//disable the pause menu;		
		
		if (PlayerPrefs.HasKey("Sounds"))											//if the player has chosen an option for sounds,
		{
			int i_playSounds = PlayerPrefs.GetInt("Sounds");							//retrieve player prefs as int,
			if (i_playSounds == 0)															//if preference is off,
			{
				b_playSounds = false;															//set flag for sounds being playable to off;
			}
			else if (i_playSounds == 1)														//else if the preference is on,
			{
				b_playSounds = true;															//set flag for sounds being playable to on;
			}
		}
	}

	public void PauseRestart()							//called when "Restart" button is clicked;
	{
		Application.LoadLevel(Application.loadedLevelName);						//load the current scene;
	}
	
	public void PauseQuit()								//called when "Menu" button is clicked;
	{
		Application.LoadLevel("MainMenu");										//load the main menu scene;
	}
	
	public void ToggleMusic()					//when music slider is used to toggle music on/off;
	{
		// Set before the change is saved; MusicPlay reads it and clears it.
		b_musicChanged = true;
		
		if (musicSlider.value == 0)					//if music slider is set to off;
		{
			// Only stops music here; MusicPlay restarts it next frame once it has reread the
			// preference.
			musicPlayer.Stop();							//stop music;
			PlayerPrefs.SetInt("Music", 0);				//save music off preference;
			PlayerPrefs.Save();							//and save;
		}
		else if (musicSlider.value == 1)			//if music slider is set to on;
		{
			PlayerPrefs.SetInt("Music", 1);				//save music on preference;
			PlayerPrefs.Save();							//and save;	
		}
	}
	
	public void ToggleSound()					//when sound effects slider is used to toggle sound on/off;
	{
		b_soundsChanged = true;
		
		if (soundsSlider.value == 0)				//if sounds slider is set to off;
		{
			PlayerPrefs.SetInt("Sounds", 0);			//save sounds off preference;
			PlayerPrefs.Save();							//and save;
		}
		else if (soundsSlider.value == 1)			//if sounds slider is set to on;
		{
			// Clip 2 is the bonus pass sound, played as a sample.
			sfxPlayer.clip = soundFX[2];				//set the sound to play in the sound effects player;
			sfxPlayer.Play();							//play sound effect;
			PlayerPrefs.SetInt("Sounds", 1);			//save sounds on preference;
			PlayerPrefs.Save();							//and save;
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
	/// Also called for a -1 ring; stopping speed and acceleration freezes the rings and the score
	/// for the end screen.
	/// </summary>
	public void GameOver()								//called when a player is dead from colliding with 0 block;
	{
		b_gameOver = true;								//define that game is over;
		f_speed = 0f;									//set speed to 0;
		f_accel = 0f;									//cancel speed increases;
		bonusGUI.text = string.Empty;					//set bonus gui text to be blank;
		
		gameOverCanvas.enabled = true;					//enable game over menu;
     
		// A score equal to the best does not count as new, and the saved best is not overwritten.
		if (f_totalScore > f_highScore)					//if current score is greater than high score,
		{
			f_highScore = f_totalScore;						//set high score to equal current score;
			PlayerPrefs.SetFloat("HighScore", f_highScore);	//save new high score;
			PlayerPrefs.Save();								//and save;
			gameOverGUI.text = "GAME OVER";					//set text at the top;
			gameOverScoreTextGUI.text = "Final Score:";		//set text next to score;
			gameOverScoreGUI.text = f_totalScore.ToString("00000###");	//set the score;
			gameOverBestTextGUI.color = Color.green;		//set the text colour;
			gameOverBestTextGUI.text = "You set a new High Score!";	//set text next to high score;
			gameOverBestGUI.text = string.Empty;			//set high score to blank;
		}
		else											//otherwise,
		{
			gameOverGUI.text = "GAME OVER";					//set text at the top;
			gameOverScoreTextGUI.text = "Final Score:";		//set text next to score;
			gameOverScoreGUI.text = f_totalScore.ToString("00000###");	//set the score;
			gameOverBestTextGUI.color = Color.red;			//set the text colour;
			gameOverBestTextGUI.text = "You didn't beat the High Score.";	//set text next to high score;
			gameOverBestGUI.color = Color.red;				//set the text colour;
			gameOverBestGUI.text = f_highScore.ToString("00000###");		//set high score;
		}
	}

	/// <summary>
	/// Clamps the end distance so the divisor below is never negative; when the two are equal that
	/// branch is skipped, so no division by zero happens.
	/// </summary>
	public float Get3Chance() // returns the chance of a safe block 3 (depending on distance from origin);
	{
		if (f_end3distance < f_start3distance)												//if end distance is smaller than start distance,
		{
			f_end3distance = f_start3distance;													//set them both equal, avoid trying to divide by 0;
		}
		
		if (f_distance < f_start3distance)													//if current distance is less than the smallest distance,
		{
			return f_start3chance;																	//return the original chance value;		
		}	
		
		else if (f_distance >= f_start3distance && f_distance < f_end3distance)				//if current distance is greater than smallest distance but smaller than maximum distance;
		{
			// Example: with 200 and 800 at distance 500, the fraction is 0.5, giving 0.9 + 0.5 ×
			// (0.5 − 0.9) = 0.7.
			float f_difference = (f_distance - f_start3distance) / (f_end3distance - f_start3distance);	//otherwise find how distance has been travelled between the smallest and greatest distance;
			return f_start3chance + f_difference * (f_end3chance - f_start3chance);		//apply that difference percentage to the chance value (where start is highest and end is lowest) to get a progressively smaller chance value, and return it;
		}
		
		else																				//otherwise if current distance is greater than the greatest distance,
		{
			return f_end3chance;																					//return the reduced chance value and continue using it;			
		}
	}
	
	public void SetReady()								//when game has started;
	{
		b_ready = true;
	}
	
	public bool GetReady()								//returns whether game has started;
	{
		return b_ready;
	}

	public bool GetGameOver()							//returns whether game is over;
	{
		return b_gameOver;
	}
	
	public bool GetPaused()								//returns if pause has been activated;
	{
		return b_paused;
	}

	public float GetSpeed()								//returns speed of ring;
	{
		return f_speed;
	}
	
	/// <summary>
	/// A new roll on every call, so each ring draws its own count.
	/// </summary>
	public int GetSafeBlocks()							//called by ring script to decide the number of safe blocks required;
	{
		float f_rndSafeBlocks = Random.Range(0f, 1f);									//get random number between 0 and 1;
		if (f_rndSafeBlocks < Get3Chance())								//if that number is less than the current 3 blocks chance;
		{
			return i_safeBlocks;												//return the full number of safe blocks;
		}
		return i_safeBlocksLow;												//otherwise return reduced number of safe blocks;
	}

	public float GetBonusChance()										//called by ring script for bonus block percentage chance;
	{
		return f_bonusChance;
	}

	public float GetHazardChance()										//called by ring script for hazard block percentage chance;
	{
		return f_hazardChance;
	}
	
	public bool GetSoundsChanged()										//returns sounds changed flag;
	{
		return b_soundsChanged;
	}
	
	/// <summary>
	/// Clears the flag despite its name.
	/// </summary>
	public void SetSoundsChanged()										//set sounds changed flag;
	{
		b_soundsChanged = false;
	}
	
	public bool GetMusicChanged()										//returns music changed flag;
	{
		return b_musicChanged;
	}
	
	/// <summary>
	/// Clears the flag despite its name.
	/// </summary>
	public void SetMusicChanged()										//set music changed flag;
	{
		b_musicChanged = false;
	}
	
	/// <summary>
	/// With no saved key a score of 0 is written, which the menu treats as no score.
	/// </summary>
	public void HighScoreLoad()											//gets a previously saved high score and gives it to high score field;
	{
		if (PlayerPrefs.HasKey("HighScore"))							//if there is a score key saved;
		{
			f_highScore = PlayerPrefs.GetFloat("HighScore");				//set high score to it;
		}
		else															//otherwise;
		{
			PlayerPrefs.SetFloat("HighScore", f_highScore);					//set high score to 0;
			PlayerPrefs.Save();												//and save;
		}
	}
	
	public void RestartButtonClicked()	//called if restart button is clicked
	{
		Application.LoadLevel(Application.loadedLevelName);						//load the current scene:
	}
	
	public void GameOverRestartButtonClicked()							//if restart is clicked on game over menu;
	{
		// Ignores clicks in the first quarter second after game over, so a press meant for
		// rotation does not skip the screen.
		if (f_gameOverDelay >= 0.25f)										//and buffer time has passed;
		{
			Application.LoadLevel(Application.loadedLevelName);					//load the current scene:
		}
	}
	
	public void QuitButtonClicked()										//called if back to menu button is clicked;
	{
		Application.LoadLevel("MainMenu");									//go to main menu;
	}
	
	public void GameOverQuitButtonClicked()								//called if back to menu is clicked on game over menu;
	{
		if (f_gameOverDelay >= 0.25f)										//and buffer time has passed;
		{	
			Application.LoadLevel("MainMenu");									//go to main menu;
		}
	}
}
