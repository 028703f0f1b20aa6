using UnityEngine;
using SimpleJSON;

/// <summary>
/// Empty MonoBehaviour with no behaviour of its own.
/// </summary>
public class RefillPage : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
