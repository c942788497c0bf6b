/*
 * Once per instance, fades the camera in over one second and makes the player invincible, then
 * loads nextLevel five seconds later. When the DFApp reports isDemo, a Level2 target becomes
 * DemoEnd.
 */
using UnityEngine;
using System.Collections;

public class LevelEndTrigger : MonoBehaviour {

  public string nextLevel = "Level2";
  bool fired = false;

  public void FireWithPlayer(Player p) {
    if (fired) return;
    fired = true;
    iTween.CameraFadeAdd();
    iTween.CameraFadeTo(1.0f, 1.0f);
    if (nextLevel == "Level2") {
      DFApp d = FindObjectOfType(typeof(DFApp)) as DFApp;
      if (d != null && d.isDemo) {
        nextLevel = "DemoEnd";
      }
    }
    p.invincible = true;
    StartCoroutine("GoToNextLevel");
  }

  IEnumerator GoToNextLevel() {
    yield return new WaitForSeconds(5.0f);
    // Stops running tweens before the scene load.
    iTween.Stop();
    Application.LoadLevel(nextLevel);
    yield return null;
  }
} 
