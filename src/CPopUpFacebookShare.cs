/*
 * Offers a Facebook share for a chip reward. Reset picks a share image by language from
 * GameManager's share info and loads it, and the share button stays disabled until the texture
 * arrives. Sharing needs the publish_actions permission, which is requested if missing. It then
 * needs a share key from the server, which GameManager.FacebookPublishShare uses together with the
 * image URL and reward values. Guests are offered a Facebook login instead, and both button
 * colliders serve as one-shot guards against repeated taps.
 */
using UnityEngine;
using System;
using Facebook.Unity;
using SimpleJSON;

public class CPopUpFacebookShare : CPopupBase
{
    private int rewardShareCount;
    private long rewardMoney;
    private string randomImageURL;
    public tk2dSpriteFromTexture texShareImage;
    public tk2dTextMesh txtLabel;
    private string shareKey;
    LoadingIndicator loadingIndicator;
    public GameObject casinoLobbyObj;
    public BoxCollider colliderShareBtn;
    public BoxCollider colliderHideBtn;
    public event Action<CPopUpFacebookShare> onClickShare;

    public void Reset(int rewardShareCount, long rewardMoney)
    {
        // The spinner sits on the share image until LoadTextureCallback destroys it.
        loadingIndicator = LoadingIndicator.Create(texShareImage.transform, true, Vector3.zero);
        colliderShareBtn.enabled = false;
        Debug.LogWarning("PanelFacebookShare:Reset - " + rewardShareCount + " " + rewardMoney);
        this.shareKey = string.Empty;
        this.rewardShareCount = rewardShareCount;
        this.rewardMoney = rewardMoney;
        this.texShareImage.texture = null;
        // This is the default image folder; both Chinese variants share the chn folder.
        string langType = "eng";

        switch (ClientInfo.Instance._nLangType)
        {
            case (int)eLangType.CHINESE:
            case (int)eLangType.CHINESE_TW:
                langType = "chn";
                break;
            case (int)eLangType.THAI:
                langType = "tha";
                break;
            case (int)eLangType.JPN:
                langType = "jpn";
                break;
        }

        // With no share info the method returns early, leaving the share button disabled and the
        // spinner showing.
        if (GameManager.Instance.shareinfoarray == null)
        {
            Debug.Log("PanelFacebookShare::Reset(int, long) - GameManager.Instance.shareinfoarray is null");
            return;
        }
        foreach (JSONNode node in GameManager.Instance.shareinfoarray)
        {
            // Only the first entry whose type is share is used.
            if (node["type"].Value.CompareTo("share") == 0)
            {
                this.randomImageURL = string.Format("{0}/images/event/OpenEvent/{1}/{2}.jpg", GlobalDefine._szCDNUrl, langType, node["img"].Value);
                Debug.Log("randomImageURL : " + randomImageURL);
                this.txtLabel.maxChars = 10;
                // The label shows three times the reward, so a reward of 1000 reads as 3000 in the
                // STRING_GET_CHIPS format.
                this.txtLabel.text = string.Format(StringPack.STRING_GET_CHIPS, rewardMoney * 3);
                StartCoroutine(AndroidManager.Instance.mgasclient.LoadTexture(randomImageURL, string.Empty,
                new MGASClient.CasinoLoadAvatarCallback(this.LoadTextureCallback)));
                break;
            }
        }

    }

    private void LoadTextureCallback(MGASClient.RESULT result, string aText, Texture2D aTexture)
    {
        // Runs without checking result: the texture is assigned as given and the share button is
        // enabled.
        Destroy(loadingIndicator.gameObject);
        this.texShareImage.texture = aTexture;
        colliderShareBtn.enabled = true;
    }

    public override void onClickBtnClose()
    {
        // The hide collider is the guard: it is disabled on the first tap, so later taps do
        // nothing. StopAllCoroutines also stops a pending image load, and isCloseState keeps Close
        // from running twice.
        if (colliderHideBtn.enabled)
        {
            colliderHideBtn.enabled = false;
            colliderShareBtn.enabled = false;
            StopAllCoroutines();
            FindObjectOfType<N_LobbyManager>().baseUIChanged();
            FindObjectOfType<CasinoLobby>().SendMessage("checkEventGame");

            if (isCloseState)
            {
                return;
            }

            isCloseState = true;
            Close();
        }
    }

    public void OnClickShare()
    {
        // Disabled on the first tap so the share flow starts only once.
        if (colliderShareBtn.enabled)
        {
            colliderShareBtn.enabled = false;

            if (!LobbyManager.Instance.bGuest)
            {
                // Set true when the current token already holds publish_actions, in which case the
                // key is fetched at once.
                bool bNotPermission = false;

                foreach (string permission in AccessToken.CurrentAccessToken.Permissions)
                {
                    if(permission.Equals("publish_actions"))
                    {
                        bNotPermission = true;
                        break;
                    }
                }

                if (bNotPermission)
                {
                    GetShareKey();
                }
                else
                {
                    // Otherwise publish permission is requested, and the key is fetched only if
                    // the returned token includes it. A refusal leaves the popup as it is.
                    FB.LogInWithPublishPermissions(new string[] { "publish_actions" }, result =>
                    {
                        foreach(string permission in result.AccessToken.Permissions)
                        {
                            if (permission.Equals("publish_actions"))
                            {
                                GetShareKey();
                                break;
                            }
                        }
                    });
                }
            }
            else
            {
                // Guests get an OK/Cancel prompt: OK goes to Facebook login and Cancel closes this
                // popup.
                PopupManager.Instance.CreatePopup_OkCancel(StringPack.STRING_GUEST_TO_FACEBOOK_ACCOUNT, OnClickFacebookLogin, this.onClickBtnClose, false);
            }
        }
    }

    void GetShareKey()
    {
        // Sets AdmobPopupCheck before the share request starts.
        N_GData.instance.AdmobPopupCheck = true;
        AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/FacebookShareKey").SetParam(mgasel =>
        {
            if (GlobalData.g_iUSN == 0 || String.IsNullOrEmpty(GlobalData.g_strLoginToken))
            {
                return false;
            }
            mgasel.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken);
            return true;
        }).SetCallback(ApiFacebookShareKey));
    }

    private void OnClickFacebookLogin()
    {
        StopAllCoroutines();
        FindObjectOfType<N_LobbyManager>().baseUIChanged();
        this.gameObject.SetActive(false);

        ButtonManager.Instance.FacebookPeristalsis();
    }

    /// <summary>
    /// On "00" the SHARE_SEQ becomes the share key and the popup hides itself. A failed call or any
    /// other code falls through to the network toast.
    /// </summary>
    private void ApiFacebookShareKey(MGASClient.RESULT result, string text)
    {
        switch (result)
        {
            case MGASClient.RESULT.SUCCESS:
                JSONNode obj = JSON.Parse(text);
                Debug.Log("ApiFacebookShareKey result is " + text);
                if (obj["Result"]["PROC_STAT"].Value == "00")
                {
                    this.shareKey = obj["List"]["SHARE_SEQ"].Value;
                    GameManager.Instance.FacebookPublishShare(shareKey, randomImageURL, rewardMoney, rewardShareCount);
                    StopAllCoroutines();
                    FindObjectOfType<N_LobbyManager>().baseUIChanged();
                    this.gameObject.SetActive(false);
                    return;
                }
                break;
        }
        PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION);
    
    }
}
