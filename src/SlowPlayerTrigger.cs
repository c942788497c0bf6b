/*
 * The first Player contact scales the player's velocity to unit length, keeping its direction.
 */
using UnityEngine;

public class SlowPlayerTrigger : MonoBehaviour {
	bool wasCollected = false;
	void OnTriggerEnter2D(Collider2D c) {
		if (wasCollected) {
			return;
		}
		if (c.gameObject.CompareTag("Player")) {
			wasCollected = true;
			c.rigidbody2D.velocity = c.rigidbody2D.velocity.normalized;
		}
	}
}
