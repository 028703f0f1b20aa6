/*
 * Shows one casino table's stake range and jackpot, checks the player's balance for the lobby game
 * type when they join, and asks the lobby server for that table. SetTargetTable must run first,
 * because it fills the minimum, jackpot and table number that GoRoomIn later reads. It also wires
 * GoRoomIn to the join button.
 */
using UnityEngine;

public class SetCasinoTable : MonoBehaviour {

    public UILabel labelJackpot;
    public UILabel labelMinMax;
    public UISprite spriteMoney;
    public GameObject objRecommend;
    public GameObject objRecommend2;

    ushort iTableNo;
    long lJackpotMoney;
    long lMinMoney;
    protected long lMaxMoney;

    public UIButton joinBt;

    void Awake()
    {
    }

    /// <summary>
    /// Stores the values GoRoomIn needs and prints the stakes as small / big with three-place money
    /// formatting.
    /// </summary>
    void SetTargetTable(MS_MChannelInfo table)
    {
        Debug.Log("SetTargetTable LobbyManager.Instance.bGameType " + LobbyManager.Instance.bGameType);

        lMinMoney = table.n64SmallMoney;
        lMaxMoney = table.n64BigMoney;
        labelMinMax.text = N_Utils.makeMoneyString(table.n64SmallMoney, 3, 0) + " / " + N_Utils.makeMoneyString(table.n64BigMoney, 3, 0);
        
        labelJackpot.text = GameManager.Instance.ToStringMoney(table.n64JackpotMoney, GameManager.eMoneyPrintType.MONEY_TYPE_JACKPOT);
        Debug.Log("Robin Gaem List jackpot money : " + table.n64JackpotMoney);

        lJackpotMoney = table.n64JackpotMoney;
        iTableNo = table.wTableOptionNo;

        EventDelegate.Add(joinBt.onClick, GoRoomIn);
    }

    public void SetRecommend()
    {
        objRecommend.SetActive(true);
        objRecommend2.SetActive(true);
    }

    public void GoRoomIn()
    {
        // The join button's name must be an integer, because it is parsed into the game class; a
        // non-numeric name throws here.
        GameManager.Instance.GameClass = (GameManager.eClass)int.Parse(joinBt.name);
        Debug.Log("GoRoomIn TotalAccount:" + GlobalData.g_lTotAccount + " lMinMoney:" + lMinMoney);

        // Game types 52, 60, 62, 63 and 64 compare the table minimum with g_lAccountMoney, and
        // type 11 compares it with g_lTotAccount. Any other type skips the check. For example, a
        // minimum of 1000 with 800 in the checked balance opens the store prompt and sends
        // nothing.
        switch (LobbyManager.Instance.bGameType)
        {
            case 60:
            case 62:
            case 63:
            case 64:
            case 52:
                if (lMinMoney > GlobalData.g_lAccountMoney)
                {
                    PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_ENOUGH_MONEY_FOR_SITDOWN, PopupManager.Instance.ShowStore);
                    return;
                }
                break;

            case 11:
                if (lMinMoney > GlobalData.g_lTotAccount)
                {
                    PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_ENOUGH_MONEY_FOR_SITDOWN, PopupManager.Instance.ShowStore);
                    return;
                }
                break;
        }

        AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(lJackpotMoney);
        Debug.Log("Send Message LMCS_MTableInfoReq GameType:" + LobbyManager.Instance.bGameType + " iTableNo:" + iTableNo + " Jackpot:" + lJackpotMoney);
        LMCS_MTableInfoReq _tMTableInfoReq = new LMCS_MTableInfoReq();
        // The table number is also kept in LobbyManager as iEnterRoomNo before the request goes
        // out.
        LobbyManager.Instance.iEnterRoomNo = iTableNo;
        _tMTableInfoReq.bSINo = LobbyManager.Instance.bGameType;
        _tMTableInfoReq.wTalbeOptionNo = iTableNo;
        _tMTableInfoReq.isBotPlayer = 0;
        NetworkManager.SendPacketToLobby(_tMTableInfoReq);
    }

}
