/*
 * Holds the object displaced by offset, which is 10 units up by default, then on the first Update
 * waits delay seconds and uses iTween to glide it back to its start over t seconds.
 */
using UnityEngine;
using System.Collections;

public class ApproachPosition : MonoBehaviour {
  Vector2 startPos;
  public Vector2 offset = new Vector2(0, 10.0f);
  public float t = 0.5f;
  public float delay = 0.01f;
  bool didStart = false;
	void Start () {
    startPos = this.transform.position;
    transform.position = this.transform.position + (Vector3)offset;
	}
  void Update() {
    if (!didStart) {
      StartCoroutine(Anim());
      didStart = true;
    }
  }
  /// <summary>
  /// The tween's target keeps the current z, so only x and y return to the stored start.
  /// </summary>
  IEnumerator Anim() {
    yield return new WaitForSeconds(delay);
      iTween.MoveTo(gameObject, new Vector3(startPos.x, startPos.y, this.transform.position.z), t);
    yield return null;
  }
}
