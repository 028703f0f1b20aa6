/*
 * Draws a small red wire sphere at this object's position in the editor.
 */
using UnityEngine;

public class UserPoint : MonoBehaviour {

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		
		Gizmos.DrawWireSphere(transform.position, 0.1f);
	}
}
