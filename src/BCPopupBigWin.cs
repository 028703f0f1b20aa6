/*
 * Shows a result popup for a big win, a jackpot, a player level-up or a per-game level-up. It
 * picks a title and a body panel by type and fills in the money, level and bonus labels. SetInfo
 * stores the type and the win amount, and SendParentEvent later reads both to tell the
 * achievement, network and popup managers which popup closed. A timer started in Start closes the
 * popup after seven seconds unless the share button stops it first. Every close ends with the
 * popup asking PopupManager to remove its own GameObject.
 */
using UnityEngine;
using System.Collections;

public class BCPopupBigWin : MonoBehaviour {

	protected Transform 	myTrans;

	[SerializeField]
	private GameObject[] 	goTitle;
	[SerializeField]
	private UIButton 		btnShare;

	public	GameObject[]	bodyObjs;

	private long			lWinMoney;
	public	string			strBigWinMoney;

	public string			szShareKey = string.Empty;

	/// <summary>
	/// The values start at 1, and both SetInfo and SendParentEvent branch on each member.
	/// </summary>
	public enum ePopType
	{
		eType_Levelup = 1,
		eType_Jackpot = 2,
		eType_Bigwin = 3,
		eType_GameLevelUp = 4,
		eType_LevelupByReward = 5,
	}

	public ePopType		_eType = ePopType.eType_Bigwin;

	// Use this for initialization
	void Start () 
	{
		// The coroutine is started by name so that StopCoroutine("AutoTimeClose") in OnClickShare
		// can cancel it, because Unity only stops a coroutine by name when it was started by name.
		StartCoroutine("AutoTimeClose");

    }

	void Awake()
	{
		// The transform is cached for SendParentEvent, which closes the popup by passing this
		// GameObject to PopupManager.
		myTrans = this.transform;
	}

	IEnumerator AutoTimeClose()
	{
		yield return new WaitForSeconds(7.0f);

		// The timeout uses the same close path as the close button, so it also sends the manager
		// notifications for the stored type.
		OnClickClose();
	}

	public void SetInfo( ePopType eType, long lWinMoney, long lBonusMoney, long nFriendCnt, string strKey, ushort wLevel = 0, long n64Exp = 0)
	{
		Debug.Log("Big Win Pop type " + eType);

		_eType = eType;

		szShareKey = strKey;

        // The title index follows the type: Bigwin 0, Jackpot 1, both level-ups 2, game level-up
        // 3. Bigwin and Jackpot share body 0, both level-up kinds use body 1 and game level-up
        // uses body 2. Every label lookup after the switch goes through the chosen body.
        Transform body = null;
        switch(eType)
        {
            case ePopType.eType_Bigwin :
			    goTitle[0].SetActive (true);
			    bodyObjs[0].SetActive(true);
			    
				body = bodyObjs[0].transform;

                break;
               
            case ePopType.eType_Jackpot :
			    goTitle[1].SetActive (true);
			    bodyObjs[0].SetActive(true);
			    body = bodyObjs[0].transform; 

                break;
                   
            case ePopType.eType_Levelup :
                case ePopType.eType_LevelupByReward:

			    goTitle[2].SetActive (true);
			    bodyObjs[1].SetActive(true);
			    
				body = bodyObjs[1].transform;

			    body.Find("level").GetComponent<UILabel>().text = wLevel.ToString();

			    Debug.Log("pck.nExtraData ############ " + wLevel);

                break ;
                
            case ePopType.eType_GameLevelUp : 
			    goTitle[3].SetActive (true);
			    bodyObjs[2].SetActive(true);

			    body = bodyObjs[2].transform;
                
                // The sprite names the game the level belongs to, chosen from the current scene.
                // In any scene not listed, the sprite keeps its prefab name.
                UISprite gameName = body.Find("gameName").GetComponent<UISprite>();

                if(SceneManager.Instance._eSceneState == SceneManager.eScene.ClassicSlot)
                    gameName.spriteName = "popup_level_classicSlot";
                else if(SceneManager.Instance._eSceneState == SceneManager.eScene.SLGame)
                    gameName.spriteName = "popup_level_heroSlot";
                else if(SceneManager.Instance._eSceneState == SceneManager.eScene.SocialSlot)
                    gameName.spriteName = "popup_level_vegasSlot";
                else if(SceneManager.Instance._eSceneState == SceneManager.eScene.pangSlot)
                    gameName.spriteName = "popup_level_pangpangSlot";
                else if(SceneManager.Instance._eSceneState == SceneManager.eScene.HGame)
                    gameName.spriteName = "popup_level_holdem";
                else if(SceneManager.Instance._eSceneState == SceneManager.eScene.BCGame)
                    gameName.spriteName = "popup_level_baccarat";
                else if(SceneManager.Instance._eSceneState == SceneManager.eScene.Sicbo)
                    gameName.spriteName = "popup_level_sicbo";

                gameName.MakePixelPerfect();

                body.Find("level").GetComponent<UILabel>().text = wLevel.ToString();
                // Integer division shows whole thousands, so an n64Exp of 25500 gives "EXP 25 ".
                body.Find("expBonus").GetComponent<UILabel>().text = string.Format("EXP {0:N0} ", n64Exp / 1000);

                break;
        }

        
		this.lWinMoney = lWinMoney;
		// N0 adds group separators and no decimals, so 1234567 becomes "$1,234,567" under a
		// comma-grouping culture.
		strBigWinMoney = string.Format("${0:N0}", lWinMoney / 1);
		
        body.Find("BonusLabel").GetComponent<UILabel>().text = strBigWinMoney;
        
        // nFriendCnt / 100 is integer division, so 250 shows as 2.
        body.Find("shareBonusLabel").GetComponent<UILabel>().text = string.Format("${0:N0} X {1} VIP bonus", lBonusMoney / 1, nFriendCnt / 100);

		// For guests, the share button under the active body is disabled but stays visible.
		if(LobbyManager.Instance.bGuest)
		{
            body.Find("btnShare").GetComponent<UIButton>().isEnabled = false;
			Debug.Log("btnShare false ############ ");
		}

		Debug.Log("Big win pop set End ########### ");
	}
	
	public void OnClickShare()
	{
		StopCoroutine("AutoTimeClose");

		// This disables whichever button sent the click. Because the timer was stopped just
		// before, the popup no longer closes on its own.
		UIButton.current.isEnabled = false;
	}

	public void OnClickClose()
	{
        Debug.Log("OnClickClose");
		SendParentEvent ();
	}

	void SendParentEvent()
	{
		// Each type reports its own close to the achievement manager, and any value not listed
		// falls through to the Bigwin notice.
		if (_eType == ePopType.eType_Bigwin) 
		{
			N_AchieveManager.Instance.OnCloseBigWin();
		}
		else if (_eType == ePopType.eType_Jackpot) 
		{
			N_AchieveManager.Instance.OnCloseJackpot();
		}
		else if (_eType == ePopType.eType_Levelup) 
		{
			// Both level-up kinds send an account draw for the stored win amount and notify the
			// achievement manager only outside the casino lobby. They show the game-open popup in
			// every scene.
			if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
			{
				NetworkManager.instance.sendPacketAccountDraw(lWinMoney);
				N_AchieveManager.Instance.OnCloseLevelUp();
			}
			
			PopupManager.Instance.showGameOpenPop();
			
		}
		else if (_eType == ePopType.eType_GameLevelUp) {
			
			N_AchieveManager.Instance.OnCloseGLevelUp();
			
		}
        else if (_eType == ePopType.eType_LevelupByReward) 
        {
            if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
            {
                NetworkManager.instance.sendPacketAccountDraw(lWinMoney);
                N_AchieveManager.Instance.OnCloseLevelUpByReward(lWinMoney);
            }

            PopupManager.Instance.showGameOpenPop();

        }
        else
        {
			N_AchieveManager.Instance.OnCloseBigWin();
		}

		// This runs last for every type, after the manager calls above.
		PopupManager.Instance.ClosePanelPopup(myTrans.gameObject);
	}

	
}
