/*
 * Draws a yellow sphere of radius 1 at the object's position in the editor.
 */
using UnityEngine;

public class GizmoPoint : MonoBehaviour {
void OnDrawGizmos()
    {
        {
            Gizmos.color = Color.yellow;//draw sphere
            Gizmos.DrawSphere(transform.position, 1f);
        }
    }
}
