/*
 * Spawns ten shards one unit above the player, each with a small random spin and a push to the
 * left or right.
 */
using UnityEngine;

public class IceShardTosser : MonoBehaviour {

  public GameObject iceShardPrefab;

  public void FireFromPlayer(Player p) {
    Debug.Log("FireFromPlayer");
    for (int i=0; i<10; i++) {
      var shard = Instantiate(iceShardPrefab, p.transform.position + Vector3.up, Quaternion.Euler(Vector3.zero)) as GameObject;
      float scale = 0.1f;
      // The integer Range gives -4 to 3, so the torque falls between -0.4 and 0.3.
      shard.rigidbody2D.AddTorque(scale * Random.Range(-4, 4));
      var dir = 1;
      // Values 51 to 99 flip the push left, which is 49 of 100 outcomes.
      if (Random.Range(0, 100) > 50) dir = -1;
      shard.rigidbody2D.AddForce(scale * new Vector2(dir*Random.Range(1, 3), scale * Random.Range(1, 3)));
    }
  }
}
