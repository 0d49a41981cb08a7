/*
 * Moves a tutorial ring toward negative z at the manager's current speed, so a paused tutorial
 * stops it.
 */
using UnityEngine;

public class TutorialRing : MonoBehaviour {

	private float f_speed;
	private TutorialManager tutorialMgr;
	private bool b_hasPassed = false;
	
	void Start () {
		tutorialMgr = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
		f_speed = tutorialMgr.GetSpeed();
	}

	// Update is called once per frame
	void Update () {
		f_speed = tutorialMgr.GetSpeed();

		transform.Translate(new Vector3(0, 0, -f_speed) * Time.deltaTime);

		// b_hasPassed makes RingPassed fire once per ring, when z first drops below 2.
		if(transform.position.z < 2 && b_hasPassed == false) {
			b_hasPassed = true;

			tutorialMgr.RingPassed();
		}

		if(transform.position.z < -5.5f) {
			Destroy(gameObject);
		}
	}
}
