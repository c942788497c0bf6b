using UnityEngine;

public class CameraTrigger : MonoBehaviour {
  public Vector2 cameraDistance;

  /// <summary>
  /// Gives the main camera this offset from its target; Player calls it on entering.
  /// </summary>
  public void Fire() {
    Camera2D cam = Camera.main.GetComponent<Camera2D>();
    if (cam != null) {
      cam.cameraDistance = cameraDistance;
    }
  }
}
