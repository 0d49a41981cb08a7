/*
 * Plays the music once RingManager reports ready, unless the saved Music preference is 0, and
 * re-reads that preference whenever RingManager flags a change, then clears the flag.
 */
using UnityEngine;

public class MusicPlay : MonoBehaviour
{	
	public AudioSource musicPlayer;
	private bool b_playMusic = true;
	
	private void Start ()
	{
		CheckMusic();
	}

	private void Update ()
	{
		if (GameObject.Find("RingManager").GetComponent<RingManager>().GetMusicChanged())
		{
			CheckMusic();
			GameObject.Find("RingManager").GetComponent<RingManager>().SetMusicChanged();
		}
		
		// if the game is ready, music is not yet playing and music is on, start playing
		if (GameObject.Find("RingManager").GetComponent<RingManager>().GetReady() == true && musicPlayer.isPlaying == false && b_playMusic == true)
		{
			musicPlayer.Play();
		}
	}
	
	private void CheckMusic()
	{
		// A missing key or any value besides 0 and 1 keeps the current flag, which starts as true.
		if (PlayerPrefs.HasKey("Music"))
		{
			int i_playMusic = PlayerPrefs.GetInt("Music");
			if (i_playMusic == 0)
			{
				b_playMusic = false;
			}
			else if (i_playMusic == 1)
			{
				b_playMusic = true;
			}
		}		
	}
}
