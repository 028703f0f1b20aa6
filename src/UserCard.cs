/*
 * A MonoBehaviour whose only content is one public Transform field, tDeal.
 */
using UnityEngine;

public class UserCard : MonoBehaviour
{
	public Transform tDeal;
}
