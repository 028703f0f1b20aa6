/*
 * Draws a small yellow wire sphere at this object's position in the editor.
 */
using UnityEngine;

public class DealPoint : MonoBehaviour {

    
    public DealPoint()
    {

	}

   

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, 0.05f);
    }
}
