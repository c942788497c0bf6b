/*
 * Keeps the camera on a target with its height held at or above bottom, and shifts the parallax
 * layers by a fraction of how far the camera has moved since Reset. Reset records the starting
 * camera position and the first layer's position. Update then follows the target each frame, adds
 * shake jitter while it is on, and passes the displacement to PositionParallaxWithDelta. Shake
 * turns the jitter on for a set time.
 */
using UnityEngine;
using System.Collections;

public class Camera2D : MonoBehaviour {


	public Transform target;
	public GameObject[] parallaxLayers;
	public Vector2 cameraDistance = new Vector2(0f, 0f);

	Vector3 startParralaxPos;
	Vector3 startPos;
	public float xOffset;
	public float yOffset = 0.63f;

	public float bottom = 1.7f;

	//all for the shake
	private bool shaking = false;
	private float shakeAmt = 1.6f;

	void Start () {
		Reset ();
	}


	// ====================================================================================================
	// RESET
	// ====================================================================================================
	public void Reset()
	{
		// error check: we should have a target to look at
		if( target == null )
		{
			Debug.LogError( "Camera has no target! Make sure to point this at the player." );
		}
		else
		{
			float yPos = target.position.y;
            			
			if(yPos < bottom){
				yPos = bottom;
			}

			transform.position = new Vector3( target.position.x, yPos, transform.position.z );
		}

		
		// Needs at least one layer; this layer's position becomes the shared base for every layer.
		startParralaxPos = parallaxLayers[0].transform.localPosition;
		startPos = transform.position;

	}

	public void PositionParallaxWithDelta(Vector3 delta)
	{				
		float j = 0;
		foreach (GameObject g in parallaxLayers){
			// j is 0 for the first layer, then -0.2 and -0.4, so each later layer moves 20% more
			// with the camera: if the camera moved +10 in x, delta is -10, so the second layer
			// shifts +2 and the third +4.
			Vector3 pos = startParralaxPos + yOffset * Vector3.up + xOffset * Vector3.left + j * delta;
			pos.z = g.transform.position.z;			
			g.transform.position = pos;
			j -= 0.2f;
		}
	}	
	

	public void ReverseParallaxPositions(){
		foreach (GameObject g in parallaxLayers){
			// Puts every layer back on the base, without the offsets or delta.
			Vector3 pos = startParralaxPos;
			pos.z = g.transform.position.z;			
			g.transform.position = pos;
		}
	}
	
	
	void Update()
	{
			float yPos = target.position.y;

			if(yPos < bottom){
				yPos = bottom;
			}
			
		transform.position = new Vector3(target.position.x+cameraDistance.x, yPos+cameraDistance.y, transform.position.z );

		if (shaking) {
			// Each axis gets a positive jitter in [0, shakeAmt) scaled by frame time; the position
			// is rebuilt from the target every frame, so the jitter does not build up.
			transform.position += new Vector3(Time.deltaTime * Random.Range(0, shakeAmt), Time.deltaTime * Random.Range(0, shakeAmt), 0f);
		}
		Vector3 delta = startPos - transform.position;

		PositionParallaxWithDelta(delta);
	}


	//Starts the camera shake coroutine
	public void Shake(float shakeTime) {
		StartCoroutine("ShakeRoutine", shakeTime);
	}

	public IEnumerator ShakeRoutine(float shakeTime) {
		shaking = true;

		yield return new WaitForSeconds(shakeTime);
		shaking = false;

		yield return null;
	}
}
