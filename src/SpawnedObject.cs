using UnityEngine;

/// <summary>
/// Added by EndlessGenerator to what it spawns. Goes once left far behind the generator, and on
/// every respawn.
/// </summary>
public class SpawnedObject : MonoBehaviour {
  public Transform endlessTransform;
  // The generator spawns up to 24 units ahead; this far behind, an object is never seen again.
  float maxDistanceBehind = 24.0f;

  void Update() {
    if (endlessTransform != null && transform.position.x < endlessTransform.position.x - maxDistanceBehind) {
      Destroy(gameObject);
    }
  }

  public void Reset() {
    Destroy(gameObject);
  }
}
