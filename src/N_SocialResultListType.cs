/*
 * Fills a scrollable result list from a list of user entries. initList rebuilds one row per entry
 * from the userPre prefab, highlights the local user and scrolls so that user's row sits near the
 * top. Enabling the object starts a ten-second timer that hides it and notifies, by message, the
 * object given to setCallBackObj.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class N_SocialResultListType : MonoBehaviour
{
    public float oneItemDis;
    public tk2dUIScrollableArea scrollArea;
    public Transform contentTran;
    public Transform userPre;
    N_SocialResultUser[] userObjs;
    N_TkScrollAdd scrollAdd;
    long myReward;

    Material defalutPic;
    GameObject callbackObj;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The scroll helper is reused if scrollArea already has one. Spacing, speed, the OK button
    /// position and the layer are set only when the helper has to be added, so this setup happens
    /// once per scroll area.
    /// </summary>
    public void initList(List<N_SocialResultUserData> p_data)
    {
        if (scrollAdd == null)
        {
            scrollAdd = scrollArea.GetComponent<N_TkScrollAdd>();
        }
        
        if (scrollAdd == null)
        {
            scrollArea.gameObject.AddComponent<N_TkScrollAdd>();
            scrollAdd = scrollArea.GetComponent<N_TkScrollAdd>();
            scrollAdd.oneItemDis = 60.5f;
            scrollAdd.moveSpd = 100;
            scrollAdd.scrollArea = scrollArea;

            transform.Find("okBt").localPosition = new Vector3(0, -260, -6.5f);
            NGUITools.SetLayer(scrollArea.gameObject, 17);
        }

        // Old rows are removed and the content length is reset before rebuilding, so the length
        // ends as count times oneItemDis: 5 rows at 60 give 300.
        N_Utils.removeAllChild(contentTran);
        scrollArea.ContentLength = 0;

        contentTran.localPosition = Vector3.back * 0.1f;

        userObjs = new N_SocialResultUser[p_data.Count];
        for (int i = 0; i < userObjs.Length; i++)
        {
            Transform t1 = Instantiate(userPre);
            t1.parent = contentTran;
            t1.localPosition = Vector3.down * oneItemDis * i;
            scrollArea.ContentLength += oneItemDis;

            userObjs[i] = new N_SocialResultUser();
            userObjs[i].userObj = t1;
            userObjs[i].userName = userObjs[i].userObj.Find("name").GetComponent<SysFontText>();
            userObjs[i].rank = userObjs[i].userObj.Find("rank").GetComponent<tk2dTextMesh>();
            userObjs[i].point = userObjs[i].userObj.Find("point").GetComponent<tk2dTextMesh>();
            userObjs[i].prize = userObjs[i].userObj.Find("prize").GetComponent<tk2dTextMesh>();
            userObjs[i].userPic = userObjs[i].userObj.Find("pic").GetComponent<Renderer>();
            userObjs[i].selectBar = userObjs[i].userObj.Find("SelectBar").gameObject;
        }

        // The fallback material for users without a picture is taken from the first row's prefab
        // material, before any row's material is replaced.
        defalutPic = userObjs[0].userPic.material;

        int pos = 0;
        for (int i = 0; i < p_data.Count; i++)
        {
            // If several entries match the local user number, the last one sets pos and myReward.
            if (p_data[i].userNo == GlobalData.g_iMyUserNo)
            {
                pos = i;
                userObjs[i].selectBar.SetActive(true);

                if (p_data[i].prize > 0)
                {
                    CPopupManager.Instance.makeMoneyAni();
                }

                myReward = p_data[i].prize;
            }
            else
            {
                userObjs[i].selectBar.SetActive(false);
            }

            userObjs[i].userName.Text = p_data[i].userName;
            // The rank text comes from the list position, not from the data, so entry 0 shows 1.
            userObjs[i].rank.text = (i + 1).ToString();
            userObjs[i].point.text = p_data[i].point.ToString();
            userObjs[i].prize.text = GameManager.Instance.ToStringMoney(p_data[i].prize, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

            if (p_data[i].userPic != null)
            {
                userObjs[i].userPic.material = p_data[i].userPic;
            }
            else
            {
                userObjs[i].userPic.material = defalutPic;
            }
        }

        // Scrolls to two rows above the user's row, clamped at the top. A user at index 6 scrolls
        // to 4 times oneItemDis, and a user at index 1 scrolls to 0. With no match, pos stays 0.
        pos -= 2;

        if (pos < 0)
        {
            pos = 0;
        }

        scrollAdd.slotListMoveTo(pos * oneItemDis);
    }

    /// <summary>
    /// A new ten-second hide timer starts on every enable.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(hideInterval());
    }

    IEnumerator hideInterval()
    {
        yield return new WaitForSeconds(10);
        hideUI();
    }

    public void setCallBackObj(GameObject p_gameObj)
    {
        callbackObj = p_gameObj;
    }

    /// <summary>
    /// Hides the list, then sends socialResultPopClose to the callback object if one was set.
    /// </summary>
    public void hideUI()
    {
        gameObject.SetActive(false);

        if (callbackObj != null)
        {
            callbackObj.SendMessage("socialResultPopClose");
        }
    }
}
