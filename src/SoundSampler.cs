/*
 * Plays the clip over and over with a wait between plays. Every fourth note picks a new delay of
 * 0.1–0.59 s and a new pitch of 1.05946^semitones, an equal-tempered semitone step.
 */
using UnityEngine;
using System.Collections;

public class SoundSampler : MonoBehaviour {
	public MusicHandler mh;
	public AudioClip clip;
	private int step = 0;
	int semitones = -5;
	float delay = 0.25f;
	float pitch = 1.0f;
	// Use this for initialization
	void Start () {
		StartCoroutine (PlayNotes ());
	}
	
	// Update is called once per frame
	void Update () {
		if(mh != null && mh.audio != null && mh.audio.clip != null && mh.audio.isPlaying) {			
		}
	}

	IEnumerator PlayNotes () {
		semitones = Random.Range(-5, 5);
		if(step >= 4) {
			step = 0;
			delay = 0.01f * UnityEngine.Random.Range(0, 50) + 0.1f;
			pitch = Mathf.Pow (1.05946f, semitones);
		}
		audio.pitch = pitch;
		audio.loop = false;
		audio.clip = this.clip;
		audio.Play ();
		semitones++;
		if(semitones > 5) {
			semitones = -5;
		}
		step++;
		yield return new WaitForSeconds(delay);
		// Each pass starts a new coroutine after its wait, which keeps the loop going.
		StartCoroutine (PlayNotes ());
		yield return null;
	}
}
