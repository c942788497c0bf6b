using UnityEngine;

/// <summary>
/// A level item that moves at a set velocity; Player.ResetLevel puts it back where it started.
/// </summary>
public class MoveStuff : MonoBehaviour {
  public Vector2 velocity;
  Vector3 startPos;

  // Awake, so the start is known before Player.Start resets the level.
  void Awake() {
    startPos = transform.position;
  }

  void Update() {
    transform.position += (Vector3)(velocity * Time.deltaTime);
  }

  public void Reset() {
    transform.position = startPos;
  }
}
