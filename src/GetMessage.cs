/*
 * Loads the signed-in user's memo list from the web API and lays each memo out in a grid by
 * reusing pooled row objects, each row getting its fields through a "MessageSetting" message.
 * SetMessage shows one selected memo, loads the sender's avatar, and requests that memo's content.
 * ButtonEvent reloads the list or deletes the memo last shown. The user id and the token, cut to
 * 32 characters, are set by MessageSet and read by every later request. The memo sequence saved by
 * SetMessage is what the delete button sends.
 */
using UnityEngine;
using System.Collections;
using System;

public class GetMessage : MonoBehaviour {

    /// <summary>
    /// Filled by MessageSet; every request in this class reads these two, so MessageSet must run
    /// before SetMessage or the delete button builds its query.
    /// </summary>
    private string sLoginUserId;
    private string sLoginToken;

    public UIGrid gridMessage;
    public UILabel labelFrom;
    public UILabel labelDate;
    public UILabel labelText;
    public string sText;
    public UITexture uiUserProfile;
    /// <summary>
    /// Sequence of the memo last opened by SetMessage; the delete button sends it as memoSeq.
    /// </summary>
    private string sSeq;
    protected string _strTargetNickName;
    protected int _iTargetUserNo;

    protected string[] sWepApi = new string[9];

    public void ResetMessage()
    {
        // Returns each pooled row to the object pool at normal scale and hides it, so rows from
        // the previous list don't stay in the grid before MessageSet fills it again.
        for (int i = 0; i < LobbyManager.Instance._listMessagePool.Count; i++)
        {
            LobbyManager.Instance._listMessagePool[i].transform.parent = LobbyManager.Instance.goObjectPool.transform;
            LobbyManager.Instance._listMessagePool[i].transform.localScale = AssignManager.Instance.vcNormal;
            LobbyManager.Instance._listMessagePool[i].SetActive(false);
        }

        MessageSet();
    }

    public void MessageSet()
    {
        sLoginUserId = GlobalData.g_iUSN.ToString();
        sLoginToken = GlobalData.g_strLoginToken;

        // Only the first 32 characters are sent; the stored token must be at least that long or
        // Substring throws.
        sLoginToken = sLoginToken.Substring(0, 32);
        StartCoroutine("GetMessageList");
    }

    private IEnumerator GetMessageList()
    {
        string strArg = string.Format("usn={0}&loginToken={1}", sLoginUserId, sLoginToken);

        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_GetMemoListCall, strArg);

        using (WWW www = new WWW(url))
        {
            yield return www;

            Debug.Log("Dev Get Message List Test : " + www.text);

            try
            {
                SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(www.text);

                if (node == null)
                {
                    yield break;
                }

                int nTotalMemoList = 0;

                SimpleJSON.JSONNode node_memo_list = node["MEMO_LIST"];

                if (node_memo_list != null)
                {
                    nTotalMemoList = node_memo_list.Count;
                }

                for (int i = 0; i < nTotalMemoList; ++i)
                {
                    // Each memo is read by position as ten fields; SetMessage uses 1 as the
                    // sequence, 2 as the sender nickname, 3 as the sender number, 6 as the text
                    // and 7 as the date.
                    string[] sData = new string[10];

                    for (int j = 0; j < sData.Length; j++)
                    {
                        sData[j] = node["MEMO_LIST"][i][j].Value;

                        //Date
                        if (j == 7)
                        {
                            // Keeps only the first ten characters of the date field; a shorter
                            // value throws, and the catch below ends the fill.
                            sData[j] = sData[j].Substring(0, 10);
                        }
                    }

                    if (gridMessage)
                    {
                        // Pool entry i is used for memo i, so the pool needs at least as many
                        // objects as the list has memos.
                        LobbyManager.Instance._listMessagePool[i].transform.parent = gridMessage.transform;
                        LobbyManager.Instance._listMessagePool[i].gameObject.SetActive(true);
                        LobbyManager.Instance._listMessagePool[i].transform.localScale = AssignManager.Instance.vcNormal;

                        LobbyManager.Instance._listMessagePool[i].name = i.ToString();

                        LobbyManager.Instance._listMessagePool[i].SendMessage("MessageSetting", sData);

                        // The grid and scroll view are laid out again after each row, so rows
                        // placed before a failing memo are still arranged correctly.
                        gridMessage.Reposition();
                        gridMessage.transform.parent.GetComponent<UIScrollView>().ResetPosition();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public void SetMessage(string[] sData)
    {
        try
        {
            // Requests this memo's content, but WWWSet discards the reply, so the labels below
            // come only from the list row data.
            string strArg = "usn=" + sLoginUserId + "&loginToken=" + sLoginToken + "&memoSeq=" + sData[1];

            string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_GetMemoContentCall, strArg);

            StartCoroutine("WWWSet", url);

            labelFrom.text = sData[2]; ;
            labelDate.text = sData[7];
            labelText.text = sData[6];

            sText = sData[6];
            sSeq = sData[1];

            // int.Parse throws on a non-numeric sender number; the labels above are already set by
            // then, and the catch only logs.
            StartCoroutine("LoadProfile", int.Parse(sData[3]));

            _strTargetNickName = sData[2];
            _iTargetUserNo = int.Parse(sData[3]);

            Debug.Log("Dev Label Setting 0 : " + sData[0] + ", 1:" + sData[1] + ", 2:" + sData[2] + ", 3:" + sData[3] + ", 4:" + sData[4] + ", 5:" + sData[5] + ", 6:" + sData[6] + ", 7:" + sData[7] + ", 9:" + sData[9]);
        }
        catch (Exception e)
        {
            Debug.Log("Set Message Exception Error : " + e.Message);
        }
    }


    private IEnumerator LoadProfile(int userNo)
    {
        // Only a SUCCESS result replaces the profile texture, so a failed load leaves the previous
        // avatar in place.
        AndroidManager.Instance.mgasclient.CasinoLoadAvatar(WWW.EscapeURL(userNo.ToString()), delegate (MGASClient.RESULT result, string aText, Texture2D aTexture)
        {
            if (result == MGASClient.RESULT.SUCCESS)
            {
                uiUserProfile.mainTexture = aTexture;
            }
            return;
        });
        yield return 0;
    }

    public void ButtonEvent()
    {
        // Chooses the action from the name of the button that raised the event; Btn_Add reloads
        // the list.
        switch (UIButton.current.name)
        {
            case "Btn_Add":
                ResetMessage();
                break;

            case "Btn_Reply":
                break;

            case "Btn_Block":
                break;

            case "Btn_Delete":
                {
                    string strArg = string.Format("usn={0}&loginToken={1}&memoSeq={2}", sLoginUserId, sLoginToken, sSeq);

                    string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_SetMemoRemoveCall, strArg);

                    // Sends the removal for the memo last opened by SetMessage, then reloads the
                    // list.
                    StartCoroutine("WWWSet", url);

                    ResetMessage();
                }
                break;
        }
    }


    private IEnumerator WWWSet(string url)
    {
        // Sends the request, waits for it to finish and ignores the response; the using block
        // disposes the WWW afterwards.
        using (WWW www = new WWW(url))
        {
            yield return www;

        }
    }
}
