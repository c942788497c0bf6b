using UnityEngine;

/// <summary>
/// Becomes the respawn point of the player that enters it.
/// </summary>
public class CheckpointTrigger : MonoBehaviour {
  void OnTriggerEnter2D(Collider2D c) {
    Player p = c.GetComponent<Player>();
    if (p != null) {
      p.SetCheckpoint(this);
    }
  }
}
