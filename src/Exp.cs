/*
 * A component whose only member is an empty public constructor.
 */
using UnityEngine;

public class Exp : MonoBehaviour {


    public Exp()
    {
        
    }

}
