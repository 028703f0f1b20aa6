/*
 * Component whose Start and Update hooks are both empty, adding no behaviour.
 */
using UnityEngine;

public class N_ChanneBonus : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
