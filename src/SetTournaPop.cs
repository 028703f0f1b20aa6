/*
 * Drives the tournament info, notice and registration popups from a lobby info response, and sends
 * the lobby requests for viewing, registering and unregistering. The info fill also copies the
 * tournament data into LobbyManager.Instance.tourna, which the refresh, registration and join
 * methods read later, so the fill must come first. Static label captions are cached once and
 * restored before each fill, because the fill appends values to them. A NumTime coroutine redraws
 * the start or running clock each second until coroutines are stopped; ToTournament and
 * RefreshInfo stop them before asking for fresh data.
 */
using UnityEngine;
using System.Collections;

public class SetTournaPop : MonoBehaviour {

    public UILabel labelTime;
    public UILabel labelPrize;
    public UIToggle toggleCheck;
    public GameObject goPrevious;
    public GameObject goNext;

    public UILabel labelPrizePool;

    //Battleground
    public UILabel labelTournaName;
    public UILabel labelStartIn;
    public UILabel labelStartTime;
    public UILabel labelPlayer;
    public UILabel labelRebuyL;
    public UISprite spriteRebuy;
    public UILabel labelFee;
    public UILabel labelBlindUp;
    public UILabel labelBreakTime;
    public UILabel labelRebuyR;
    public UILabel labelAddon;
    public UILabel labelMinPlayer;
    public UILabel labelRegistration;
    public UILabel labelInfoTime;
    public UISprite spriteStartsin;
    public UISprite spritePlayer;
    public GameObject goRunning;
    public GameObject goRegistration;

    public GameObject[] goBtnRegist;

    public UIToggle toggleDouble;
    public UIToggle toggleTicket;

    public UIToggle toggleToday;

    public UILabel labelDoubleBuyin;
    public UILabel labelTicket;

    //Register
    //각종 변수 선언
    protected int iHour, iMinute, iSecond;
    protected Tourna tourna;

    /// <summary>
    /// Original captions of the info labels, taken in SetPop so that ResetPop can undo the values
    /// setInfoPop appends.
    /// </summary>
    protected string sBlindUp;
    protected string sBreakTime;
    protected string sRebuy;
    protected string sAddon;
    protected string sMinPlayer;
    protected string sRegistration;

    protected Transform myTrans;
    // Use this for initialization

    void Awake()
    {
        myTrans = transform;

        SetPop();
    }

    void Start()
    {
        LobbyManager.Instance.bTournament = false;
    }

    /// <summary>
    /// Only the GameObject named TournamentInfo caches captions; other popups using this component
    /// skip this step.
    /// </summary>
    void SetPop()
    {
        if (myTrans.name == "TournamentInfo")
        {
            sBlindUp = labelBlindUp.text;
            sBreakTime = labelBreakTime.text;
            sRebuy = labelRebuyR.text;
            sAddon = labelAddon.text;
            sMinPlayer = labelMinPlayer.text;
            sRegistration = labelRegistration.text;
        }
    }

    /// <summary>
    /// Restores the cached captions. Without it a second fill would stack values: a caption Blind
    /// Up would become Blind Up 5 and then Blind Up 5 10.
    /// </summary>
    void ResetPop()
    {
        if (myTrans.name == "TournamentInfo")
        {
            labelBlindUp.text = sBlindUp;
            labelBreakTime.text = sBreakTime;
            labelRebuyR.text = sRebuy;
            labelAddon.text = sAddon;
            labelMinPlayer.text = sMinPlayer;
            labelRegistration.text = sRegistration;
        }
    }

    #region Helper
    /// <summary>
    /// Stops the clock, restores captions and requests info for the tournament whose number is the
    /// clicked button's name. The goPrevious and goNext objects are renamed to tournament numbers
    /// so they can feed this.
    /// </summary>
    public void ToTournament()
    {
        StopAllCoroutines();
        ResetPop();
        LMCS_TMLobbyInfoReq info = new LMCS_TMLobbyInfoReq();
        info.nTournamentNo = int.Parse(UIButton.current.name);
        NetworkManager.SendPacketToLobby(info);
    }

    public void SetNotice()
    {
        // Ticking the today toggle stores tourna = 1 in PlayerPrefs; the parent of the triggering
        // object is then hidden.
        if (toggleToday.value == true)
        {
            PlayerPrefs.SetInt("tourna", 1);
        }
        LobbyManager.Instance.bTournament = false;
        UIEventTrigger.current.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// States below 8 are treated as not started and 8 or more as running when choosing the
    /// buttons, clock direction and player counts.
    /// </summary>
    public void setInfoPop(LMSC_TM_LOBBYINFO_RES packet)
    {
        ResetPop();

        if (packet.t_tour_info.bParticipated == 1)      // 등록 되어 있는지
        {
            goBtnRegist[0].SetActive(false);            // Regist On/Off
            if (packet.t_tour_info.bCurrentState < 8)   // 8이전
            {
                goBtnRegist[1].SetActive(true);         // Cancel On/Off
                goBtnRegist[2].SetActive(false);        // Other On/Off
            }
            else
            {
                goBtnRegist[1].SetActive(false);        // Cancel On/Off
                goBtnRegist[2].SetActive(true);         // Other On/Off
            }
        }
        else
        {
            goBtnRegist[0].SetActive(true);             // Regist On/Off
            goBtnRegist[1].SetActive(false);            // Cancel On/Off
            goBtnRegist[2].SetActive(false);            // Other On/Off
        }

        labelTournaName.text = GameManager.Instance.ToStringTournament(packet.wszTournamentName);

        // The clock is started by name without stopping an existing one. ToTournament and
        // RefreshInfo stop it before requesting; otherwise two chains would both update
        // labelStartIn.
        StartCoroutine("NumTime", packet);

        int _time = (int)packet.t_tour_info.tStartTime;
        // The start time is added as seconds to 1970-01-01 09:00 with no DateTimeKind. For
        // example, 3600 gives 1970-01-01 10:00, printed in the current culture's format.
        System.DateTime UnixTime = new System.DateTime(1970, 1, 1, 9, 0, 0);
        UnixTime = UnixTime.AddSeconds(_time);
        labelStartTime.text = UnixTime.ToString();

        if (packet.t_tour_info.bCurrentState < 8)
        {
            // Before start the count is remaining over maximum registrations; once running it is
            // remaining over total entrants, with the icons switched to match.
            labelPlayer.text = packet.wRemainPlayer.ToString() + " / " + packet.wMaxRegistration.ToString();
            spriteStartsin.spriteName = "popup_tourny_startsIn";
            spritePlayer.spriteName = "popup_tourny_entrants";
        }
        else
        {
            labelPlayer.text = packet.wRemainPlayer.ToString() + " / " + packet.t_tour_info.wTotalEntrantCnt.ToString();
            spriteStartsin.spriteName = "popup_tourny_runningTime";
            spritePlayer.spriteName = "popup_tourny_remaining";
        }
        // A rebuy count of 255 or more is shown by spriteRebuy instead of a number, and it also
        // adds ∞ to the rebuy caption below.
        if (packet.t_semi_info.bRebuyCount < 255)
        {
            spriteRebuy.gameObject.SetActive(false);
            labelRebuyL.gameObject.SetActive(true);
            labelRebuyL.text = packet.t_semi_info.bRebuyCount.ToString();
        }
        else
        {
            labelRebuyL.gameObject.SetActive(false);
            spriteRebuy.gameObject.SetActive(true);
        }

        labelFee.text = GameManager.Instance.ToStringMoney(packet.t_tour_info.dwBuyin, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + "(+" + GameManager.Instance.ToStringMoney(packet.t_tour_info.dwFee, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + ")";
        // These labels append to their restored captions, which is why ResetPop runs at the top of
        // this method.
        labelBlindUp.text += " " + packet.t_semi_info.bLevelUpTime.ToString();
        labelBreakTime.text += " " + packet.t_semi_info.bBreakTime.ToString();
        labelRebuyR.text += " " + GameManager.Instance.ToStringMoney(packet.t_tour_info.dwBuyin, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + "(" + packet.t_semi_info.dwNormalChips + " chips)";
        if (packet.t_semi_info.bRebuyCount >= 255)
        {
            labelRebuyR.text += "∞";
        }
        labelAddon.text += " " + GameManager.Instance.ToStringMoney(packet.t_semi_info.dwAddon, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + "(" + packet.t_semi_info.dwAddonChips + " chips)"; ;
        labelMinPlayer.text += " " + packet.wMinRegistration.ToString();

        // This snapshot is what RefreshInfo, RegistPop, SetRegistPop, ChangeDouble, Registration,
        // UnregistPop and GotoJoin read later.
        LobbyManager.Instance.tourna = new Tourna(
            packet.t_tour_info.dwBuyin,
            packet.t_semi_info.dwAddonChips,
            packet.t_tour_info.nTournamentNo,
            packet.t_tour_info.bBuyinType,
            packet.t_tour_info.bOptionType,
            packet.t_tour_info.dwFee
        );

        _time = (int)packet.t_semi_info.tRegistEndTime;
        System.DateTime RegistEndTime = new System.DateTime(1970, 1, 1, 9, 0, 0);
        RegistEndTime = RegistEndTime.AddSeconds(_time);

        // A registration end time of 0 falls back to the start time for labelInfoTime.
        if (packet.t_semi_info.tRegistEndTime == 0)
        {
            labelInfoTime.text = UnixTime.ToShortDateString() + " " + UnixTime.ToShortTimeString();
        }
        else
        {
            labelInfoTime.text = RegistEndTime.ToShortDateString() + " " + RegistEndTime.ToShortTimeString();
        }

        // Worked example with a buy-in of 100 and an addon of 50: 10 buy-ins give 1000, 2 double
        // buy-ins 400, 3 rebuys 300 and 1 addon 50, for 1750. A guarantee of 2000 shows 2000. With
        // no guarantee and a minimum of 20 registrations, max(1750, 2000) also shows 2000.
        long dwPrize = packet.t_chip_info.wBuyinCnt * packet.t_tour_info.dwBuyin +
                       packet.t_chip_info.wDoubleBuyinCnt * packet.t_tour_info.dwBuyin * 2 +
                       packet.t_chip_info.wRebuyCnt * packet.t_tour_info.dwBuyin +
                       packet.t_chip_info.wAddonCnt * packet.t_semi_info.dwAddon;

        // The guarantee replaces the sum only when it is non-zero and larger. In every other case
        // the larger of the sum and min registration × buyin is shown.
        if (packet.t_tour_info.lGuarantee != 0 && dwPrize < packet.t_tour_info.lGuarantee)
        {
            dwPrize = packet.t_tour_info.lGuarantee;
        }
        else
        {
            dwPrize = System.Math.Max(dwPrize, packet.wMinRegistration * packet.t_tour_info.dwBuyin);
        }
        // bPrizeSet 0 prints money, and 1 splits the prize into tickets plus a remainder. Any
        // other value leaves labelPrizePool as it was.
        if (packet.bPrizeSet == 0)
        {
            labelPrizePool.text = GameManager.Instance.ToStringMoney(dwPrize, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        else if (packet.bPrizeSet == 1)
        {
            // For example, a prize of 2500 with 1000 per ticket gives 2 Tickets + 500, and exactly
            // 1000 gives 1 Ticket with no money part. A zero per-ticket value throws here.
            long ticketCount = dwPrize / packet.n64PrizePerTicket;
            long moneyCount = dwPrize - (ticketCount * packet.n64PrizePerTicket);
            if (ticketCount == 1)
            {
                labelPrizePool.text = ticketCount.ToString() + " Ticket";
            }
            else
            {
                labelPrizePool.text = ticketCount.ToString() + " Tickets";
            }
            if (moneyCount > 0)
            {
                labelPrizePool.text += " + " + GameManager.Instance.ToStringMoney(moneyCount, GameManager.eMoneyPrintType.MONEY_TYPE_NODALAR);
            }
        }

        // A zero previous or next number hides that link; otherwise the link is named with the
        // number so ToTournament can parse it.
        if (packet.nPrevTournamentNo != 0)
        {
            goPrevious.SetActive(true);
            goPrevious.name = packet.nPrevTournamentNo.ToString();
        }
        else
        {
            goPrevious.SetActive(false);
        }
        if (packet.nNextTournamentNo != 0)
        {
            goNext.SetActive(true);
            goNext.name = packet.nNextTournamentNo.ToString();
        }
        else
        {
            goNext.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the notice popup's prize pool with the same rule as setInfoPop and starts the clock.
    /// goRunning shows only above state 8, so state 8 itself shows as not running here while
    /// NumTime already counts up for it.
    /// </summary>
    public void SetNoticePop(LMSC_TM_LOBBYINFO_RES packet)
    {
        long dwPrize = packet.t_chip_info.wBuyinCnt * packet.t_tour_info.dwBuyin +                  //BuyIn갯수
                packet.t_chip_info.wDoubleBuyinCnt * packet.t_tour_info.dwBuyin * 2 +           //DBuyIn갯수
                packet.t_chip_info.wRebuyCnt * packet.t_tour_info.dwBuyin +                     //Rebuy갯수 (내가 리바이한 갯수, 리바이 비용)
                packet.t_chip_info.wAddonCnt * packet.t_semi_info.dwAddon;                      //Addon갯수 (내가 리바이한 갯수, 리바이 비용)

        if (packet.t_tour_info.bCurrentState > 8)
        {
            goRunning.SetActive(true);
        }
        else
        {
            goRunning.SetActive(false);
        }
           
        if (packet.t_tour_info.lGuarantee != 0 && dwPrize < packet.t_tour_info.lGuarantee)
        {
            dwPrize = packet.t_tour_info.lGuarantee;
        }
        else
        {
            dwPrize = System.Math.Max(dwPrize, packet.wMinRegistration * packet.t_tour_info.dwBuyin);
        }

        if (packet.bPrizeSet == 0)
        {
            labelPrizePool.text = GameManager.Instance.ToStringMoney(dwPrize, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        else if (packet.bPrizeSet == 1)
        {
            long ticketCount = dwPrize / packet.n64PrizePerTicket;
            long moneyCount = dwPrize - (ticketCount * packet.n64PrizePerTicket);
            if (ticketCount == 1)
            {
                labelPrizePool.text = ticketCount.ToString() + " Ticket";
            }
            else
            {
                labelPrizePool.text = ticketCount.ToString() + " Tickets";
            }
            if (moneyCount > 0)
            {
                labelPrizePool.text += " + " + GameManager.Instance.ToStringMoney(moneyCount, GameManager.eMoneyPrintType.MONEY_TYPE_NODALAR);
            }
        }
        StartCoroutine("NumTime", packet);
    }

    /// <summary>
    /// Each run recomputes the clock from DateTime.Now rather than decrementing a counter, then
    /// waits a second and starts a fresh copy of itself. The chain lasts until StopAllCoroutines
    /// runs or the GameObject is deactivated.
    /// </summary>
    IEnumerator NumTime(LMSC_TM_LOBBYINFO_RES packet)
    {
        System.DateTime tLocalStartTime = packet.realloacalStartTime;
        uint tempTime = 0;
        uint _Time = 0;
        System.DateTime tCurrentTime = System.DateTime.Now;

        // Before start it counts down to realloacalStartTime, and once running it counts up from
        // it. If the current time is on the other side of that moment, the clock shows zero.
        if (packet.t_tour_info.bCurrentState < 8)
        {
            if (tLocalStartTime > tCurrentTime)
            {
                System.TimeSpan ts = tLocalStartTime.Subtract(tCurrentTime);
                _Time = (uint)ts.TotalSeconds;
            }
            else
            {
                Debug.Log("Robin Time Test : 00");
            }
        }
        else
        {
            if (tLocalStartTime < tCurrentTime)
            {
                System.TimeSpan ts = tCurrentTime.Subtract(tLocalStartTime);
                _Time = (uint)ts.TotalSeconds;
            }
            else
            {
                Debug.Log("Robin Time Test : 00");
            }
        }

        // For example, 3725 seconds is 1 hour, 2 minutes and 5 seconds, shown as 001 : 02 : 05.
        // Hours are padded to three digits, and only 1000 or more print unpadded.
        iHour = (int)(_Time / 3600);
        tempTime = _Time % 3600;
        iMinute = (int)(tempTime / 60);
        iSecond = (int)(tempTime % 60);
        string sHour = null;
        string sMinute = null;
        string sSecond = null;
        if (iHour == 0)
        {
            sHour = "000";
        }
        else if (iHour < 10 && iHour > 0)
        {
            sHour = "00" + iHour.ToString();
        }
        else if (iHour >= 10 && iHour < 100)
        {
            sHour = "0" + iHour.ToString();
        }
        else
        {
            sHour = iHour.ToString();
        }

        if (iMinute < 10)
        {
            sMinute = "0" + iMinute.ToString();
        }
        else
        {
            sMinute = iMinute.ToString();
        }
        if (iSecond == 0)
        {
            sSecond = "00";
        }
        else if (iSecond < 10)
        {
            sSecond = "0" + iSecond.ToString();
        }
        else
        {
            sSecond = iSecond.ToString();
        }

        labelStartIn.text = sHour + " : " + sMinute + " : " + sSecond;

        yield return new WaitForSeconds(1.0f);
        StartCoroutine("NumTime", packet);
    }

    /// <summary>
    /// Turns a tick count into whole seconds since 1970-01-01; for example, the ticks of 1970-01-02
    /// give 86400. The subtraction ignores DateTimeKind, so the ticks are read as if they were in
    /// the epoch's zone.
    /// </summary>
    long ConvertDateTimeToInt(long ticks)
    {
        System.DateTime time = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        return (long)((new System.DateTime(ticks)) - time).TotalSeconds;
    }

    /// <summary>
    /// Re-requests the stored tournament number after stopping the clock and restoring captions, so
    /// that the response refills the popup from clean captions.
    /// </summary>
    public void RefreshInfo()
    {
        StopAllCoroutines();
        ResetPop();
        LMCS_TMLobbyInfoReq info = new LMCS_TMLobbyInfoReq();
        info.nTournamentNo = LobbyManager.Instance.tourna.nTournamentNo;
        NetworkManager.SendPacketToLobby(info);
    }

    /// <summary>
    /// Opens the registration panel and, when bit 2 of the buy-in type is set, asks the lobby which
    /// tickets are usable for this tournament.
    /// </summary>
    public void RegistPop()
    {
        goRegistration.SetActive(true);
        Debug.Log("Robin Game Type Test~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~1");

        // 티켓 유저
        if ((LobbyManager.Instance.tourna.bBuyinType & 2) == 2)
        {
            Debug.Log("Robin Game Type Test~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~2");
            LMCS_EnableTicketReq TransInfoReq = new LMCS_EnableTicketReq();
            TransInfoReq.nTournamentNo = LobbyManager.Instance.tourna.nTournamentNo;
            NetworkManager.SendPacketToLobby(TransInfoReq);
        }

        // SetRegistPop ignores its argument and reads LobbyManager.Instance.tourna, so the value
        // passed here does not affect it.
        goRegistration.SendMessage("SetRegistPop", tourna, SendMessageOptions.DontRequireReceiver);
        // RefreshInfo then stops this object's clock and requests fresh info for the same
        // tournament.
        RefreshInfo();
    }

    /// <summary>
    /// Always shows the ticket toggle, but it is interactive only with at least one ticket; for
    /// example, 0 shows it disabled with the count 0.
    /// </summary>
    public void SetTicketText(int iTicketCnt)
    {
        toggleTicket.gameObject.SetActive(true);
        if (iTicketCnt > 0)
        {
            toggleTicket.enabled = true;
        }
        else
        {
            toggleTicket.enabled = false;
        }
        labelTicket.text = "Register Ticket available : " + iTicketCnt;
    }

    /// <summary>
    /// Registration type 6 asks to cancel. The popup hides right after sending, without waiting for
    /// a reply.
    /// </summary>
    public void UnregistPop()
    {
        LMCS_TLRegistrationReq regist = new LMCS_TLRegistrationReq();
        regist.nTournamentNo = LobbyManager.Instance.tourna.nTournamentNo;
        regist.bRegistrationType = 6;
        regist.szBuyinPassword = string.Empty;
        NetworkManager.SendPacketToLobby(regist);
        myTrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the buy-in part doubles when ticked and the fee stays the same; for example, 100 + (10)
    /// becomes 200 + (10).
    /// </summary>
    public void ChangeDouble()
    {
        if (toggleDouble.value == true)
        {
            labelFee.text = "Buy-in Chips : " +
                GameManager.Instance.ToStringMoney(LobbyManager.Instance.tourna.dwBuyin * 2, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) +
                " + (" + GameManager.Instance.ToStringMoney(LobbyManager.Instance.tourna.dwFee, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + ")";
        }
        else
        {
            labelFee.text = "Buy-in Chips : " +
                GameManager.Instance.ToStringMoney(LobbyManager.Instance.tourna.dwBuyin, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) +
                " + (" + GameManager.Instance.ToStringMoney(LobbyManager.Instance.tourna.dwFee, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + ")";
        }
    }

    #endregion Helper

    /// <summary>
    /// Resets both toggles and shows double buy-in only when bit 4 of bOptionType is set. The
    /// ticket toggle is shown when the player has tickets or the buy-in type is exactly 2. The
    /// ticket count is appended to whatever labelTicket already holds.
    /// </summary>
    public void SetRegistPop(Tourna _tourna)
    {
        toggleDouble.value = false;
        toggleTicket.value = false;
        if ((LobbyManager.Instance.tourna.bOptionType & 4) == 4)
        {
            toggleDouble.gameObject.SetActive(true);
            toggleDouble.enabled = true;
            labelDoubleBuyin.text = "Double buy-in :  " + GameManager.Instance.ToStringMoney(LobbyManager.Instance.tourna.dwBuyin*2, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        else
        {
            toggleDouble.gameObject.SetActive(false);
        }

        toggleTicket.gameObject.SetActive(false);
        labelFee.text = "Buy-in Chips : " +
                GameManager.Instance.ToStringMoney(LobbyManager.Instance.tourna.dwBuyin, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) +
                " + (" + GameManager.Instance.ToStringMoney(LobbyManager.Instance.tourna.dwFee, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + ")";

        if (LobbyManager.Instance.iTicketCnt > 0)
        {
            toggleTicket.gameObject.SetActive(true);
            labelTicket.text += LobbyManager.Instance.iTicketCnt; 
        }

        if (LobbyManager.Instance.tourna.bBuyinType == 2)
        {
            toggleTicket.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Type codes are 1 for plain, 2 for double, 3 for ticket and 4 for ticket with double;
    /// UnregistPop uses 6. An empty password is always sent.
    /// </summary>
    public void Registration()
    {
        LMCS_TLRegistrationReq request = new LMCS_TLRegistrationReq();
        request.nTournamentNo = LobbyManager.Instance.tourna.nTournamentNo;
        if (toggleTicket.value == true)
        {
            if (toggleDouble.value == true)
            {
                request.bRegistrationType = 4;
            }
            else
            {
                request.bRegistrationType = 3;
            }
        }
        else
        {
            if (toggleDouble.value == true)
            {
                request.bRegistrationType = 2;
            }
            else
            {
                request.bRegistrationType = 1;
            }
        }

        Debug.Log("Robin Ticket Test _+__________________________________________________0 : " + toggleTicket.value);
        Debug.Log("Robin Ticket Test ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ 1 : " + request.bRegistrationType);

        request.szBuyinPassword = string.Empty;
        NetworkManager.SendPacketToLobby(request);
        myTrans.gameObject.SetActive(false);
    }
    
    public void GotoJoin()
    {
        // The join target and the game-server address are stored in DataHelper before connecting.
        // Each of the four dwServerIp entries becomes one dotted part of the address.
        DataHelper.Instance().Overwrite<TargetGameTable>(new TargetGameTable(0, 0, TargetGameTable.eJoinType.ROOM_CONNECT_TOURNAMENT, LobbyManager.Instance.tourna.nTournamentNo));
        string ip = string.Format("{0}.{1}.{2}.{3}", LobbyManager.Instance.gsinfo.dwServerIp[0], LobbyManager.Instance.gsinfo.dwServerIp[1], LobbyManager.Instance.gsinfo.dwServerIp[2], LobbyManager.Instance.gsinfo.dwServerIp[3]);
        DataHelper.Instance().Overwrite<GSInfo>(new GSInfo(ip, LobbyManager.Instance.gsinfo.wPort));
        NetworkManager.ConnectToGame(ip, LobbyManager.Instance.gsinfo.wPort);
    }
}

/// <summary>
/// bBuyinType bit 2 triggers the ticket query in RegistPop, and bOptionType bit 4 enables double
/// buy-in in SetRegistPop.
/// </summary>
public struct Tourna
{
    public uint dwBuyin;
    public uint uAddonChips;
    public int nTournamentNo;
    public byte bBuyinType;
    public byte bOptionType;
    public uint dwFee;

    public Tourna(
        uint _dwBuyin,
        uint _uAddonChip,
        int _nTournamentNo,
        byte _bBuyinType,
        byte _bOptionType,
        uint _dwFee
        )
    {
        dwBuyin = _dwBuyin;
        uAddonChips = _uAddonChip;
        nTournamentNo = _nTournamentNo;
        bBuyinType = _bBuyinType;
        bOptionType = _bOptionType;
        dwFee = _dwFee;
    }
}
