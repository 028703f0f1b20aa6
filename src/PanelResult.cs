/*
 * Spawns a copy of the light prefab as a child at the given transform's local position and removes
 * it after one second.
 */
using UnityEngine;

public class PanelResult : MonoBehaviour {
    public GameObject preLight;

	// Use this for initialization
	void Start () {
	
	}

    public void EventLight(Transform transform)
    {
        GameObject effect = NGUITools.AddChild(gameObject, preLight);
        effect.transform.localPosition = transform.localPosition;
        Destroy(effect, 1f);
    }
}
