/*
 * Plays two tracks in lockstep from the same start, 0 or 74.5 seconds chosen at random, with only
 * one of them at maxVol. switchTrack swaps which one is audible.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour {
	public AudioSource track1;
	public AudioSource track2;

	private int currentTrack;
	public float maxVol;

	// Use this for initialization
	void Start () {
		track1.volume = 0;
		track2.volume = 0;
		float initTime = 0;
		if(Random.Range(0f,1f) > 0.5f)
				initTime = 74.5f;

		track1.time = initTime;
		track2.time = initTime;
		
		track1.volume = maxVol;
		track2.volume = 0;
		track1.Play ();
		track2.Play ();
		currentTrack = 1;


	}
	
	public void switchTrack ()
	{
				if (currentTrack == 1) {
						
		
						StartCoroutine (FadeMusic (1));
						currentTrack = 2;
		
				} else {
						
						
						StartCoroutine (FadeMusic (2));
						currentTrack = 1;
		
				}
	}

	/// <summary>
	/// The swap is immediate, because both volumes are set before the single yield. FadeMusic(1)
	/// silences track1 and raises track2, and FadeMusic(2) does the reverse.
	/// </summary>
	IEnumerator FadeMusic(int track){
		if(track == 1){
			track1.volume = 0;
			track2.volume = maxVol;
		}
		if(track == 2){
			track2.volume = 0;
			track1.volume = maxVol;
		}
				

		yield return(0);
		
	}

	public void muteAllTracks ()
	{
			track1.volume = 0;
			track2.volume = 0;
	}
}
