/*
 * Shows one message row; when clicked, it records the sender in LobbyManager and passes the whole
 * row array up to an ancestor's SetMessage method.
 */
using UnityEngine;

public class SetMessage : MonoBehaviour {

    public UILabel labelNick;
    public UILabel labelDate;
    public UISprite spriteNew;

    protected string sText;
    public Transform myTrans;

    string[] sData = new string[7];

    void Awake()
    {
        myTrans = transform;
    }

    /// <summary>
    /// Reads indices 2, 7 and 9, so the array needs at least ten entries; a value of N at index 9
    /// shows the new marker.
    /// </summary>
    public void MessageSetting(string[] sData)
    {
        this.sData = sData;
        labelDate.text = sData[7];
        labelNick.text = sData[2];
        string test = "N";

        if (sData[9].Equals(test))
        {
            spriteNew.enabled = true;
        }
        else
        {
            spriteNew.enabled = false;
        }
    }

    public void UpdateSetting(string[] sData)
    {
            
    }

    void OnClick()
    {
        spriteNew.enabled = false;
        LobbyManager.Instance.sendTarget = sData[2];
        LobbyManager.Instance.sendUser = int.Parse(sData[3]);
        // The receiver is three transform levels above this row.
        myTrans.parent.parent.parent.SendMessage("SetMessage", sData);
    }
}
