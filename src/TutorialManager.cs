/*
 * Scripts the tutorial as steps keyed to the number of rings passed, which TutorialRing reports
 * through RingPassed. Each frame, Update counts permitted taps from arrow keys or touches and
 * shows the text for the current ring count. At gap steps it sets speed to zero and unlocks one
 * tap side until enough taps are counted. Rings read GetSpeed and TutorialSnapRotate reads the tap
 * flags, so pausing and unlocking happen here. From ring 15 it records completion and leaves the
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour {

	public Canvas tutorialCanvas, tapLeftCanvas, tapRightCanvas;

	public List<UnityEngine.UI.Text> textList;

	public AudioSource tutorialMusic, tutorialSFX;

	public AudioClip safeSFX, bonusSFX;

	public float f_speed = 1.0f;
	/// <summary>
	/// Keeps the inspector speed so it can be restored after each pause.
	/// </summary>
	private float f_topSpeed;
	private int i_ringCount;
	private bool b_canTapLeft, b_canTapRight, b_playSounds = true;

	/// <summary>
	/// Read from the screen width each frame before the touches, so a resize or rotation moves it.
	/// </summary>
	private int screenMid;
	/// <summary>
	/// Tap totals only grow and are never reset, so later steps test running totals such as 2 to 4
	/// right taps.
	/// </summary>
	private int i_testRight, i_testLeft;

	void Start () {
		f_topSpeed = f_speed;

		// Only 0 and 1 change playback; without the key, the music source keeps its scene setup.
		if(PlayerPrefs.HasKey("Music")) {
			int music = PlayerPrefs.GetInt("Music");
			
			if(music == 0) {
				tutorialMusic.Stop();
			}

			if(music == 1) {
				tutorialMusic.Play();
			}
		}

		if(PlayerPrefs.HasKey("Sounds")) {
			int sounds = PlayerPrefs.GetInt("Sounds");
			
			if(sounds == 0) {
				b_playSounds = false;
			}
			
			if(sounds == 1) {
				b_playSounds = true;
			}
		}

		// Every text starts empty; textList needs at least 23 entries, since the steps index up to
		// 22.
		for(int i = 0; i < textList.Count; i++) {
			textList[i].text = "";
		}
	}
	
	void Update () {
		// Taps count only while that side is unlocked, so input outside the gap steps is ignored.
		if(Input.GetKeyDown(KeyCode.LeftArrow) && b_canTapLeft) {
			i_testLeft++;
		}
				
		if(Input.GetKeyDown(KeyCode.RightArrow) && b_canTapRight) {
			i_testRight++;
		}

		screenMid = Screen.width/2;

		for(int touch = 0; touch < Input.touchCount; touch ++) {
			Touch thisTouch = Input.GetTouch(touch);
			
			if(thisTouch.phase == TouchPhase.Began) {
				if(thisTouch.position.x < screenMid && b_canTapLeft) {
					i_testLeft ++;
				}
				
				if(thisTouch.position.x >= screenMid && b_canTapRight) {
					i_testRight ++;
				}
			}
		}

		// Escape goes to MainMenu without marking the tutorial as done.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("MainMenu");
		}

		if(b_canTapLeft) {
			tapLeftCanvas.enabled = true;
		}

		else {
			tapLeftCanvas.enabled = false;
		}

		if(b_canTapRight) {
			tapRightCanvas.enabled = true;
		}
		
		else {
			tapRightCanvas.enabled = false;
		}

		// Each step clears the previous step's text and fills its own, rewriting it every frame
		// while the count stays in range.
		if(i_ringCount < 2) {
			textList[0].text = "Welcome to REVOLVE.";
		}

		if(i_ringCount >= 2 && i_ringCount < 3) {
			textList[0].text = "";

			textList[1].text = "Your goal is to score POINTS by surviving as long as possible.";
		}

		if(i_ringCount >= 3 && i_ringCount < 4) {
			textList[1].text = "";

			textList[2].text = "To survive you must build a SAFE PATH to move forward.";
		}

		if(i_ringCount >= 4 && i_ringCount < 5) {
			textList[2].text = "";

			textList[3].text = "The ACTIVE BLOCKS are lit up and appear brighter.";
		}

		if(i_ringCount >= 5 && i_ringCount < 6) {
			textList[3].text = "";

			textList[4].text = "ROTATE the active blocks to move them into place beneath your feet.";
		}

		if(i_ringCount >= 6 && i_ringCount < 7) {
			textList[4].text = "";

			textList[5].text = "Here comes a gap in the path...";
		}

		// For rings 7 and 8, speed stays zero until there are two right taps: after one tap text 8
		// shows, and after the second the speed returns and right taps lock again.
		if(i_ringCount >= 7 && i_ringCount < 9) {
			if(i_testRight == 0) {	
				f_speed = 0;

				b_canTapRight = true;

				textList[5].text = "";
				textList[6].text = "Let's pause the game for you.";
				textList[7].text = "TAP on the RIGHT to turn the active blocks CLOCKWISE.";
			}

			if(i_testRight == 1) {
				f_speed = 0;

				b_canTapRight = true;

				textList[6].text = "";
				textList[7].text = "";
				textList[8].text = "Good. Tap again to move the blocks into the safe position.";
			}

			if(i_testRight >= 2) {
				f_speed = f_topSpeed;

				textList[8].text = "";
				textList[9].text = "Well done.";
				b_canTapRight = false;
			}
		}

		if(i_ringCount >= 9 && i_ringCount < 10) {
			if(i_testLeft == 0) {
				f_speed = 0;

				b_canTapLeft = true;

				textList[9].text = "";
				textList[10].text = "Another gap in the path.";
				textList[11].text = "TAP on the LEFT to turn the active blocks ANTI-CLOCKWISE.";
			}

			if(i_testLeft == 1) {
				f_speed = 0;

				b_canTapLeft = true;

				textList[10].text = "";
				textList[11].text = "";
				textList[12].text = "Good. Tap again to move the blocks into the safe position.";
			}

			if(i_testLeft >= 2) {
				f_speed = f_topSpeed;

				textList[12].text = "";
				textList[13].text = "Excellent.";
				b_canTapLeft = false;
			}
		}

		if(i_ringCount >= 10 && i_ringCount < 11) {
			textList[13].text = "";
			textList[14].text = "There's a GREEN BLOCK ahead...";
		}

		if(i_ringCount >= 11 && i_ringCount < 12) {
			// Right taps continue from 2 here, so this step needs two more taps, reaching 4.
			if(i_testRight == 2) {
				f_speed = 0;

				b_canTapRight = true;

				textList[14].text = "";

				textList[15].text = "Green blocks award BONUS POINTS.";
			}

			if(i_testRight == 3) {
				f_speed = 0;

				b_canTapRight = true;

				textList[15].text = "";

				textList[16].text = "Try to collect GREEN BLOCKS when possible.";
			}

			if(i_testRight >= 4) {
				f_speed = f_topSpeed;

				textList[16].text = "";

				textList[17].text = "Nice! Bonus Points!";
				b_canTapRight = false;
			}
		}

		if(i_ringCount >= 12 && i_ringCount < 13) {
			textList[17].text = "";

			textList[18].text = "That block is RED...";
		}

		if(i_ringCount >= 13 && i_ringCount < 14) {
			if(i_testLeft == 2) {
				f_speed = 0;

				b_canTapLeft = true;

				textList[18].text = "";
				
				textList[19].text = "You can stand on red blocks, but they give NEGATIVE POINTS.";
			}
			
			if(i_testLeft == 3) {
				f_speed = 0;

				b_canTapLeft = true;

				textList[19].text = "";
				
				textList[20].text = "Try to avoid RED BLOCKS unless you have no choice!";
			}
			
			if(i_testLeft >= 4) {
				f_speed = f_topSpeed;

				textList[20].text = "";

				textList[21].text = "Good job!";
				b_canTapLeft = false;
			}
		}

		if(i_ringCount >= 14 && i_ringCount < 15) {
			textList[21].text = "";
			textList[22].text = "That's everything you need to get a HIGH SCORE. Good luck!";
		}

		if(i_ringCount >= 15) {
			textList[22].text = "";

			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.Save();

			EndTutorial();
		}
	}

	public void RingPassed() {
		i_ringCount++;

		// When the count reaches 12 the bonus clip plays; every other ring plays the safe clip.
		if(b_playSounds) {
			if(i_ringCount == 12) {
				tutorialSFX.clip = bonusSFX;
				tutorialSFX.Play();
			}
			
			else {
				tutorialSFX.clip = safeSFX;
				tutorialSFX.Play();
			}
		}
	}

	/// <summary>
	/// Each TutorialRing reads this every frame, so setting f_speed to zero halts all rings
	/// together.
	/// </summary>
	public float GetSpeed() {
		return f_speed;
	}

	public int GetRingCount() {
		return i_ringCount;
	}

	public bool GetCanTapLeft() {
		return b_canTapLeft;
	}

	public bool GetCanTapRight() {
		return b_canTapRight;
	}

	public void EndTutorial() {
		// Loads the level named in TutorialNextLevel, or MainMenu if none is stored; Tutorial is
		// also set to 1 when that level is Scene1.
		if(PlayerPrefs.HasKey("TutorialNextLevel")) {
			if(PlayerPrefs.GetString("TutorialNextLevel") == "Scene1") {
				PlayerPrefs.SetInt("Tutorial", 1);
				PlayerPrefs.Save();
			}

			Application.LoadLevel(PlayerPrefs.GetString("TutorialNextLevel"));
		}

		else {
			Application.LoadLevel("MainMenu");
		}
	}
}
