/*
 * Draws a small white wire sphere at this object's position in the editor.
 */
using UnityEngine;

public class DrawPosition : MonoBehaviour {

    public DrawPosition()
    {

	}
   
    void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(transform.position, 0.05f);
    }
}
