/*
 * Shows its text full-screen in its skin when a Player-tagged collider enters, and hides it after
 * time seconds. While the text shows, further entries are ignored, and afterwards it can trigger
 * again.
 */
using UnityEngine;
using System.Collections;

public class HelpTextTrigger : MonoBehaviour {
  public string text;
  public float time;
  bool triggered;

  public GUISkin skin;

  void Start() {
  }

  void OnTriggerEnter2D(Collider2D c) {
    if (triggered) {
      return;
    }
    if (c.CompareTag("Player")) {
      triggered = true;
      StartCoroutine(HideAfterSecs(time));
    }
  }

  IEnumerator HideAfterSecs(float s) {
    yield return new WaitForSeconds(s);
    triggered = false;
    yield return null;
  }
  void Update() {
  }

  void OnGUI() {
    if (triggered) {
      GUI.skin = skin;
      GUI.Label(new Rect(0, 0, Screen.width, Screen.height), text);
    }
  }
}
