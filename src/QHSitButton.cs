/*
 * Controls a seat-level button that shows either a Sit control or an Invite control, and keeps its
 * position matched to a linked seat transform every frame. Clicking Sit sends a sit-down request
 * for this button's seat with the max buy-in auto type, unless the join state is 1. In that case
 * it reports a sign-out system error to the open scene instead. Clicking Invite opens the game
 * invitation popup, or sends guest users to a different path.
 */
using UnityEngine;

public class QHSitButton : MonoBehaviour {

    #region Memeber
    private byte _cSeat;
    private Transform myTrans;

    public GameObject _objBtnSit;
    public GameObject _objBtnInvite;
    public Transform userSeatTran;

    /// <summary>
    /// Write-only. It sets the seat number that OnSitButtonClick sends.
    /// </summary>
    public byte cSeat { set { _cSeat = value; } }
    #endregion

    #region Member Function
    void Awake()
    {
        myTrans = transform;
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Copies the seat's localPosition, which only lines the two up if they share the same
        // parent space.
        if (userSeatTran)
        {
            myTrans.localPosition = userSeatTran.localPosition;
        }
    }
    #endregion

    #region Member function
    /// <summary>
    /// Only logs the position; it changes nothing.
    /// </summary>
    public void SetServerSeat(Vector3 pos)
    {
        Debug.Log("QHSitButton::SetServerSeat Pos:" + pos.ToString());
    }

    /// <summary>
    /// The two buttons are exclusive: exactly one is active after this call.
    /// </summary>
    public void Show(bool isSitBtn)
    {
        if (isSitBtn)
        {
            _objBtnSit.SetActive(true);
            _objBtnInvite.SetActive(false);
        }
        else
        {
            _objBtnSit.SetActive(false);
            _objBtnInvite.SetActive(true);
        }
    }

    public void Hide()
    {
        _objBtnSit.SetActive(false);
        _objBtnInvite.SetActive(false);
    }


    public void OnInviteButtonClick()
    {
        if (LobbyManager.Instance.bGuest)
        {
            ButtonManager.Instance.GeustPeristalsis();
            return;
        }
        CPopupManager.Instance.ShowGameInvitation();
    }

    public void OnSitButtonClick()
    {
        // Join state 1 blocks sitting; the error is sent through SendMessage to the open scene's
        // OnSysError handler, and no packet goes out.
        if(AssignManager.Instance.iJoinState == 1)
        {
            SceneManager.Instance.goOpenScene.SendMessage("OnSysError", (uint)PACKET_ERRORCODE.SYS_ERR_SIGNOUT_DONTDOTHIS);
            return;
        }

        //sitdown specified seat
        var sitPacket = new MPCS_SitDownReq
        {
            HWord = FPPacket_R.HPD_PLAY_R,
            LWord = FPPacket_R.MPCS_SITDOWN_REQ_TAG,
            bType = (byte)SIT_DOWN_TYPE.DOWN_GAMEPLAY,
            bAutoSitdownType = (byte)BUYIN_TYPE.MAX_BUYIN,
            cSeat = (sbyte)_cSeat
        };
        // Only the request is sent here; the button itself does not change until other code acts
        // on the reply.
        NetworkManager.SendPacketToGame(sitPacket);
    }
    #endregion
}
