/*
 * Controls the buttons for one seat and follows the seat's transform each frame. It shows the sit
 * button, the invite button or a reservation mark, never the sit and invite buttons together. When
 * clicked, it sends a sit-down request for its seat.
 */
using UnityEngine;

public class SitButton : MonoBehaviour {
	public GameObject	_objBtnSit;
	public GameObject	_objBtnInvite;
	public GameObject	_objReservation;

	private TweenPosition _tpPos;
	
	private byte	_cSeat;
	
	public byte	cSeat { set { this._cSeat = value; } }

    Transform myTrans;
    public Transform userSeatTran;
	
	void Awake () {
        myTrans = this.transform;
		_tpPos = GetComponent<TweenPosition>();
	}
	
	void Start () {
	}
	
	void Update()
	{
        if( userSeatTran ){
            myTrans.localPosition = userSeatTran.localPosition;
        }
	}
	
	public void SetServerSeat( Vector3 pos ) {
		Debug.Log("SitButton::SetServerSeat Pos:"+pos.ToString());
	}
	
	public void Show( bool isSitBtn ) {
		if( isSitBtn ) {
			_objBtnSit.SetActive(true);
			_objBtnInvite.SetActive(false);
		} else {
			_objBtnSit.SetActive(false);
			//2013.10.10 guide 
			if( LobbyManager.Instance.bGuest ){
				_objBtnInvite.SetActive( false );
			}
			else{
				_objBtnInvite.SetActive(true);
			}
			
		}
		_objReservation.SetActive(false);
	}
	
	
	public void Hide() {
		_objBtnSit.SetActive(false);
		_objReservation.SetActive(false);
		_objBtnInvite.SetActive(false);
	}
	
	public void ShowReservation() {
		// Stops the position tween so the reservation mark stays in place.
		_tpPos.enabled = false;
		_objReservation.SetActive(true);
		_objBtnSit.SetActive(false);
		_objBtnInvite.SetActive(false);
	}

	public void OnInviteButtonClick() {
		CPopupManager.Instance.ShowGameInvitation();
    }

	public void OnSitButtonClick() {

		// When the join state is 1, an error is raised on the open scene instead of sending the
		// request.
		if( AssignManager.Instance.iJoinState == 1 ){
			SceneManager.Instance.goOpenScene.SendMessage( "OnSysError", 8u );
			return;
		}
		
        MPCS_SitDownReq _packet = new MPCS_SitDownReq();
        _packet.HWord = FPPacket_R.HPD_PLAY_R;
        _packet.LWord = FPPacket_R.MPCS_SITDOWN_REQ_TAG;
        _packet.bType = (byte)EventInfo.eSatTableType.REQ_SAT_DOWN;
		_packet.bAutoSitdownType = (byte)EventInfo.eExecSitDownType.REQ_NORMAL_USER;
        // The stored seat byte is sent as a signed byte.
        _packet.cSeat = (sbyte)_cSeat;
		
		NetworkManager.SendPacketToGame( _packet );
	}
}
