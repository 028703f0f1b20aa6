using UnityEngine;

/// <summary>
/// Has no behaviour of its own; it serves only as a component type.
/// </summary>
public class Emoticon : MonoBehaviour {

    public Emoticon()
    {
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    

}
