using UnityEngine;

public class Rain : MonoBehaviour {
	public float speed = 1.0f;

	// Update is called once per frame
	void Update () {
		// The offset grows on both axes, scrolling the texture diagonally at the given speed.
		renderer.material.mainTextureOffset = new Vector2( speed * Time.time, speed * Time.time);
	}
}
