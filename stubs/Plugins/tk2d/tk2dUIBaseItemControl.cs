// Stand-in for 2D Toolkit's tk2dUIBaseItemControl: the base of controls driven by a UI item, with helpers that switch state objects on and off.
using UnityEngine;

public class tk2dUIBaseItemControl : MonoBehaviour
{
	public tk2dUIItem uiItem;

	public static void ChangeGameObjectActiveState(GameObject go, bool isActive)
	{
		if (go.activeSelf != isActive)
		{
			go.SetActive(isActive);
		}
	}

	public static void ChangeGameObjectActiveStateWithNullCheck(GameObject go, bool isActive)
	{
		if (go != null)
		{
			ChangeGameObjectActiveState(go, isActive);
		}
	}
}
