/*
 * Once the Player first enters the trigger, this rotates target about z at rotateSpeed degrees per
 * second. It can also make target's x follow trackTarget's horizontal movement since that moment.
 * Reset puts target back in its original pose and re-arms the trigger.
 */
using UnityEngine;

public class RotateTrigger : MonoBehaviour {
	public GameObject target;
	bool active = false;
	public bool trackX = false;
	public GameObject trackTarget = null;

	public float trackXOffset = 0.0f;
	private Vector3 trackTargetStartPos;
	private Vector3 targetStartPos;
	private Vector3 originalTargetPos;
	private Quaternion originalTargetRot;

	public bool shouldRotate = true;
	public float rotateSpeed = 4.0f;

	// Use this for initialization
	void Start () {
		targetStartPos = target.transform.position;
		originalTargetPos = target.transform.position;
		originalTargetRot = target.transform.rotation;
		Debug.Log ("xpos: " + originalTargetPos.x + "zrot: " + originalTargetRot.eulerAngles.z);
	}

	/// <summary>
	/// Positions are restored from Start's snapshot, not from the activation snapshot.
	/// </summary>
	public void Reset () {
		this.active = false;
		target.transform.position = originalTargetPos;
		target.transform.rotation = originalTargetRot;
		Debug.Log ("reset to - xpos: " + originalTargetPos.x + "zrot: " + originalTargetRot.eulerAngles.z);
	}

	void OnTriggerEnter2D(Collider2D c) {
		if (this.active) {
			return;
		}
		if (c.CompareTag("Player")) {
			if(this.trackX) {
				this.trackTargetStartPos = trackTarget.transform.position;
				this.targetStartPos= target.transform.position;
				// Snapshots both positions at activation, so tracking measures movement from this
				// moment.
				this.trackXOffset = this.trackTargetStartPos.x - target.transform.position.x;
			}
			this.active = true;
			Debug.Log ("Start rotating");
		}
	}

	void Update () {
		if (!active) {
			return;
		}
		if(this.shouldRotate) {
			Vector3 rot = target.transform.eulerAngles;
			rot.z += rotateSpeed * Time.deltaTime;
			target.transform.eulerAngles = rot;
		}

		if(this.trackX && this.trackTarget != null) {
			Vector3 targetPos = target.transform.position;

			float trackTargetDeltaX = trackTarget.transform.position.x - trackTargetStartPos.x;
			
			// If trackTarget has moved 3 units right since activation, target sits 3 units right
			// of where it was then.
			targetPos.x = targetStartPos.x + trackTargetDeltaX;

			target.transform.position = targetPos;
		}
	}
}
