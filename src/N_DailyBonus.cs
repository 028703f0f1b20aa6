/*
 * Runs the daily attendance bonus screen: a 15-slice roulette wheel, a server reward result, and a
 * tally of daily, friend and total bonus. SetDailyBonus stores the attendance info and starts
 * IEReadyAnimation, which slides the UI in, waits for the wheel to settle and then calls
 * clickSpin. DailyBonusResultResPck takes the reward response, works out the amounts, and starts
 * the wheel tween and the result coroutine together. Skipping kills the tween, stops that
 * coroutine and shows the result at once. OnClickCollect plays the exit animation, and
 * deactivating the object releases the lobby input block that OnEnable turned on.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;

/*
     * 역할 : 일일보너스에 대한 룰렛 연출
     */
public class N_DailyBonus : MonoBehaviour 
{	
    //결과 화면에서 휠 조각 생성위치 오브젝트 [ 조각을 넣어 놓기 때문에 필요 ]
    public Transform wheelObj;

    //결과 화면에서 휠 조각 프리팹
    public Transform wheelCollPre;	
	
	/// <summary>
	/// Filled lazily from the CasinoLobby in IEReadyAnimation when still null; both result
	/// coroutines play sounds through it, so the ready animation must have run first.
	/// </summary>
	N_SoundPlayer sndPlayer;	

    LMSC_ATTENDANCE_INFO_RES pck;

    //출석에 대한 코멘트
    public SysFontText dayComment;

    //친구에 대한 코멘트
    public SysFontText friendComment;

    //하단 리얼 캐쉬 표시
    protected long lRealAccountMoney;

    // 출첵 정보를 쏴주는 sequence 넘버
    protected int iSeqNum;

    // 친구 보너스 금액
    private long lFriendBonus;

    // 일일 보너스 금액
    private long lDailyBonus;

    //결과화면 총 보너스
    private long lTotBonus;

    //업데이트될 금액
    private long updateMoney;

    //몇바퀴 도는지
    private int wheelSpinCnt;

    //휠 속도
    private float timeScale = 5.0f;

    //룰렛 한칸의 각도
    private float oneAngle = 24f;

    //보상금
    private long rewardMoney;

    //스핀한 머니 표시하는 TextMesh
    public Transform trBonus;
    public tk2dTextMesh lblSpinBonus;

    // 버튼
    public GameObject collectEffBtn;
    public GameObject arrow;

    public GameObject skipBtn;

    //로비 오브젝트
    public GameObject casinoLobbyObj;

    //UI 애니메이션을 위한 Transfrom
    public Transform trBottomUI;
    public Transform trWheel;
    //휠에 붙인 스크립트
    public N_WheelRot nWheel;

    //일일보너스
    public N_UITKTextNumUpdater dailyChip;
    //친구보너스
    public N_UITKTextNumUpdater friendChip;
    //총 보너스
    public N_UITKTextNumUpdater totalChip;
    
    // 보너스 체크리스트
    public tk2dTextMesh dailyChipTxt;
    public tk2dTextMesh friendChipTxt;
    public tk2dTextMesh totalChipTxt;

    // 오늘
    public tk2dTextMesh dayCnt;       

    // 내 주변 activeFriend수   
    public tk2dTextMesh activeFriendCnt;
    public tk2dTextMesh friendCnt;

    // Tweener
    private Tweener[] tweeners = new Tweener[2];

    void Awake()
    {
        // The slices are built once here, so they exist before any SetDailyBonus call can show the
        // wheel.
        initWheel();
    }

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () 
    {
	}

    void OnEnable()
    {
        N_LobbyManager nlobbyManager = FindObjectOfType(typeof(N_LobbyManager)) as N_LobbyManager;
        // Paired with OnDisable: the lobby block stays active for as long as this screen is
        // enabled.
        nlobbyManager.nguiBlock.SetActive(true);

    }
    void OnDisable()
    {
        N_LobbyManager nlobbyManager = FindObjectOfType(typeof(N_LobbyManager)) as N_LobbyManager;
        // Any exception here, for example when FindObjectOfType finds no N_LobbyManager and
        // returns null, is caught and ignored so disabling never throws.
        try
        {
            nlobbyManager.nguiBlock.SetActive(false);
        }
        catch (System.Exception) {
        	
        }
    }

    public void SetDailyBonus(LMSC_ATTENDANCE_INFO_RES infoPck)
    {
        pck = infoPck;
        
        //서버 에러 22
        if(infoPck.bResult == 22)
        {                
            // Result 22 returns with no popup and no animation, leaving the screen as it is.
            return;
        }
        
        //bResult == 0 정상이면
        if(infoPck.bResult == 0)
        {
            //일일 보너스 변수 0으로...
            lDailyBonus = 0;

            //오늘
            dayCnt.text = infoPck.nAttCount.ToString();

            //친구 보너스
            lFriendBonus = infoPck.n64FriendReward;
            friendCnt.text = infoPck.nFriend.ToString();
            
            OnReady();

        }
        else
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_DB_ERROR, null, false);
        }


    }

	public void OnReady()
	{
		dayComment.Text = StringPack.STRING_DAY_COMMENT;
		friendComment.Text = StringPack.STRING_FRIEND_COMMENT;
		
        // Started by name, so it could also be stopped by name.
        StartCoroutine("IEReadyAnimation");
	}

	public void clickSpin()
    {
        // Called automatically at the end of IEReadyAnimation once the wheel has stopped bouncing.
        AndroidManager.Instance.DailyBonusReward();
    }
    
    private void DailyBonusResultResPck(LMSC_ATTENDANCE_REWARD_RES rewardPck)
    {   
        if(rewardPck.bResult == 0)
        {
            //1일 보너스
            long oneDayMoney = rewardPck.nReward;
            rewardMoney = (long)rewardPck.nReward;
            // Daily bonus is the per-day reward times the attendance count, e.g. 1000 × 3 = 3000;
            // a friend bonus of 500 then makes the total 3500.
            lDailyBonus = oneDayMoney * (long)rewardPck.nAttCount;

            //총 보너스
            lTotBonus = lDailyBonus + lFriendBonus;
            updateMoney = rewardPck.n64AccReal;

            //몇 바퀴 돌아야하는지
            int wheelIndex = rewardPck.bWheelSpin;
            // Kept so skipRot can snap the wheel to the same final angle that the tween would
            // reach.
            wheelSpinCnt = rewardPck.bWheelSpin;

            StartCoroutine("rotStart", wheelIndex);
            // Both coroutines start by name, because skipRot stops IEResultSpinButton with
            // StopCoroutine by string, which only works for coroutines started by name.
            StartCoroutine("IEResultSpinButton", oneDayMoney);
        }
        else
        {
            //db Error
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_DB_ERROR, null, false);
        }

    }	

   	private IEnumerator IEResultSpinButton(long money)
    {
        yield return new WaitForSeconds(1.2f);
        // The skip button appears 1.2 s after the spin starts and is hidden again once the bonus
        // label pops in.
        skipBtn.SetActive(true);

        if(N_Utils.is4x3Resolution() == true)
        {
            skipBtn.transform.localPosition = new Vector3(skipBtn.transform.localPosition.x, 776.0f, skipBtn.transform.localPosition.z);
        }
        
        // With the default timeScale of 5 this waits 5.8 s, which outlasts the 0.5 s start delay
        // in rotStart plus the 5 s rotation tween.
        yield return new WaitForSeconds(timeScale+0.8f);
        trBonus.gameObject.SetActive(true);
        lblSpinBonus.text = GameManager.Instance.ToStringMoney(money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        trBonus.localPosition = new Vector3(0f, 579.5f, trBonus.localPosition.z);
        // The label starts at five times its size and shrinks to normal over 0.3 s. Z scale is set
        // to 0.
        trBonus.localScale = new Vector3(5f, 5f, 0f);
        HotweenAnimation.ScaleTo(trBonus, new Vector3(1f, 1f, 1f), 0f, 0.3f, EaseType.EaseInCirc);
        yield return new WaitForSeconds(0.3f);

        skipBtn.SetActive(false);
        sndPlayer.playSound(6);
           
        //daily보너스
        yield return new WaitForSeconds(0.7f);

        sndPlayer.playSound(3);

        // Each line tweens only when its amount is positive and then waits 1 s, so a zero friend
        // bonus shortens the sequence.
        if(lDailyBonus > 0)
        {
            dailyChip.setLabelLongTextTween(lDailyBonus, 0.0f, 0.5f, false);
            AudioManager.Instance.SetSound(57);
            yield return new WaitForSeconds(1.0f);
        }

        //친구보너스
        if(lFriendBonus > 0)
        {
            friendChip.setLabelLongTextTween(lFriendBonus, 0.0f, 0.5f, false);
            AudioManager.Instance.SetSound(57);
            yield return new WaitForSeconds(1.0f);
        }

        //총 보너스
        if(lTotBonus > 0)
        {
            totalChip.setLabelLongTextTween(lTotBonus, 0.0f, 0.5f, false);
            AudioManager.Instance.SetSound(57);
            yield return new WaitForSeconds(1.0f);
        }

        // The collect button and arrow appear only after the whole tally has finished.
        collectEffBtn.SetActive(true);
        arrow.SetActive(true);
    }

    /// <summary>
    /// Skip version of the result: no wait for the spin, and the amounts are written straight into
    /// the text meshes instead of being tweened.
    /// </summary>
    private IEnumerator IEResultSkipButton(long money)
    {
        // 스킵 버튼을 눌렀을때

        skipBtn.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        trBonus.gameObject.SetActive(true);
        lblSpinBonus.text = GameManager.Instance.ToStringMoney(money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        trBonus.localPosition = new Vector3(0f, 579.5f, trBonus.localPosition.z);
        trBonus.localScale = new Vector3(5f, 5f, 0f);
        HotweenAnimation.ScaleTo(trBonus, new Vector3(1f, 1f, 1f), 0f, 0.3f, EaseType.EaseInCirc);
        yield return new WaitForSeconds(0.3f);
        sndPlayer.playSound(6);            

        sndPlayer.playSound(3);
        if(lDailyBonus > 0)
        {
            dailyChipTxt.text = GameManager.Instance.ToStringMoney(lDailyBonus, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        if(lFriendBonus > 0)
        {
            friendChipTxt.text = GameManager.Instance.ToStringMoney(lFriendBonus, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        if(lTotBonus > 0)
        {
            totalChipTxt.text = GameManager.Instance.ToStringMoney(lTotBonus, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }

        collectEffBtn.SetActive(true);
        arrow.SetActive(true);
    }

    public void onClickSkipBtn(tk2dUIItem uiitem)
    {
        skipRot();
        
        // rewardMoney is the single-day reward, the same value the normal path shows on the spin
        // label.
        StartCoroutine("IEResultSkipButton", rewardMoney);
    }

    //일일 보너스 수령
    public void OnClickCollect(tk2dUIItem p_item)
    {
        arrow.SetActive(false);
        // The collider is disabled so a second tap cannot add the total again or restart the close
        // animation.
        p_item.GetComponent<Collider>().enabled = false;

        //리뷰요청 조건 체크용.
        N_GData.instance.reviewConditionBonusMoney += lTotBonus;

        //머니 획득 효과 처리
        CPopupManager.Instance.showEarnMoneyCoinEff(0, lTotBonus, 0);

        sndPlayer.playBGMFadeIn(1);
        StartCoroutine("IECloseAni");

        LobbyManager.Instance.bDailyBonus = true;

        // The follow-up lobby popup is chosen only when there is no monthly package order id or
        // its timeout has already passed.
        if (string.IsNullOrEmpty(GlobalData.g_strMonthlyPackageOrderId) 
            || (GlobalData.g_spanMonthlyPackageTimeOut - System.DateTime.Now).TotalSeconds <= 0)
        {
            // A popup check result of 0 leads to the next order popup; any other value leads to
            // the beginner attendance event check.
            if (casinoLobbyObj.GetComponent<CasinoLobby>().popupChkPck.bResult == (byte)0)
            {
                Debug.LogWarning("OnClickCollect - 1");
                casinoLobbyObj.SendMessage("showNextOrderPop");
            }
            else
            {
                Debug.LogWarning("OnClickCollect - 2");
                casinoLobbyObj.SendMessage("checkBeginnerAttendanceEvent");
            }
        }
    }

    /// <summary>
    /// Slides the UI in, then samples the wheel's y position every frame to play landing sounds for
    /// the bounce ease.
    /// </summary>
    private IEnumerator IEReadyAnimation()
    {
        if(sndPlayer == null)
        {
            CasinoLobby CaLobbyManager =FindObjectOfType(typeof(CasinoLobby)) as CasinoLobby;
            sndPlayer = CaLobbyManager.sndPlayer;
        }
    	
        AudioManager.Instance.SetSound(59);
        //아래 메뉴 UI 올라오기
        HotweenAnimation.MoveTo(trBottomUI, Vector3.zero, 0f, 0.5f, EaseType.Linear);

        //휠 올라오기
        HotweenAnimation.MoveTo(trWheel, Vector3.zero, 1f, 1.5f, EaseType.EaseOutBounce);

        float preWheelYPos = trWheel.localPosition.y;
        float tVolume = 1.0f;
        bool isPreDown = true;
        yield return new WaitForSeconds(1.1f);

        //휠이 올라오면 스핀해야 하니까 대기
        while(true)
        {
            yield return 0;

            // A sound plays on each upward move after a downward one, and the volume halves each
            // time: 1, 0.5, 0.25 and so on.
            if(preWheelYPos < trWheel.localPosition.y && isPreDown)
            {
                Debug.Log("IEReadyAnimation down Snd ");
                sndPlayer.playSoundWithVol(4, tVolume);
                tVolume = tVolume / 2.0f;
                isPreDown = false;
            }
            else if(preWheelYPos > trWheel.localPosition.y)
            {
                isPreDown = true;
            }

            // The loop ends on the first frame with no y change, which is taken as the bounce
            // having finished.
            if(preWheelYPos == trWheel.localPosition.y)
            {
                break;
            }

            preWheelYPos = trWheel.localPosition.y;
        }

        if(preWheelYPos == trWheel.localPosition.y)
        {
            clickSpin();
        }
    }

    /// <summary>
    /// Moves both panels off screen over 0.5 s, then deactivates after 1 s, which triggers
    /// OnDisable and releases the lobby block.
    /// </summary>
    private IEnumerator IECloseAni()
    {
        //아래메뉴 UI 내려가기
        HotweenAnimation.MoveTo(trBottomUI, new Vector3(0f, -656f, 0f), 0f, 0.5f, EaseType.Linear);

        //휠 내려가기
        HotweenAnimation.MoveTo(trWheel, new Vector3(0f, 950f, 0f), 0f, 0.5f, EaseType.Linear);

        //팝업 비활성화
        yield return new WaitForSeconds(1f);
        this.gameObject.SetActive(false);
    }

    private IEnumerator rotStart(int p_index)
    {
        yield return new WaitForSeconds(0.5f);
        
        nWheel.angle = 0f;

        Debug.LogWarning("ObjRotate oneAngle : " + (-720f-(360-oneAngle*p_index)).ToString() + " // p_index : " + p_index);
        // Target angle is -720 - (360 - 24 × index); for index 3 that is -720 - 288 = -1008°, two
        // extra turns plus the landing offset, eased out over timeScale seconds.
        tweeners[0] = HotweenAnimation.RotRotateTo(nWheel, (-720f-(360-oneAngle*p_index)), 0f, timeScale, EaseType.EaseOutCubic, onRotStop);
        
        yield return 0;
    }
    
    public void onRotStop()
    {
    }

    public void skipRot()
    {
        for(int i=0; i<tweeners.Length; i++)
        {
            if(tweeners[i] != null)
            {
                HotweenAnimation.DestoryAnimation(tweeners[i]);
            }
            tweeners[i] = null;

        }
        
        // Stopping it by name prevents the normal tally from running alongside IEResultSkipButton.
        StopCoroutine("IEResultSpinButton");

        //timeScale 변경
        timeScale = 0.5f;
        
        // Sets the transform rotation directly to the same formula as rotStart, using
        // wheelSpinCnt, so the wheel ends exactly where the tween would have stopped.
        nWheel.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-720f-(360-oneAngle*wheelSpinCnt)));
    }

    /// <summary>
    /// Fifteen slices, each rotated 24° more than the last, cover 15 × 24 = 360°; each slice is
    /// named by its index.
    /// </summary>
    private void initWheel()
    {
        //에디터 작업
        for(int i=0; i<15; i++)
        {
            Transform wheelColTrans = Instantiate(wheelCollPre) as Transform;
            wheelColTrans.parent = wheelObj;
            wheelColTrans.localPosition = Vector3.zero;
            wheelColTrans.localScale = Vector3.one;
            wheelColTrans.localEulerAngles = new Vector3(0, 0, -oneAngle*i);
            wheelColTrans.name = i.ToString();
        }

    }
}
