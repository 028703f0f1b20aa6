using UnityEngine;

/// <summary>
/// No behaviour of its own.
/// </summary>
public class GOFBonusChoice : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
