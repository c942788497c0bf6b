using UnityEngine;

/// <summary>
/// Update also runs in the editor and logs every PolygonCollider2D owner each time it runs.
/// </summary>
[ExecuteInEditMode]
public class FindPolyColliders : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		GameObject[] allObj = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		Debug.Log ("found " + allObj.Length + " objects");
		foreach(GameObject obj in allObj) {
			PolygonCollider2D polyCol = obj.GetComponent<PolygonCollider2D> ();
			if(polyCol != null) {
				Debug.Log (polyCol.name);
			}
		}
	}
}
