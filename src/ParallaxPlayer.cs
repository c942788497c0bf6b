using UnityEngine;

/// <summary>
/// Marker: ParallaxHelper finds the player by looking up this component.
/// </summary>
public class ParallaxPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
