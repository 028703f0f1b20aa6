/*
 * Drives the lobby's blind-list popup. A caller passes the server's blind list (or JSON text) to
 * SetCasinoPop, which loads the title art once, shows the popup and starts a short scale tween
 * whose completion runs SetFinished. SetFinished fills one table row per blind entry, locks rows
 * by player level, picks a recommended row the player's balance can cover and moves the suited
 * marker onto it. The Play Now button then enters that row through playNow. findSuitedChannel
 * repeats the same recommendation rule without touching the UI, and OnEnable and OnDisable toggle
 * the lobby's input block while the popup is active.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using Spine.Unity;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class N_GameBlindList : MonoBehaviour {
    protected Transform myTrans;
    /// <summary>
    /// Rows of the list, indexed by the row number SetFinished derives from each entry's
    /// bBlindStep; game type 1 uses rows 0 to 5 and other types rows 0 to 3, so the list must hold
    /// at least that many.
    /// </summary>
    public List<GameObject> lCommonTable = new List<GameObject>();
    public List<GameObject> lSlotTable = new List<GameObject>();
    public GameObject objRoomListPopup;
    public GameObject objAlphaCollision;

	public tk2dSprite spriteMoney;
    public tk2dTextMesh labelRate;
    public tk2dTextMesh labelBiggest;
	
	private GameObject goTitle;
	
	public GameObject goHero;
    public GameObject goHighScorePanel;
	public GameObject goRanking;
	public GameObject[] goRankingPanel;
	
	public tk2dSprite spriteRecommand;
	
	public tk2dTextMesh gameLvLabel;
	public tk2dTextMesh gameExpLabel;
	
	public EaseType testType = EaseType.EaseInOutBounce;
	
	private JSONNode tableListNode ;
	
	/// <summary>
	/// Children of the loaded title object and their Spine animations, filled on the first
	/// SetCasinoPop call; setBlindTitle only ever uses index 0.
	/// </summary>
	private Transform[] blindTrs;
	private SkeletonAnimation[] blindAni;
	
	/// <summary>
	/// Last server list passed to SetCasinoPop; SetFinished returns at once while it is null.
	/// </summary>
	private LMSC_M_BLINDLIST_GET_RES blindList;
	
	public tk2dUIItem playNowBt;
	
	public Transform suited;
	
	public tk2dClippedSprite lvGage;
	
	public GameObject socialBonusLabel;
	
	/// <summary>
	/// Backing value of PlayedChannel, starting at 2; the property setter folds 5 and 6 onto 1 and
	/// 4.
	/// </summary>
	public static int _PlayedChannel = 2;
	
	/// <summary>
	/// Row index in lCommonTable that playNow enters; it stays 0 until SetFinished first runs.
	/// </summary>
	private int _iRecommend;
	
    void Start()
    {
        myTrans = transform;

        // Shifts bg_black by -0.001 on z from its set position; Unity runs Start once per
        // component, so the shift is applied only once.
        Transform t = myTrans.Find("PopupGameList/bg_black");

        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, t.localPosition.z - .001f);
   }

    public static int PlayedChannel {
		get {
			return _PlayedChannel;
		}
		set {
			_PlayedChannel = value;

			if(_PlayedChannel == 5)
				_PlayedChannel = 1;
			else if(_PlayedChannel == 6)
				_PlayedChannel = 4;
		}
	}
	
    /// <summary>
    /// Restores the lobby's base UI at once, then shrinks the popup to 0.1 scale over 0.2 seconds;
    /// the object is deactivated only when the shrink ends, which in turn runs OnDisable.
    /// SetCasinoPop sets the scale back to one before the next showing.
    /// </summary>
    public void ClosePop(){
		N_LobbyManager script = FindObjectOfType<N_LobbyManager>() as N_LobbyManager; 
		script.baseUIChanged();
		
		HotweenAnimation.ScaleTo (objRoomListPopup.transform, new Vector3(.1f, .1f, .1f), 0, .2f, EaseType.Linear, ClosePopScaleComplete);
	}
	public void ClosePopScaleComplete()
	{
		Debug.Log("ClosePopScaleComplete");
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Gives the first row its own NGUI panel at depth 806 so it is drawn as a separate layer.
	/// </summary>
	public void SetTutorialPanel() {
		
		Debug.Log("SetCasinoRoom::SetTutorialPanel");
		UIPanel panel = lCommonTable[0].AddComponent<UIPanel>();
		panel.depth = 806;
	}
	
	/// <summary>
	/// Same flow as the other overload, but it parses the text into tableListNode instead of
	/// storing a blind list. SetFinished, run when the tween ends, reads the blindList field, so it
	/// works from whatever list an earlier call stored, or returns at once if none was stored.
	/// </summary>
	public void SetCasinoPop(string tableListData) 
    {
		// The title art is loaded from the asset bundle once and reused on later openings.
		if(goTitle == null)
		{
			goTitle = AndroidManager.Instance.bundleManager.Load("lobby/blindListTitle");
			goTitle.transform.parent = transform.Find("PopupGameList/title");
			goTitle.transform.localPosition = Vector3.zero;
		}
		// The first call caches every title child and its animation; later calls hide them all so
		// setBlindTitle can show only the one it picks.
		if(blindTrs == null)
		{
			blindTrs = new Transform[goTitle.transform.childCount];
			blindAni = new SkeletonAnimation[blindTrs.Length];
			for(int i = 0; i < blindTrs.Length; ++i)
			{
				blindTrs[i] = goTitle.transform.GetChild (i);
				blindAni[i] = blindTrs[i].GetComponent<SkeletonAnimation>();
			}
		}
		else
		{
			for(int i = 0; i < blindTrs.Length; ++i)
			{
				blindTrs[i].gameObject.SetActive(false);
			}
		}
		// Switches the lobby to its base UI before the popup appears; ClosePop later calls
		// baseUIChanged.
		N_LobbyManager script = FindObjectOfType<N_LobbyManager>() as N_LobbyManager; 
		script.setBaseUI();
		
		tableListNode = JSON.Parse ( tableListData );

        // Tweening from one to one leaves the size unchanged, so the 0.1 second tween acts as a
        // short delay whose OnComplete runs SetFinished. Setting the scale to one first also
        // clears the 0.1 scale that ClosePop leaves behind.
        objRoomListPopup.transform.localScale = Vector3.one;

        TweenParms popupTwnPms = new TweenParms();
        popupTwnPms.Prop("localScale", new Vector3(1, 1, 1));
        popupTwnPms.Ease(EaseType.Linear);
        popupTwnPms.OnComplete(SetFinished);
        HOTween.To(objRoomListPopup.transform, 0.1f, popupTwnPms);
        HOTween.Play();
		
		setBlindTitle();
    }
	
	/// <summary>
	/// Shows the first title child and plays the Spine animation named for the current game type,
	/// restarting it with Reset. Types 1 and 2 switch spriteMoney to the blind icon, type 13 leaves
	/// it unchanged, and every other listed type uses the min/max icon. On a reopening, an unlisted
	/// type shows no title, because SetCasinoPop has hidden all children.
	/// </summary>
	private void setBlindTitle()
	{
		switch(LobbyManager.Instance.bGameType)
        {
            case 1:	 // Texas Holdem
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "holdem";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_blind");
                break;
            case 2: // QuickHoldem
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "quickholdem";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_blind");
                break;
            case 51: // Baccarat
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "baccarat";
				blindAni[0].Reset ();
                spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 52: // Heroslots
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "heroslot";
				blindAni[0].Reset ();
                spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 62: // Slots
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "classicslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 63: // Vegas
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "vegas";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 11:    //Sicbo
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "sicbo";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 14:    //Roulette
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "roulette";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 64:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "pangpangslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
			case 65:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "eq";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 66:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "pirate";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 67:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "wildwestslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 68:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "galaxygate";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 69:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "candybreak";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 70:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "tort";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 71:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "bbslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 72:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "maya";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
            case 73:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "dfslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
			case 74:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "gdslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
			case 12:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "blackjack";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
			case 13:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "socialbingo";
				blindAni[0].Reset ();
                break;
			case 75:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "wjslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
			case 76:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "jwslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
			case 77:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "slugger";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
			case 78:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "jack";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;	
			case 79:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "seaslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;	
			case 80:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "wa";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;	
			case 81:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "pandaslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;	
			case 82:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "aliceslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
			case 83:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "fengshenbang";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
			case 84:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "cosmic";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;	
			case 85:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "derbyslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;	
			case 86:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "zeusslot";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;	
			case 87:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "kitties";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;	
			case 88:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "blazing";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;	
			case 15:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "video";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;	
			case 89:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "sollevia";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;
			case 90:
                blindTrs[0].gameObject.SetActive(true);
				blindAni[0].AnimationName = "fortune";
				blindAni[0].Reset ();
				spriteMoney.spriteId = spriteMoney.GetSpriteIdByName("gamelist_minMax");
                break;	
        }
	}
	
	/// <summary>
	/// Title loading and base-UI steps match the string overload; this one also keeps the list for
	/// SetFinished.
	/// </summary>
	public void SetCasinoPop(LMSC_M_BLINDLIST_GET_RES blindList) 
    {
		if(goTitle == null)
		{
			goTitle = AndroidManager.Instance.bundleManager.Load("lobby/blindListTitle");
			goTitle.transform.parent = transform.Find("PopupGameList/title");
			goTitle.transform.localPosition = Vector3.zero;
		}
		if(blindTrs == null)
		{
			blindTrs = new Transform[goTitle.transform.childCount];
			blindAni = new SkeletonAnimation[blindTrs.Length];
			for(int i = 0; i < blindTrs.Length; ++i)
			{
				blindTrs[i] = goTitle.transform.GetChild (i);
				blindAni[i] = blindTrs[i].GetComponent<SkeletonAnimation>();
			}
		}
		else
		{
			for(int i = 0; i < blindTrs.Length; ++i)
			{
				blindTrs[i].gameObject.SetActive(false);
			}
		}
		N_LobbyManager script = FindObjectOfType<N_LobbyManager>() as N_LobbyManager; 
		script.setBaseUI();
		// Must be stored before the tween starts, because SetFinished reads this field when the
		// tween completes.
		this.blindList = blindList;

        objRoomListPopup.transform.localScale = Vector3.one;

        TweenParms popupTwnPms = new TweenParms();
        popupTwnPms.Prop("localScale", new Vector3(1, 1, 1));
        popupTwnPms.Ease(EaseType.Linear);
        popupTwnPms.OnComplete(SetFinished);
        HOTween.To(objRoomListPopup.transform, 0.1f, popupTwnPms);
        HOTween.Play();
		
		setBlindTitle();
    }
	
	/// <summary>
	/// Every assignment is logged, so the recommendation's changes during SetFinished can be traced
	/// in the console.
	/// </summary>
	private int iRecommend
	{
		get{return _iRecommend;}
		set{
			_iRecommend = value;
			
			Debug.Log ("_iRecommend set " + _iRecommend);
		}
	}
	
	/// <summary>
	/// Runs when the opening tween ends. It returns without touching the rows or the Play Now
	/// button when no list is stored or the list is empty. Otherwise it fills the level display,
	/// then one row per entry, then picks, caps and marks the recommended row, and finally wires
	/// Play Now to playNow.
	/// </summary>
	private void SetFinished()
	{
		if(blindList != null)
		{
				int nChannelCnt = blindList.rBlindInfo.Length;
			
			if(nChannelCnt <= 0)
				return;
			
			// Other game types always read exactly the first four entries, so their list needs at
			// least four.
			if(LobbyManager.Instance.bGameType != 1)
			{
				nChannelCnt = 4;
			}

			gameLvLabel.text = "" + blindList.wGameLevel;
			long currLevPoint = blindList.n64GameLevelPoint;
			long currLevMinPoint = blindList.n64StartPoint;
			long currLevMaxPoint = blindList.n64EndPoint;
			// Progress within the current level, shown in thousands with integer division: start
			// 10000, end 19999 and points 15000 give "5 / 10".
			gameExpLabel.text = (currLevPoint - currLevMinPoint)/1000 + " / " + (currLevMaxPoint - currLevMinPoint + 1)/1000;
			
			// The gauge's clip width is the same progress as a fraction from 0 to 1: 5000 / 9999,
			// about 0.5, in that example.
			lvGage.ClipRect = new Rect(0,0,(float)((double)(currLevPoint - currLevMinPoint) / (double)(currLevMaxPoint - currLevMinPoint)),1);
			
			Debug.Log ("nChannelCnt = " + nChannelCnt + "  GlobalData.g_lTotAccount " + GlobalData.g_lTotAccount);
			
			// -1 means no affordable row has been found yet; if it is still -1 after the loop, it
			// is handled below.
			iRecommend = -1;
			for (int i = 0; i < nChannelCnt; ++i) {
				int itemIndex;
				// For type 1, entry order and row order differ: entries 4 and 5 are shifted down
				// by 5 and 1 and the others use bBlindStep as is. With steps 1 to 6 in order,
				// entries 0 to 3 fill rows 1 to 4, entry 4 fills row 0 and entry 5 fills row 5.
				// Other types use bBlindStep - 1, so steps 1 to 4 fill rows 0 to 3.
				if(LobbyManager.Instance.bGameType == 1){
					if(i == 4){
						itemIndex = blindList.rBlindInfo[i].bBlindStep - 5;
					}
					else if(i == 5){
						itemIndex = blindList.rBlindInfo[i].bBlindStep - 1;
					}
					else{
						itemIndex = blindList.rBlindInfo[i].bBlindStep;
					}
				}
				else{
					itemIndex = blindList.rBlindInfo[i].bBlindStep - 1;
				}
				
				Debug.Log ("CommonTable.Count = " + lCommonTable.Count + " itemIndex = " + itemIndex + " blindList.rBlindInfo[" + i + "].bBlindStep " + blindList.rBlindInfo[i].bBlindStep);
				// Each filled row is reset to the plain background, so a suited highlight from an
				// earlier opening does not linger on it.
				tk2dSlicedSprite sprite = lCommonTable[itemIndex].transform.Find("bg").GetComponent<tk2dSlicedSprite>();
				sprite.spriteId = sprite.GetSpriteIdByName("gamelist_bar_bg_940");
				
				// DontRequireReceiver lets a row without a SetTargetTable handler pass silently
				// instead of logging an error.
				lCommonTable[itemIndex].SendMessage("SetTargetTable",
				                                    blindList.rBlindInfo[i],
				                                    SendMessageOptions.DontRequireReceiver);
				
				Debug.LogWarning("blindList.rBlindInfo[" + i + "].n64SuitedBuyIn : " + blindList.rBlindInfo[i].n64SuitedBuyIn);
				if(LobbyManager.Instance.bGameType == 1){
					if(i == 4){
						lCommonTable[0].SendMessage("SetTargetTable",
						                            blindList.rBlindInfo[i],
						                            SendMessageOptions.DontRequireReceiver);
						
						// Entry 4 sets the recommendation only if nothing affordable came before
						// it, while every other affordable entry overwrites it, so the last
						// affordable entry in loop order wins. Example: a balance of 5000 with
						// suited buy-ins of 1000, 4000, 20000 and 50000 in entries 0 to 3
						// recommends entry 1's row.
						if(iRecommend == -1 && blindList.rBlindInfo[4].n64SuitedBuyIn <= GlobalData.g_lTotAccount)
						{
							iRecommend = itemIndex;
						}
					}
					else if(i == 5){
						
						// Entry 5 is sent to row 5 by its loop position, not by itemIndex.
						lCommonTable[i].SendMessage("SetTargetTable",
						                            blindList.rBlindInfo[i],
						                            SendMessageOptions.DontRequireReceiver);
						
						if(blindList.rBlindInfo[i].n64SuitedBuyIn <= GlobalData.g_lTotAccount)
	                    {
	                        iRecommend = itemIndex;
	                    }
					}
					else{
						lCommonTable[itemIndex].SendMessage("SetTargetTable",
						                                    blindList.rBlindInfo[i],
						                                    SendMessageOptions.DontRequireReceiver);
						
						if(blindList.rBlindInfo[i].n64SuitedBuyIn <= GlobalData.g_lTotAccount)
	                    {
	                        iRecommend = itemIndex;
	                    }
					}
				}
				else{
					lCommonTable[itemIndex].SendMessage("SetTargetTable",
					                                    blindList.rBlindInfo[i],
					                                    SendMessageOptions.DontRequireReceiver);
					
					if(blindList.rBlindInfo[i].n64SuitedBuyIn <= GlobalData.g_lTotAccount)
                    {
                        iRecommend = itemIndex;
                    }
				}
				
				// Joining is locked by player level. For type 1, row 2 needs level 5, row 3 level
				// 8, and rows 4 and 5 level 10; for other types, rows 1, 2 and 3 need levels 5, 8
				// and 10. Every other filled row has its join button shown.
				if(LobbyManager.Instance.bGameType == 1){
					if(itemIndex == 2 && GlobalData.g_bLevel < 5){
						lCommonTable[itemIndex].GetComponent<N_GameBlindItem>().joinBt.gameObject.SetActive(false);
					}
					else if(itemIndex == 3 && GlobalData.g_bLevel < 8){
						lCommonTable[itemIndex].GetComponent<N_GameBlindItem>().joinBt.gameObject.SetActive(false);
					}
					else if(itemIndex == 4 && GlobalData.g_bLevel < 10){
						lCommonTable[itemIndex].GetComponent<N_GameBlindItem>().joinBt.gameObject.SetActive(false);
					}
					else if(itemIndex == 5 && GlobalData.g_bLevel < 10){
						lCommonTable[itemIndex].GetComponent<N_GameBlindItem>().joinBt.gameObject.SetActive(false);
					}
					else{
						lCommonTable[itemIndex].GetComponent<N_GameBlindItem>().joinBt.gameObject.SetActive(true);
					}
				}
				else{
					if(itemIndex == 1 && GlobalData.g_bLevel < 5){
						lCommonTable[itemIndex].GetComponent<N_GameBlindItem>().joinBt.gameObject.SetActive(false);
					}
					else if(itemIndex == 2 && GlobalData.g_bLevel < 8){
						lCommonTable[itemIndex].GetComponent<N_GameBlindItem>().joinBt.gameObject.SetActive(false);
					}
					else if(itemIndex == 3 && GlobalData.g_bLevel < 10){
						lCommonTable[itemIndex].GetComponent<N_GameBlindItem>().joinBt.gameObject.SetActive(false);
					}
					else{
						lCommonTable[itemIndex].GetComponent<N_GameBlindItem>().joinBt.gameObject.SetActive(true);
					}
				}
			}
		}
		else{
			return ;
		}

		// Caps the recommendation at the highest row the level can join, testing the lowest cap
		// first. Example for type 1: row 4 at level 6 fails the level-5 test but passes the
		// level-8 test, so it becomes row 2. A value of -1 is left untouched.
		if(LobbyManager.Instance.bGameType == 1){
            if (iRecommend > 1 && GlobalData.g_bLevel < 5)
            {
                iRecommend = 1;
            }
            else if (iRecommend > 2 && GlobalData.g_bLevel < 8)
            {
                iRecommend = 2;
            }
            else if (iRecommend > 3 && GlobalData.g_bLevel < 10)
            {
                iRecommend = 3;
            }
            else if (iRecommend > 4 && GlobalData.g_bLevel < 10)
            {
                iRecommend = 4;
            }
        }
        else
        {
            // Other types use the same caps one row lower: row 3 at level 7 becomes row 1.
            if (iRecommend > 0 && GlobalData.g_bLevel < 5)
            {
                iRecommend = 0;
            }
            else if (iRecommend > 1 && GlobalData.g_bLevel < 8)
            {
                iRecommend = 1;
            }
            else if (iRecommend > 2 && GlobalData.g_bLevel < 10)
            {
                iRecommend = 2;
            }
        }
		
		// Hidden first, so a type missing from the switch, such as 2, 52 or 62, keeps the label
		// hidden.
		socialBonusLabel.SetActive(false);
		switch(LobbyManager.Instance.bGameType)
        {
            case 1:
				socialBonusLabel.SetActive(false);
				break;
            case 51: // Baccarat
				socialBonusLabel.SetActive(true);
                break;
            case 63: // Vegas
				socialBonusLabel.SetActive(true);
                break;
            case 11:    //Sicbo
				socialBonusLabel.SetActive(true);
                break;
            case 64:
				socialBonusLabel.SetActive(true);
                break;
			case 65:
				socialBonusLabel.SetActive(true);
                break;
            case 66:
				socialBonusLabel.SetActive(true);
                break;
            case 67:
				socialBonusLabel.SetActive(true);
                break;
            case 68:
				socialBonusLabel.SetActive(true);
                break;
            case 69:
				socialBonusLabel.SetActive(true);
                break;
            case 70:
				socialBonusLabel.SetActive(true);
                break;
            case 71:
				socialBonusLabel.SetActive(true);
                break;
            case 72:
				socialBonusLabel.SetActive(true);
				break;
            case 73:
				socialBonusLabel.SetActive(true);
                break;
			case 74:
			case 77:
			case 83:
			case 84:
			case 86:
			case 87:
			case 89:
			case 90:
			case 12:
			case 13:
			case 14:
			case 15:
				socialBonusLabel.SetActive(true);
				break;
			case 76:
				socialBonusLabel.SetActive(true);
				break;
			case 81: // panda slot
				socialBonusLabel.SetActive(true);
                break;   
        }
		
		Debug.Log ("iRecommend " + iRecommend);
		// The suited marker is moved under the recommended row and placed at local y 8, and that
		// row gets the suited background.
		if(iRecommend >= 0)
        {
            suited.gameObject.SetActive(true);
        	suited.parent = lCommonTable[iRecommend].transform;
            suited.localPosition = new Vector3(suited.localPosition.x, 8, suited.localPosition.z);
			
			tk2dSlicedSprite sprite = lCommonTable[iRecommend].transform.Find("bg").GetComponent<tk2dSlicedSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName("gamelist_bar_suited_bg_940");
        }
        else  //all full 이면, 처음 것을 추천한다.
        {
			// Play Now still has a target in row 0, but no marker is shown.
			iRecommend = 0;
            suited.gameObject.SetActive(false);
        }
		
		if(LobbyManager.Instance.bGameType == 1)
		{
			// For type 1, a recommendation in rows 0 to 2 scrolls the channel list's content back
			// to a fixed top position; setDragPointActive is called in both branches.
			if(iRecommend <= 2){
				gameObject.transform.FindChild("PopupGameList").transform.FindChild("channelUI").transform.FindChild("channelList").transform.FindChild("Content").transform.localPosition = new Vector3(0, 129.521706f, -0.09999847f);
				N_ChannelList script = gameObject.transform.FindChild("PopupGameList").transform.FindChild("channelUI").GetComponent<N_ChannelList>() as N_ChannelList; 
				script.setDragPointActive();
			}
			else{
				N_ChannelList script = gameObject.transform.FindChild("PopupGameList").transform.FindChild("channelUI").GetComponent<N_ChannelList>() as N_ChannelList; 
				script.setDragPointActive();
			}
		}
		// Play Now is wired only here, after the recommendation is final; the early returns above
		// leave any earlier wiring in place.
		playNowBt.sendMessageTarget = gameObject;
		playNowBt.SendMessageOnClickMethodName = "playNow";
	}
	
	
	/// <summary>
	/// Enters the recommended row by sending GoRoomIn(true) to it; once SetFinished has completed,
	/// iRecommend is never -1.
	/// </summary>
	public void playNow()
	{//함수 시작
		lCommonTable[iRecommend].SendMessage("GoRoomIn",
				 true);
		
	}//함수 끝

	public void CBApiGameRanking(JSONNode node)
	{
		string winner = "Win " + node["win_cnt"].Value + " / Lose " + node["lose_cnt"].Value;
	}//함수 끝
	/// <summary>
	/// Each time the popup becomes active, all tutorial items are hidden and the lobby's nguiBlock
	/// is switched on; OnDisable switches it off again.
	/// </summary>
	void OnEnable()
	{
		TutorialManager script = FindObjectOfType <TutorialManager>() as TutorialManager;
		script.hideAllTutorialItem();
		N_LobbyManager script2 = FindObjectOfType<N_LobbyManager>() as N_LobbyManager;
		script2.nguiBlock.SetActive(true);
	}
	void OnDisable()
	{
		// The null checks cover a disable that happens when no lobby manager or block exists any
		// more, since FindObjectOfType returns null when it finds none.
		N_LobbyManager script = FindObjectOfType<N_LobbyManager>() as N_LobbyManager;
		if(script != null && script.nguiBlock != null)
			script.nguiBlock.SetActive(false);
	}
	
	/// <summary>
	/// Static form of SetFinished's recommendation for callers that only need a number: it uses the
	/// same row mapping, affordability rule and level caps but makes no UI changes. It returns 0
	/// for an empty list and -1 when no entry is affordable, rather than falling back to row 0.
	/// </summary>
	public static int findSuitedChannel(MS_BlindInfo[] rBlindInfo)
	{
		int nChannelCnt = rBlindInfo.Length;
		
		if(nChannelCnt <= 0)
			return 0;
		
		// As in SetFinished, other types read only the first four entries.
		if(LobbyManager.Instance.bGameType != 1)
		{
			nChannelCnt = 4;
		}

		Debug.Log ("nChannelCnt = " + nChannelCnt + "  GlobalData.g_lTotAccount " + GlobalData.g_lTotAccount);
		
		int iRecommendTemp = -1;
		for (int i = 0; i < nChannelCnt; ++i) {
			int itemIndex;
			if(LobbyManager.Instance.bGameType == 1){
				if(i == 4){
					itemIndex = rBlindInfo[i].bBlindStep - 5;
				}
				else if(i == 5){
					itemIndex = rBlindInfo[i].bBlindStep - 1;
				}
				else{
					itemIndex = rBlindInfo[i].bBlindStep;
				}
			}
			else{
				itemIndex = rBlindInfo[i].bBlindStep - 1;
			}
			
			Debug.LogWarning("blindList.rBlindInfo[" + i + "].n64SuitedBuyIn : " + rBlindInfo[i].n64SuitedBuyIn);
			if(LobbyManager.Instance.bGameType == 1)
			{
				if(i == 4)
				{
					if(iRecommendTemp == -1 && rBlindInfo[4].n64SuitedBuyIn <= GlobalData.g_lTotAccount)
					{
							iRecommendTemp = itemIndex;
					}
				}
				else if(i == 5)
				{	
					if(rBlindInfo[i].n64SuitedBuyIn <= GlobalData.g_lTotAccount)
	                {
	                    iRecommendTemp = itemIndex;
	                }
				}
				else
				{
					if(rBlindInfo[i].n64SuitedBuyIn <= GlobalData.g_lTotAccount)
	                {
	                    iRecommendTemp = itemIndex;
	                }
				}
			}
			else
			{
				if(rBlindInfo[i].n64SuitedBuyIn <= GlobalData.g_lTotAccount)
                {
                    iRecommendTemp = itemIndex;
                }
			}
		}

		if(LobbyManager.Instance.bGameType == 1)
		{
            if (iRecommendTemp > 1 && GlobalData.g_bLevel < 5)
            {
               iRecommendTemp = 1;
            }
            else if (iRecommendTemp > 2 && GlobalData.g_bLevel < 8)
            {
                iRecommendTemp = 2;
            }
            else if (iRecommendTemp > 3 && GlobalData.g_bLevel < 10)
            {
                iRecommendTemp = 3;
            }
            else if (iRecommendTemp > 4 && GlobalData.g_bLevel < 10)
            {
                iRecommendTemp = 4;
            }
        }
        else
        {
            if (iRecommendTemp > 0 && GlobalData.g_bLevel < 5)
            {
                iRecommendTemp = 0;
            }
            else if (iRecommendTemp > 1 && GlobalData.g_bLevel < 8)
            {
                iRecommendTemp = 1;
            }
            else if (iRecommendTemp > 2 && GlobalData.g_bLevel < 10)
            {
                iRecommendTemp = 2;
            }
        }
		
		// For type 1, the row is mapped back to a list position: with steps 1 to 6 in order, row 0
		// becomes 4, rows 1 to 4 become 0 to 3, and row 5 and -1 stay as they are. Other types
		// return the row itself, which with steps 1 to 4 equals the position.
		if(LobbyManager.Instance.bGameType == 1)
		{
			if(iRecommendTemp == 0){
				iRecommendTemp = 4;
			}
			else if(iRecommendTemp >= 1 && iRecommendTemp <= 4){
				iRecommendTemp--;
			}
		}
		
		return iRecommendTemp;
	}
	
}
