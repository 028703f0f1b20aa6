using UnityEngine;

/// <summary>
/// Puts a tk2d sprite on the Pang machine's skin: PangSlotObjManager broadcasts setTk2dSpriteIndex
/// (0 normal, 1 free spin) and keeps the skin in force in nowGIndex, so a sprite that starts later
/// takes the same one. spriteNames holds this sprite's name for each skin.
/// </summary>
public class N_Tk2dSpiteChanger : MonoBehaviour {
	public static int nowGIndex = 0;

	public string[] spriteNames;

	void Start () {
		setTk2dSpriteIndex(nowGIndex);
	}

	public void setTk2dSpriteIndex(int p_index) {
		if (spriteNames == null || p_index < 0 || p_index >= spriteNames.Length)
			return;
		GetComponent<tk2dSprite>().SetSprite(spriteNames[p_index]);
	}
}
