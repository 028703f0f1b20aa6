/*
 * Draws a green wire sphere of radius 0.1 at this object's position in the Scene view.
 */
using UnityEngine;

public class SetPos : MonoBehaviour 
{
	private void OnDrawGizmos() 
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, 0.1f);
	}
}
