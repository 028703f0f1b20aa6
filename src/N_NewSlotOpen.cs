/*
 * Shows a popup announcing a game unlocked by the latest level-up. onShow takes the entry of
 * N_GData.instance.gameOpenConditionByUserLv with the highest list index whose usrLv lies above
 * GlobalData.g_bPrevLevel and at or below GlobalData.g_bLevel, loads its image and shows its
 * level. When no entry qualifies, the popup closes itself. The chosen entry's gameType is kept in
 * bGameType, which the later download, gift and blind-list requests and both OnResponse handlers
 * all read. A blind-list request adds a loading indicator, and the matching OnResponse removes it,
 * then picks a recommended channel and connects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class N_NewSlotOpen : CPopupBase
{
    /// <summary>
    /// Hidden at the start of onShow and turned on only when setPicTexture receives a non-null
    /// texture.
    /// </summary>
    public Renderer openSlotTexture;
    public tk2dTextMesh vipLvTxt;

    /// <summary>
    /// Game type of the unlocked entry, set in onShow and sent by every request this popup makes.
    /// </summary>
    private byte bGameType;

    /// <summary>
    /// Set once moveOtherGame has started a scene change, so later taps are ignored; nothing in
    /// this class sets it back to false.
    /// </summary>
    private bool nowMovingOtherGame;

    public tk2dRadialSprite downBg;

    /// <summary>
    /// Lobby game index saved by requestAssetDownGift so ApiGameDownloadInfoCallback can clear that
    /// index's reward flag when the reply arrives.
    /// </summary>
    private int tCoinObjId;

    /// <summary>
    /// Sent as dwReqIndex in the lobby blind-list request.
    /// </summary>
    private uint blindListSeq;

    /// <summary>
    /// Index into the response's rBlindInfo array chosen by N_GameBlindList.findSuitedChannel.
    /// </summary>
    private int iRecommend;

    private static Dictionary<string, int> dmv;

    protected override void onShow()
    {
        bool found = false;
        this.openSlotTexture.gameObject.SetActive(false);

        // The loop walks backwards and breaks on the first match, so the entry with the highest
        // list index wins. Example: previous level 9, current level 12, entries usrLv 5, 10, 12:
        // the 12 entry is checked first and chosen.
        for (int i = N_GData.instance.gameOpenConditionByUserLv.Count - 1; i >= 0; i--)
        {
            Debug.LogWarning("N_NewSlotOpen::Start() - " + i + " - prevLv." + GlobalData.g_bPrevLevel + "< openLv." + N_GData.instance.gameOpenConditionByUserLv[i]["usrLv"].AsInt + " <= userLv." + GlobalData.g_bLevel);

            // An entry qualifies only if this level-up crossed its threshold. With previous level
            // 9 and current level 10, usrLv 10 qualifies and usrLv 9 does not.
            if (N_GData.instance.gameOpenConditionByUserLv[i]["usrLv"].AsInt <= (int)GlobalData.g_bLevel
                 && N_GData.instance.gameOpenConditionByUserLv[i]["usrLv"].AsInt > (int)GlobalData.g_bPrevLevel)
            {
                // Only a non-null texture is applied. If the load fails, the image stays hidden
                // but the popup still shows the level text.
                MGASClient.CasinoLoadAvatarCallback textureCallback = delegate (MGASClient.RESULT result, string aText, Texture2D aTexture)
                {
                    if (aTexture != null)
                    {
                        this.setPicTexture(aTexture);
                    }
                };
                // The image URL is built from the server base, the client language name and the
                // entry's img field.
                base.StartCoroutine(AndroidManager.Instance.mgasclient.LoadTexture(string.Format("{0}/assetbundle/tex/unlock2/{1}/{2}.png", GlobalDefine._szFtpUrl, ClientInfo.Instance.GetLanguageName(), N_GData.instance.gameOpenConditionByUserLv[i]["img"].Value), "A", textureCallback));
                this.vipLvTxt.text = N_GData.instance.gameOpenConditionByUserLv[i]["usrLv"].Value;
                this.bGameType = (byte)N_GData.instance.gameOpenConditionByUserLv[i]["gameType"].AsInt;
                found = true;
                break;
            }
        }

        // base.onShow runs before the not-found check. With no match the popup opens and then
        // closes at once through closePop, which still runs the lobby or in-game level refresh.
        base.onShow();

        if (!found)
        {
            this.closePop();
        }
    }

    /// <summary>
    /// Uses the same level-range test as onShow, but has no side effects. It does not break early;
    /// the result is true if any entry matches.
    /// </summary>
    public static bool isFoundCurrectGame() 
    {
        bool found = false;

        for (int i = N_GData.instance.gameOpenConditionByUserLv.Count - 1; i >= 0; i--)
        {
            if (N_GData.instance.gameOpenConditionByUserLv[i]["usrLv"].AsInt <= (int)GlobalData.g_bLevel
                    && N_GData.instance.gameOpenConditionByUserLv[i]["usrLv"].AsInt > (int)GlobalData.g_bPrevLevel)
            {
                found = true;
            }
        }

        return found;
    }

    public void setPicTexture(Texture2D p_texture)
    {
        if (p_texture != null)
        {
            this.openSlotTexture.gameObject.SetActive(true);
            // Each call creates a new Material using the tk2d/BlendVertexColor shader, with the
            // downloaded texture as its main texture.
            this.openSlotTexture.material = new Material(Shader.Find("tk2d/BlendVertexColor"))
            {
                mainTexture = p_texture
            };
        }
    }

    public void closePop()
    {
        // In the login scene neither refresh branch runs and the popup is only closed.
        if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
        {//<< 로비에서는 VIP+ 레벨갱신 등 처리
            N_LobbyManager lobby = UnityEngine.Object.FindObjectOfType<N_LobbyManager>();
            lobby.refreshGameVipLimit();
        }
        else if (SceneManager.Instance._eSceneState != SceneManager.eScene.Login)
        {//<< 인게임에서는 레벨갱신 처리
            N_AchieveManager.Instance.OnCloseLevelUp();
        }

        Close();
    }

    public void moveOtherGame(tk2dUIItem p_item)
    {
        // The guard is checked before the scene change starts; the flag is set afterwards.
        if (nowMovingOtherGame) return;
        this.downBg.gameObject.SetActive(true);
        // Passes this GameObject and the method name "gameDownCallBack", so renaming that method
        // would break the callback by name.
        SceneManager.Instance.StartInGameSceneWithLoadFromCacheOrDownload(bGameType, gameObject, "gameDownCallBack", downBg);
        nowMovingOtherGame = true;
    }

    /// <summary>
    /// Empty target of the name-based callback passed in moveOtherGame.
    /// </summary>
    public void gameDownCallBack()
    {
    }

    /// <summary>
    /// Picks the lobby packet path in CasinoLobby and the in-game packet path in every other scene.
    /// </summary>
    public void getGameBlindList()
    {
        if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
        {
            this.getGameBlindListInLobby();
        }
        else
        {
            this.getGameBlindListInGame();
        }
    }

    private void requestAssetDownGift()
    {
        int lobbyGameIndexByGameType = N_LobbyManager.getLobbyGameIndexByGameType(this.bGameType);
        // A result of -1 means the game type has no lobby slot. The gift request is sent only for
        // a real index that still has a download reward pending.
        if (lobbyGameIndexByGameType != -1 && N_LobbyManager.getIsHaveDownReward(lobbyGameIndexByGameType))
        {
            this.tCoinObjId = lobbyGameIndexByGameType;//<< 완료시 사용하기 위해 멤버변수 - 씬변경시도에 대한 로비복귀하면 메세지 왔을수도있으니( 사라지진않음, 씬변경은 강제대기니까 )
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/GameDownloadInfo").SetParam(delegate (MGASClient.MGASElement el)
            {
                // Returns false without adding body parameters when there is no user number or
                // login token.
                if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                {
                    return false;
                }
                el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("game_type", this.bGameType);
                return true;
            }).SetCallback(new MGASClient.MGASCallback(this.ApiGameDownloadInfoCallback)));
        }
        else
        {
            N_LobbyManager.isHaveDownReward[this.tCoinObjId] = false;
        }
    }

    private void ApiGameDownloadInfoCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("gameDownGiftResult => {0}", text));
            SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(text);
            if (root == null)
            {
                return;
            }
            // Only PROC_STAT "00" clears the reward flag. Other codes, unparsable text and
            // non-success results leave it set.
            string procStat = root["PROC_STAT"].Value;
            if (procStat != null)
            {
                if (procStat == "00")
                {
                    N_LobbyManager.isHaveDownReward[this.tCoinObjId] = false;
                }
            }
        }
    }

    private void getGameBlindListInLobby()
    {
        NetworkManager.SendPacketToLobby(new LMCS_M_BLINDLIST_GET_REQ
        {
            HWord = FPPacket_LSMC.HPD_MOBILE,
            LWord = FPPacket_LSMC.LMCS_M_BLINDLIST_GET_REQ_TAG,
            dwReqIndex = this.blindListSeq,
            bGameType = this.bGameType
        });
        // Both request paths set isForBlindType to 3 and add a loading indicator that OnResponse
        // removes.
        CasinoLobby.isForBlindType = 3;
        CPopupManager.Instance.AddLoading();
    }

    private void getGameBlindListInGame()
    {
        CasinoLobby.isForBlindType = 3;
        NetworkManager.SendPacketToGame(new MPCS_BLIND_INFO_REQ
        {
            HWord = FPPacket_R.HPD_SYS_R,
            LWord = FPPacket_R.MPCS_BLIND_INFO_REQ_TAG,
            bGameType = this.bGameType
        });
        CPopupManager.Instance.AddLoading();
    }

    public void OnResponse(LMSC_M_BLINDLIST_GET_RES packet)
    {
        // The loading indicator is removed, and the game type and table data are set, whatever the
        // result. Only nResult 0 goes on to add a new loading indicator and connect to the
        // recommended channel's blind option.
        CPopupManager.Instance.DeleteLoading();
        LobbyManager.Instance.bGameType = this.bGameType;
        DataManager.Instance.DownloadTableData((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType);
        if (packet.nResult == 0)
        {
            CPopupManager.Instance.AddLoading();
            this.iRecommend = N_GameBlindList.findSuitedChannel(packet.rBlindInfo);
            UnityEngine.Object.FindObjectOfType<N_gameServerConnector>().connectGame((int)packet.rBlindInfo[this.iRecommend].wBlindOptionNo, 0);
        }
    }

    /// <summary>
    /// Same steps as the lobby response, except that it connects through the static
    /// N_gameServerConnector.connectGameToGame.
    /// </summary>
    public void OnResponse(MPSC_BLIND_INFO_RES packet)
    {
        CPopupManager.Instance.DeleteLoading();
        LobbyManager.Instance.bGameType = this.bGameType;
        DataManager.Instance.DownloadTableData((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType);
        if (packet.nResult == 0)
        {
            CPopupManager.Instance.AddLoading();
            this.iRecommend = N_GameBlindList.findSuitedChannel(packet.rBlindInfo);
            N_gameServerConnector.connectGameToGame(packet.rBlindInfo[this.iRecommend].wBlindOptionNo);
        }
    }
}
