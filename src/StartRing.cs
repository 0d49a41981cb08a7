/*
 * Moves this ring toward negative z each frame at the speed RingManager reports now, and destroys
 * it once z drops below -10.
 */
using UnityEngine;

public class StartRing : MonoBehaviour {

	private float f_speed;

	void Start() {
		f_speed = GameObject.Find("RingManager").GetComponent<RingManager>().GetSpeed();
	}
	
	// Update is called once per frame
	void Update() {
		f_speed = GameObject.Find("RingManager").GetComponent<RingManager>().GetSpeed();

		transform.Translate(new Vector3(0, 0, -f_speed) * Time.deltaTime);

		if(transform.position.z < -10) {
			Destroy(gameObject);
		}
	}
}
