/*
 * Fills one buddy list row from an MS_BuddyInfo: text labels, one visible action button and an
 * avatar image that loads asynchronously. SetBuddyLabel hides every button, picks one by the
 * buddy's position and by whether the row is the local user, and wires that button's click to
 * SendGCM. bMy persists across calls, so after this component has shown the local user, later
 * AT_BUDDY rows show button 0 instead of button 2. SendGCM and MessageSend read back the name
 * label and iJoinNo set here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SetBuddy : MonoBehaviour {

	[SerializeField]	private UILabel			uiIndex;
	public 				Material				uiProfile;
	[SerializeField]	private UILabel 		uiLevel;
	[SerializeField]	private UILabel 		uiName;
	[SerializeField]	private UILabel 		uiPlayrate;
	[SerializeField]	private UILabel 		uiMoney;
	public Texture2D testImage;
	public UITexture	uiMyProfile;

	[SerializeField]	protected GameObject[]	goButton;
	[SerializeField]	protected GameObject	goMessage;
	private bool		bMy					=	false;

	public int iJoinNo;

	/// <summary>
	/// Shows the shared loading texture first, and the avatar replaces it when the callback
	/// succeeds. A non-square image keeps its aspect ratio by scaling its shorter side against 74
	/// pixels. For example, a 100x200 image gets a width of 74*100/200 = 37.
	/// </summary>
	private IEnumerator LoadPortrait( int userNo )
	{
        uiMyProfile.mainTexture = AssignManager.Instance.textureLoad;
		AndroidManager.Instance.mgasclient.CasinoLoadAvatar ( WWW.EscapeURL(userNo.ToString()), delegate( MGASClient.RESULT result, string text, Texture2D texture) {
			if ((result == MGASClient.RESULT.SUCCESS) && (!texture.isBogus()))
			{
				try
				{
					// Image 처리...(임시)
					uiMyProfile.mainTexture = texture;
					if (texture.width != 0 && texture.height != 0 && texture.width != texture.height)
					{
						if (texture.height > texture.width)
							uiMyProfile.width = (72 + 2) * texture.width / texture.height;
						else
							uiMyProfile.height = texture.height * (72 + 2) / texture.width;
					}
				}
				catch(System.Exception e)
				{ Debug.LogException(e); }
			}
		} );
		yield return 0;
	}
	public void SetBuddyLabel( object obj)
	{
		// Hiding all the buttons first leaves only the ones chosen below active.
		for( int i = 0; i < goButton.Length; i++ )
		{
			goButton[i].SetActive(false);
		}

		if (obj is MS_BuddyInfo)
		{
			MS_BuddyInfo buddyinfo = obj as MS_BuddyInfo;

			uiIndex.text			= buddyinfo.bIndex.ToString();
			uiLevel.text			= string.Format ("Lv.{0}", buddyinfo.bUserLevel);
			uiName.text				= buddyinfo.osNickName;
			uiPlayrate.text			= string.Format ("{0}", buddyinfo.bWinningRateHoldem+" %");
			uiMoney.text			= GameManager.Instance.ToStringFPPoint(buddyinfo.n64FP);
			iJoinNo = buddyinfo.nUserNo;

			int iButtonIndex = 0;
			
			// Index 2 applies to other users' rows, and index 0 applies once bMy is set.
			if(buddyinfo.bPosition == (int)E_TO_ASSIGN_BUDDY.AT_BUDDY)
			{
                if (!bMy)
                {
                    if (goButton[2])
                        goButton[2].SetActive(true);

                    iButtonIndex = 2;
                }
                else
                {
                    iButtonIndex = 0;
                    if (goButton[0])
                        goButton[0].SetActive(true);
                }
			}
			else
			{
				iButtonIndex = 3;
				if (goButton[3])
				{
					goButton[3].SetActive(true);
					
					EventDelegate.Add ( goButton[3].GetComponent<UIButton>().onClick, ButtonManager.Instance.OnLobbyButton );
				}
			}

			// For the local user's own row, buttons 0, 2 and 3 are hidden and button 1 becomes the
			// chosen button.
			if(GlobalData.g_iUSN == buddyinfo.nUserNo)
			{
				if (goButton[0])
					goButton[0].SetActive(false);
				
				if (goButton[1])
				{
					EventDelegate.Add ( goButton[1].GetComponent<UIButton>().onClick, ButtonManager.Instance.OnLobbyButton );
				}

				if (goButton[2])
					goButton[2].SetActive(false);

				if (goButton[3])
					goButton[3].SetActive(false);

				iButtonIndex = 1;
				bMy = true;
				LobbyManager.Instance.bMyRank = true;
			}

			if( goButton[iButtonIndex])
			{
				goButton[iButtonIndex].SetActive(true);

				EventDelegate.Add ( goButton[iButtonIndex].GetComponent<UIButton>().onClick, SendGCM );
			}

			
			StartCoroutine("LoadPortrait",buddyinfo.nUserNo);
		}
	
	}

	public void SendGCM()
	{
		// Both values are stored on LobbyManager before ButtonManager.SendGCM runs.
		LobbyManager.Instance.sendTarget = uiName.text;
		LobbyManager.Instance.sendUser = iJoinNo;

		ButtonManager.Instance.SendGCM ();
	}

	public void MessageSend()
	{
		Debug.Log ("Robin Message Button Click Test : " + iJoinNo);
		PopupManager.Instance.CreatePopup_SendMessage (uiName.text, iJoinNo, false);
	}
}
