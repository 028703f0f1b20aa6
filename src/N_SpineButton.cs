/*
 * Shows the Spine button animation picked by btIndex and, on click, sends the method name at the
 * same index in sendMsgs to targetObj; btIndex must be valid for both arrays.
 */
using UnityEngine;

public class N_SpineButton : MonoBehaviour {

    public string[] sendMsgs;

    //인덱스에 따른 버튼 애니메이션
    public string[] btAniNames;

    public int btIndex;

    public Spine.Unity.SkeletonAnimation btAni;

    public GameObject targetObj;

    // Use this for initialization
    void Start()
    {
        setBtIndex(btIndex);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setBtIndex(int p_index)
    {
        btIndex = p_index;
        if (string.IsNullOrEmpty(btAniNames[p_index]))
            return;
        // Reuses the skeleton's own loop setting.
        btAni.state.SetAnimation(0, btAniNames[p_index], btAni.loop);
    }

    public void onBtClick()
    {
        Debug.Log("onBtClick " + btIndex);

        if (targetObj != null && !string.IsNullOrEmpty(sendMsgs[btIndex]))
            targetObj.SendMessage(sendMsgs[btIndex]);
    }

    public void onBtRelease()
    {

    }
}
