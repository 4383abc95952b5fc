using UnityEngine;

/// <summary>
/// Draws a small red marker in the editor view, often used for waypoints.
/// </summary>
public class Drawgismoz : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
void OnDrawGizmos()
 {
 Gizmos.color=Color.red;
 Gizmos.DrawSphere(transform.position,.25f);
 }
}//class
