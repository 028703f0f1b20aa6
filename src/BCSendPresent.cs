/*
 * Plays a present animation: a gift sprite flies from the sender's seat position toward the
 * receiver's gift slot, cycles through the present's frames, and is then destroyed.
 */
using Holoville.HOTween;
using System.Collections;
using UnityEngine;

public class BCSendPresent : MonoBehaviour {
    public GameObject goGiftZone;
    public GameObject prefab;

    public IEnumerator SendPresent(int from, int to, int id) {
        // The present's row is found by comparing the id as text against the sprite names, and an
        // id not in the list falls back to row 0.
        int idx = 0;
        for (int i = 0; i < BC5StaticValue.playerGiftListSpriteName.Length; i++) {
            if(BC5StaticValue.playerGiftListSpriteName[i] == id.ToString()) {
                idx = i;
                break;
            }
        }


        GameObject instance =NGUITools.AddChild(goGiftZone, prefab);
        instance.GetComponent<UISprite>().spriteName = "gift";
        instance.transform.localPosition = BC5StaticValue.playerPos[from];
        Vector3 targetPos = BC5StaticValue.playerGiftListPos[to];

        HotweenAnimation.MoveTo(instance.transform, targetPos, 0.2f, 0.5f, EaseType.Linear);

        yield return new WaitForSeconds(0.8f);

        // Frames are named "<sprite>_1" to "<sprite>_N" and each is shown for 0.2 s. For example,
        // 4 frames repeated twice take 1.6 s after the 0.8 s flight wait. The caller must run this
        // method with StartCoroutine.
        for(int j = 0; j < BC5StaticValue.playerGiftRepeatNumber; j++) {
            for(int i = 0; i < BC5StaticValue.playerGiftListFrames[idx]; i++) {
                instance.GetComponent<UISprite>().spriteName = BC5StaticValue.playerGiftListSpriteName[idx] + "_" +(i+1).ToString();
                instance.GetComponent<UISprite>().width = 100;
                instance.GetComponent<UISprite>().height = 100;
                yield return new WaitForSeconds(0.2f);
            }
        }

        DestroyObject(instance.gameObject);
    }
}
