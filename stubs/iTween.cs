// Stand-in for the iTween animation plug-in (not the plug-in itself): each tween is a component that
// the frame loop updates; MoveTo moves an object there over the time, CameraFadeAdd adds a
// full-screen fade and CameraFadeTo takes its alpha there over the time.
using UnityEngine;

public class iTween : MonoBehaviour {
  static iTween cameraFade;
  Vector3 from, to;
  float alpha, alphaFrom, alphaTo;
  float duration, elapsed;
  bool isFade;

  public static void MoveTo(GameObject target, Vector3 position, float time) {
    iTween tween = target.AddComponent<iTween>();
    tween.from = target.transform.position;
    tween.to = position;
    tween.duration = time;
  }

  /// <summary>Stops every tween.</summary>
  public static void Stop() {
    foreach (iTween tween in FindObjectsOfType(typeof(iTween))) tween.enabled = false;
  }

  public static void CameraFadeAdd() {
    cameraFade = new GameObject("iTween Camera Fade").AddComponent<iTween>();
    cameraFade.isFade = true;
  }

  public static void CameraFadeTo(float amount, float time) {
    cameraFade.alphaFrom = cameraFade.alpha;
    cameraFade.alphaTo = amount;
    cameraFade.duration = time;
    cameraFade.elapsed = 0f;
  }

  void Update() {
    elapsed += Time.deltaTime;
    float done = duration > 0f ? Mathf.Min(1f, elapsed / duration) : 1f;
    if (isFade) {
      alpha = alphaFrom + (alphaTo - alphaFrom) * done;
    } else {
      transform.position = from + (to - from) * done;
      if (done >= 1f) enabled = false;
    }
  }

  void OnGUI() {
    if (isFade) {
      GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), new Texture2D { name = "camera fade, alpha " + alpha.ToString("0.00") });
    }
  }
}
