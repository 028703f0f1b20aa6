/*
 * Draws a small cyan wire sphere at this point in the editor.
 */
using UnityEngine;

public class BetPoint : MonoBehaviour {

	void OnDrawGizmos() 
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere(transform.position , 0.03f);
		
		
	}
	
}
