/*
 * Builds one row of a blind-level list: it fills the labels from either a JSON node or an
 * MS_BlindInfo, stores the table values, and wires the join buttons to send messages back to this
 * object. Press and release handlers treat a touch as a tap only if the row moved less than 10
 * units in between, which lets a drag scroll without joining. GoRoomIn checks the player's money
 * against rules that depend on the game type, then connects to the chosen table and records the
 * blind step.
 */
using UnityEngine;
using SimpleJSON;

/*
 * N_GameBlindList 에서 item으로 관리함
 */
public class N_GameBlindItem : MonoBehaviour
{
    //잭팟금액
    public tk2dTextMesh labelJackpot;

    //min/max 텍스트
    public tk2dTextMesh labelMinMax;

    // 핸드 가격 이미지
    public tk2dSprite spriteMoney;

    public GameObject objRecommend;
    public GameObject objRecommend2;

    private ushort iTableNo;
    private long lJackpotMoney;
    private long lMinMoney;
    protected long lMaxMoney;
    /// <summary>
    /// Used only by the game type 2 entry check, where it is multiplied by the big blind.
    /// </summary>
    private long lMinLimmit;

    public tk2dUIItem joinBt;

    //Suited 참가용 참가비
    public tk2dUIItem joinLimitBt;

    /// <summary>
    /// Copied into N_GameBlindList.PlayedChannel after a successful join.
    /// </summary>
    int blindStep;

    void Awake()
    {
    }

    private void SetTargetTable(JSONNode table)
    {
		Debug.Log( "SetTargetTable LobbyManager.Instance.bGameType " + LobbyManager.Instance.bGameType );

		// Convert.ToInt64 throws if these fields are missing or not numeric, so the node must
		// carry all of them.
		lMinMoney=System.Convert.ToInt64(table["SMALL_BLIND"].Value);
		lMaxMoney=System.Convert.ToInt64(table["BIG_BLIND"].Value);
		lMinLimmit=System.Convert.ToInt64(table["BuyInLimitMin"].Value);

        //휴먼머니 단어 안쓰면 단위 쉼표
        labelMinMax.text = N_Utils.makeMoneyString(lMinMoney, 3, 0) + " / " + N_Utils.makeMoneyString(lMaxMoney, 3, 0);

        long jackpotMoney = 0;
        // An empty or unparsable jackpot leaves the value at 0 instead of throwing.
        if(!string.IsNullOrEmpty(table["JACKPOT_MONEY"].Value))
        {
            long.TryParse(table["JACKPOT_MONEY"].Value, out jackpotMoney);
        }
        labelJackpot.text = GameManager.Instance.ToStringMoney(jackpotMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        blindStep = System.Convert.ToInt32(table["BLIND_STEP"].Value);

		lJackpotMoney = jackpotMoney;
        iTableNo = System.Convert.ToUInt16(table["BLIND_OPTION_NO"].Value);

        //----------------------------------------------------------------
        // 버튼 설정
        // -------------------------
        joinBt.sendMessageTarget = gameObject;
        joinBt.SendMessageOnDownMethodName = "onPressListItem";   
        // Joining is split into press and release so onReleaseListItem can tell a tap from a drag.
        joinBt.SendMessageOnReleaseMethodName = "onReleaseListItem";

        //Suited 하트 조건 불만족시
        if(joinLimitBt != null)
        {
            joinLimitBt.sendMessageTarget = gameObject;
            joinLimitBt.SendMessageOnClickMethodName = "joinLimit";
        }

        // -------------------------    
    }

    string pressedBoardItemName = string.Empty;
    float pressYPos = 0f;
    public void onPressListItem (tk2dUIItem p_item)
    {
        pressedBoardItemName = p_item.name;
        // Records the y position of the item's grandparent transform, which onReleaseListItem
        // compares against at release.
        pressYPos = p_item.transform.parent.parent.localPosition.y;
    }
    
    public void onReleaseListItem (tk2dUIItem p_item)
    {
        if(pressedBoardItemName == p_item.name)
        {
            // If the grandparent moved 10 or more units, e.g. from 200 to 185, the release counts
            // as a drag and no room is entered.
            float mouseMoveDist = pressYPos - p_item.transform.parent.parent.localPosition.y;
            if (Mathf.Abs(mouseMoveDist) < 10.0f) {
                //----------------------------------------
                // GoRoomIn
                GoRoomIn ();
                // ----------------------------------------
            }
        }

        pressedBoardItemName = string.Empty;
    }

    //커뮤니티 기본자리용
    private void SetTargetTable(MS_BlindInfo table)
    {   
        Debug.Log( "SetTargetTable LobbyManager.Instance.bGameType " + LobbyManager.Instance.bGameType );

        lMinMoney=table.n64SmallBlind;
        lMaxMoney=table.n64BigBlind;
        lMinLimmit=table.n64BuyInLimitMin;

        //휴먼머니 단어 안쓰면 단위 쉼표
        labelMinMax.text = N_Utils.makeMoneyString(lMinMoney, 3, 0) + " / " + N_Utils.makeMoneyString(lMaxMoney, 3, 0);

        long jackpotMoney = table.n64JackpotMoney;
        
        labelJackpot.text = GameManager.Instance.ToStringMoney(jackpotMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        blindStep = table.bBlindStep;

        lJackpotMoney = jackpotMoney;
        iTableNo = table.wBlindOptionNo;

        //----------------------------------------------------------------
        // 버튼 설정
        // -------------------------
        joinBt.sendMessageTarget = gameObject;
        joinBt.SendMessageOnDownMethodName = "onPressListItem";   
        joinBt.SendMessageOnReleaseMethodName = "onReleaseListItem";

        //Suited 하트 조건 불만족시
        if(joinLimitBt != null)
        {
            joinLimitBt.sendMessageTarget = gameObject;
            joinLimitBt.SendMessageOnClickMethodName = "joinLimit";
        }
        // -------------------------    
    }

    public void SetRecommend()
    {
        objRecommend.SetActive(true);
        objRecommend2.SetActive(true);
    }

    
    public void joinLimit()
    {
        AudioManager.Instance.SetSound(63);
        // The button's name must parse as an int; it is formatted into the level-limit message.
        PopupManager.Instance.showToastMsg(System.String.Format(StringPack.STRING_USERPLEVEL_LIMITED, int.Parse(joinLimitBt.name)), 1.0f, 1000);
    }

    public void GoRoomIn(bool bSuitedChannel = false)
    {        

        AudioManager.Instance.SetSound(63);

        //가려고하는 방의 게임타입정보를 저장한다.
        GameManager.Instance.GameClass = (GameManager.eClass)(int.Parse(joinBt.name));

        Debug.Log("GoRoomIn TotalAccount:" + GlobalData.g_lTotAccount + " lMinMoney:" + lMinMoney);
        // For types 52 and above, 12 and 15, entry needs at least the small blind; an equal amount
        // is allowed.
        if(LobbyManager.Instance.bGameType >= 52 || LobbyManager.Instance.bGameType == 12 || LobbyManager.Instance.bGameType == 15)
        {
            //내가 가지고있는 돈이 가보려고하는방의 최저 자리 생성비용보다 크면 진입한다. 같아도...진입한다.
            if(lMinMoney > GlobalData.g_lTotAccount)
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_ENOUGH_MONEY_FOR_SITDOWN, PopupManager.Instance.ShowStore);
                return;
            }
        }
        else if(LobbyManager.Instance.bGameType == 2)
        {
            //베팅머니 최대금액보다 내가가진돈이 적을경우 입장불가           
            if(lMinLimmit*lMaxMoney > GlobalData.g_lTotAccount)
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_ENOUGH_MONEY_FOR_SITDOWN, PopupManager.Instance.ShowStore);
                return;
            }
        }
        
        byte gameType = LobbyManager.Instance.bGameType;

        AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(lJackpotMoney);
        Debug.Log("Send Message LMCS_MTableInfoReq GameType:" + LobbyManager.Instance.bGameType + " iTableNo:" + iTableNo + " Jackpot:" + lJackpotMoney);
        
        (FindObjectOfType(typeof(N_gameServerConnector)) as N_gameServerConnector).connectGame(iTableNo, (byte)(bSuitedChannel ? 1 : 0));

        N_GameBlindList.PlayedChannel = blindStep;
        
    }


}
