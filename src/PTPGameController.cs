using UnityEngine;

/// <summary>
/// Puts coloured spheres in the multiplayer sample: green for this player's clicks, red for peers'.
/// </summary>
public class PTPGameController : MonoBehaviour {
  public static PTPGameController instance;
  public GameObject spherePrefab;

  void Awake() {
    instance = this;
  }

  public void createGreenSphere(Vector3 pos) {
    createSphere(pos, Color.green, "GreenSphere");
  }

  public void createRedSphere(Vector3 pos) {
    createSphere(pos, Color.red, "RedSphere");
  }

  void createSphere(Vector3 pos, Color color, string sphereName) {
    GameObject sphere = Instantiate(spherePrefab, pos, Quaternion.Euler(Vector3.zero)) as GameObject;
    sphere.name = sphereName;
    sphere.renderer.material.color = color;
  }
}
