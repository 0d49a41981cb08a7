/*
 * Rotates this block ring in fixed steps while it sits between z 2 and 7, taking arrow keys or
 * touches split at mid-screen. A turn applies only if TutorialManager has that side unlocked, and
 * i_position tracks the step index for GetPosition. The light is on only while the ring is active.
 */
using UnityEngine;

public class TutorialSnapRotate : MonoBehaviour {
	
	private int i_rotateNumber = 8;
	private int i_position = 2;
	private float f_rotateDegree = 45.0f;
	private bool b_invertControl, b_active;

	private TutorialManager tutorialMgr;
	private int screenMid;

	void Start() {
		tutorialMgr = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();

		// With 8 steps this gives 45 degrees; changing i_rotateNumber changes both the angle and
		// the wrap range of i_position.
		f_rotateDegree = 360f/i_rotateNumber;
	}

	void Update() {
		Rotation();

		Lights();
	}

	void Rotation() {
		if(transform.position.z >= 2 && transform.position.z < 7) {
			b_active = true;
		}
		
		else {
			b_active = false;
		}
		
		if(b_active) {
			if(Input.GetKeyDown(KeyCode.LeftArrow)) {
				LeftTurn();
			}
			
			else if(Input.GetKeyDown(KeyCode.RightArrow)) {
				RightTurn();
			}
			
			screenMid = Screen.width/2;

			for(int touch = 0; touch < Input.touchCount; touch ++) {
				Touch thisTouch = Input.GetTouch(touch);
				
				if(thisTouch.phase == TouchPhase.Began) {
					if(thisTouch.position.x < screenMid) {
						LeftTurn();
					}
					
					if(thisTouch.position.x >= screenMid) {
						RightTurn();
					}
				}
			}
		}
	}

	void LeftTurn() {
		if(tutorialMgr.GetCanTapLeft()) {
			transform.Rotate(new Vector3(0, 0, 1), f_rotateDegree);
			
			// Left turns raise the index and wrap from 7 to 0; for example, two left turns from 2
			// give 4, while right turns lower it and wrap from 0 to 7.
			i_position++;
			
			if(i_position > i_rotateNumber - 1) {
				i_position = 0;
			}
		}
	}
	
	void RightTurn() {
		if(tutorialMgr.GetCanTapRight()) {
			transform.Rotate(new Vector3(0, 0, 1), -f_rotateDegree);
			
			i_position--;
			
			if(i_position < 0) {
				i_position = i_rotateNumber - 1;
			}
		}
	}

	
	void Lights() {
		if(b_active == true) {
			light.enabled = true;
		}

		else {
			light.enabled = false;
		}
	}

	public int GetPosition() {
		return i_position;
	}

}
