/*
 * Animates this object's UI Image through the sprite list after a start delay, then holds the last
 * sprite for the end delay before loading MainMenu.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplashScreen : MonoBehaviour {

	public List<Sprite> images;
	public int speed = 2;
	public float f_startDelay = 1.0f, f_endDelay = 2.0f;
	private int i_frameCount, i_imageCount;

	void Start() {

	}

	void Update() {
		this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = images[i_imageCount];

		if(f_startDelay > 0) {
			f_startDelay -= Time.deltaTime;
		}
		else {
			if(i_imageCount < images.Count - 1) {
				i_frameCount++;

				// A speed of 2 advances one image every second frame.
				if(i_frameCount % speed == 0) {
					i_imageCount++;
				}
			}

			else {
				f_endDelay -= Time.deltaTime;

				if(f_endDelay < 0) {
					Application.LoadLevel("MainMenu");
				}
			}
		}
	}
}
