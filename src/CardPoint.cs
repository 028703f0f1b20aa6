/*
 * Draws a small grey wire sphere gizmo at this object's position.
 */
using UnityEngine;

public class CardPoint : MonoBehaviour {
	void OnDrawGizmos(){
		Gizmos.color = Color.grey;
		Gizmos.DrawWireSphere(transform.position, 0.03f);
	}
}
