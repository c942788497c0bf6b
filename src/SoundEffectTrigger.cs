/*
 * Plays this object's audio source once, on the first Player contact.
 */
using UnityEngine;

public class SoundEffectTrigger : MonoBehaviour {
	bool triggered = false;

	void OnTriggerEnter2D(Collider2D c) {
		if (this.triggered) {
			return;
		}
		if (c.CompareTag("Player")) {
			Debug.Log (c);
			this.triggered = true;
			audio.Play ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
