/*
 * A message popup whose buttons are chosen by a bit mask. SetUp shows the buttons the flags select
 * and sets the text. The OK and cancel handlers store which button was pressed in closingOption
 * before closing.
 */
using UnityEngine;

public class CPopMessage : CPopupBase
{
	/// <summary>
	/// Flags combine with |; trsButtons holds close, OK, cancel and buy at indices 0 to 3.
	/// </summary>
	public const int BTN_CLOSE = 0x0001;
    public const int BTN_OK = 0x0002;
    public const int BTN_CANCEL = 0x0004;
    public const int BTN_BUY = 0x0008;
    public const int BTN_NONE = 0x0010;
    public Transform[] trsButtons;
    public SysFontText txtMessage;

	public void SetUp( int btnFlag, string message, int fontsize = 0 ) {
		if( (btnFlag & CPopMessage.BTN_CLOSE) == CPopMessage.BTN_CLOSE ) {
			trsButtons[0].gameObject.SetActive (true);
		}

        // Only an exact BTN_OK centres the OK button. BTN_OK with any other flag, such as
        // BTN_OK|BTN_CLOSE, takes the else branch and keeps OK at its prefab position.
        if(btnFlag == CPopMessage.BTN_OK)
        {
            // 확인만
            trsButtons[1].localPosition = new Vector3(0, trsButtons[1].localPosition.y, trsButtons[1].localPosition.z);
            trsButtons[1].gameObject.SetActive(true);
        }
        else
        {
            // 두개
		    if( (btnFlag & CPopMessage.BTN_OK) == CPopMessage.BTN_OK ) {
			    trsButtons[1].gameObject.SetActive (true);
		    }

            // 구매하기
		    if( (btnFlag & CPopMessage.BTN_BUY) == CPopMessage.BTN_BUY ) {
			    trsButtons[3].gameObject.SetActive (true);
		    }

            // 취소
		    if( (btnFlag & CPopMessage.BTN_CANCEL) == CPopMessage.BTN_CANCEL ) {
			    trsButtons[2].gameObject.SetActive (true);
		    }
        }


		// BTN_NONE is handled after the other flags and passes -1 to setTranActiveInArr for the
		// whole button array.
		if( (btnFlag & CPopMessage.BTN_NONE) == CPopMessage.BTN_NONE ){
			N_Utils.setTranActiveInArr(trsButtons, -1);
		}
        // Zero keeps the prefab font size.
        if (fontsize > 0)
        {
            txtMessage.FontSize = fontsize;
        }

		txtMessage.Text = message;
	}

	public void OnClickBtnOk(){
		// closingOption is 1 for OK and 2 for cancel.
		closingOption = 1;
		Close();
	}

	public void OnClickBtnCancel(){		
		closingOption = 2;
		Close();
	}
}
