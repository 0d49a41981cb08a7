/*
 * Drives a 3-2-1-GO countdown on the StartGUI text from this object's z position, with one clip
 * per stage when sounds are on. The countdown field makes each sound fire only once per stage, in
 * order. From z 1 down, RingManager is told the player is ready. Sound settings are read again
 * when RingManager flags a change.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartSequence : MonoBehaviour {
	
	private int countdown = 3;
	public AudioClip countdownSFX, goSFX;
	public AudioSource sfxPlayer;
	private Text startGUI;
	private bool b_playSounds = true;

	void Start() {
		startGUI = GameObject.Find("StartGUI").GetComponent<Text>();
		SoundCheck();
	}

	void Update () {
		if(GameObject.Find("RingManager").GetComponent<RingManager>().GetSoundsChanged() == true) {
			SoundCheck();

			GameObject.Find("RingManager").GetComponent<RingManager>().SetSoundsChanged();
		}

		if(transform.position.z > 9) {
			startGUI.fontSize = 30;
			startGUI.text = "3";

			if(countdown == 3) {
				// countdown only advances when a clip plays, so a stage reached while muted also
				// leaves every later stage silent.
				if(b_playSounds) {
					sfxPlayer.clip = countdownSFX;
					sfxPlayer.Play();

					countdown = 2;
				}
			}
		}
		else if(transform.position.z <= 9 && transform.position.z > 6) {
			startGUI.color = Color.yellow;
			startGUI.fontSize = 60;
			startGUI.text = "2";

			if(countdown == 2) {
				if(b_playSounds) {
					sfxPlayer.clip = countdownSFX;
					sfxPlayer.Play();

					countdown = 1;
				}
			}
		}
		else if(transform.position.z <= 6 && transform.position.z > 3) {
			startGUI.color = Color.green;
			startGUI.fontSize = 90;
			startGUI.text = "1";

			if(countdown == 1) {
				if(b_playSounds) {
					sfxPlayer.clip = countdownSFX;
					sfxPlayer.Play();

					countdown = 0;
				}
			}
		}
		else if(transform.position.z <= 3 && transform.position.z > 0) {
			startGUI.color = Color.green;
			startGUI.fontSize = 120;
			startGUI.text = "GO!";

			if(countdown == 0) {
				if(b_playSounds) {
					sfxPlayer.clip = goSFX;
					sfxPlayer.Play();

					countdown = -1;
				}
			}
		}
		else if(transform.position.z <= 0) {
			startGUI.text = "";
		}

		// This runs on every frame from z 1 downward, not just once.
		if(transform.position.z <= 1) {
			GameObject.Find("RingManager").GetComponent<RingManager>().SetReady();
		}
	}

	public void SoundCheck() {
		// Only 0 and 1 change the flag; a missing key or any other value keeps the current
		// setting.
		if(PlayerPrefs.HasKey("Sounds")) {
			int sounds = PlayerPrefs.GetInt("Sounds");

			if(sounds == 0) {
				b_playSounds = false;
			}

			if(sounds == 1) {
				b_playSounds = true;
			}
		}
	}
}
