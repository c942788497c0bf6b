/*
 * Lets the parallax layers be previewed in the editor. Activate moves this object to the player
 * and makes it the camera target. While active outside play mode, Update shifts the layers by the
 * player's offset from this object. Deactivate restores the layers and points the camera back at
 * the player.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParallaxHelper : MonoBehaviour {

	public Camera2D camera;
	public Transform player;
	[HideInInspector] public bool active;

	// Use this for initialization
	void Start () {
		Camera2D camera = (Camera2D)FindObjectOfType(typeof(Camera2D));
		ParallaxPlayer player = (ParallaxPlayer)FindObjectOfType(typeof (ParallaxPlayer));
		this.player = player.transform;
		camera.target = this.player;
		camera.Reset();
	}

	public void Activate(){
		Camera2D camera = (Camera2D)FindObjectOfType(typeof(Camera2D));
		ParallaxPlayer player = (ParallaxPlayer)FindObjectOfType(typeof (ParallaxPlayer));
		this.player = player.transform;
		camera.target = this.player;
		transform.position = this.player.transform.position;
		// Reset runs while the camera still targets the player, so the start positions are
		// recorded there before the camera is retargeted to this object.
		camera.Reset();
		camera.target = transform;
		active = true;
	}

	public void Deactivate(){
		Camera2D camera = (Camera2D)FindObjectOfType(typeof(Camera2D));
		// Runs before Reset so the first layer is back on its base when Reset records it again.
		camera.ReverseParallaxPositions();

		ParallaxPlayer player = (ParallaxPlayer)FindObjectOfType(typeof (ParallaxPlayer));
		this.player = player.transform;
		camera.target = this.player;
		camera.Reset();
		active = false;
	}

	// Update is called once per frame
	void Update () {
		if (Application.isEditor && !Application.isPlaying && active){
			Camera2D camera = (Camera2D)FindObjectOfType(typeof(Camera2D));
			ParallaxPlayer player = (ParallaxPlayer)FindObjectOfType(typeof (ParallaxPlayer));
			this.player = player.transform;

			// Camera2D's own Update does not run in edit mode, so this call drives the layers
			// there.
			camera.PositionParallaxWithDelta(-transform.position + this.player.position);
		} 
		
		
	}
}
