/*
 * On the first Player-tagged entry, asks the MusicHandler found at start to fade out over seven
 * seconds.
 */
using UnityEngine;

public class FadeOutMusicTrigger : MonoBehaviour {
  MusicHandler m;
  bool triggered = false;
	void Start () {
    m = FindObjectOfType(typeof(MusicHandler)) as MusicHandler;
	}
  void OnTriggerEnter2D(Collider2D c) {
    if (triggered) {
      return;
    }
    if (!c.CompareTag("Player")) {
      return;
    }
    if (m != null) m.FadeOutOverSecs(7.0f);
    triggered = true;
  }
}
