using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the music object and fades its AudioSource out when asked.
/// </summary>
public class MusicHandler : MonoBehaviour {

  /// <summary>
  /// Takes the volume down to 0 over secs, then stops the music.
  /// </summary>
  public void FadeOutOverSecs(float secs) {
    StartCoroutine(FadeOut(secs));
  }

  IEnumerator FadeOut(float secs) {
    float startVolume = audio.volume;
    float elapsed = 0f;
    while (elapsed < secs) {
      elapsed += Time.deltaTime;
      audio.volume = startVolume * (1f - Mathf.Min(1f, elapsed / secs));
      yield return null;
    }
    audio.Stop();
  }
}
