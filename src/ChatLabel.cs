/*
 * Sends the chat input as a game packet when the player holds a seat, then clears and deselects
 * the input either way.
 */
using UnityEngine;
using System;

public class ChatLabel : MonoBehaviour
{
    public UIInput _input;

    void Start()
    {
        // Keeps the input field of the on-screen keyboard visible while typing.
        UnityEngine.TouchScreenKeyboard.hideInput = false;
    }

    public void OnSubmit()
    {
        SByte cSeat = GlobalData.g_bMySeat;

        // 내자리 일때만
        if( cSeat >= 0 )
        {
            // NGUI markup symbols are stripped before the empty check, so a message made only of
            // markup is not sent.
            String sMsg = NGUIText.StripSymbols( _input.value );
            if (!string.IsNullOrEmpty(sMsg))
            {
                MPBT_MSG Msg = new MPBT_MSG();

                Msg.HWord = FPPacket.HPD_SYS;	   /*! 명령코드 대분류 */
                Msg.LWord = FPPacket.MPBT_MSG_TAG;	/*! 명령코드 소분류 */
                Msg.bType = 0x01;	/*! 메세지 타입 */
                Msg.cSeat = GlobalData.g_bMySeat;		/*! 송신자 좌석 번호 */
                Msg.bPlatform = 3;   /*! 모바일 웹 */
                Msg.bSiteKey = 8; /*! 재팬 */
                Msg.pMsg = sMsg;   /*! 메세지 */

                Debug.Log("SendChatMsg Seat:" + Msg.cSeat + " string:" + Msg.pMsg);
                NetworkManager.SendPacketToGame(Msg);
            }
        }

        // Reset UI
        _input.value = string.Empty;
        _input.isSelected = false;
    }

    void OnClick()
    {
    }
}
