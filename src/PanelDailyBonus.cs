/*
 * Runs the daily attendance roulette. SetDailyBonus reads the server's attendance data, fills the
 * counters and plays the opening animation. CBApiDailyBonusResult reads the spin result, turns the
 * wheel to the slot the server picked and computes the daily and total rewards. IEResultSpinButton
 * then shows the wheel prize, counts each reward label up in turn and calls OnClickCollect, which
 * applies the new balance, plays the coin animation and slides the panel away. lFriendBonus,
 * lDailyBonus, lTotBonus and updateMoney carry values from the two server replies to that last
 * step.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;

public class PanelDailyBonus : MonoBehaviour
{
    public UIButton btnLobbyDaily;
    public Transform trWheel = null;    //룰렛
    public UIButton btnClose;       //출석 닫기
    public RotUITexture texWheel;
    public UIButton btnSpin;        //룰렛 돌리기
    public Transform trBonus;       //보너스
    public UILabel lblSpinBonus;    //룰렛 보너스
    public UITexture texEffect2;
    public Transform trBottomUI = null; //아래 베팅 UI
    protected long lRealAccountMoney;//계정에 추가된 돈
    protected int iSeqNum;
    public TGLabel lblMoneyDailyBonus;//일일출석 보상
    /// <summary>
    /// Set from tot_friend_reward in SetDailyBonus and kept for the spin result, where it is added
    /// into lTotBonus.
    /// </summary>
    private long lFriendBonus;//친구당 출석 보상
    public TGLabel lblMoneyFriendsBonus; //친구와 함께하는 출석
    private long lDailyBonus;//일일출석 보상
    private long lTotBonus;//합계출석 보상
    public TGLabel lblMoneyTotBonus;//합계 보상
    public UILabel lblDays;//연속 출석 횟수
    public UILabel lblFriends;//친구수
    public UILabel lblActiveFriends;//출석용 닉네임으로 로그인한 친구수
    /// <summary>
    /// Balance returned as account_real by the spin result; OnClickCollect writes it to the user's
    /// account.
    /// </summary>
    private long updateMoney;//갱신 코인

    //룰렛 회전 각도
    private float fAngle = 1440f;
    //룰렛 회전 속도
    private float timeScale = 6.3f;
    //룰렛 각도
    List<float> listAngle = new List<float>();


    void Start()
    {

        //룰렛 각도 추가 (15각형)
        float fTempAngle = 0f;
        // Fills listAngle with the 15 slot angles 0, 24, 48 and so on up to 336, so wheel_spin
        // index 5 maps to 120 degrees.
        for (int i = 0; i < 15; i++)
        {
            listAngle.Add(fTempAngle);
            fTempAngle += 24f;  //360도 / 15등분 == 24
        }

        lblMoneyDailyBonus.stringNullWhenZero = false;
        lblMoneyFriendsBonus.stringNullWhenZero = false;
        lblMoneyTotBonus.stringNullWhenZero = false;

        // Starts the endless spin-button pulse; the StopAllCoroutines call in OnClickSpin is what
        // ends it.
        StartCoroutine(spinBtAni());
    }
  
    //일일출석 초기화
    public void OnInit()
    {
        lblMoneyDailyBonus.text = "$0";
        lblMoneyFriendsBonus.text = "$0";
        lblMoneyTotBonus.text = "$0";
        lblDays.text = "0";
        lblFriends.text = "0";
        lblActiveFriends.text = "0";
    }

    //일일출석 닫기
    public void OnClickClose()
    {
        ////robby 아이콘 활성화 (애니메이션)
        btnLobbyDaily.gameObject.SetActive(true);
        // The panel is hidden only after IECloseAni's one-second slide-out.
        StartCoroutine("IECloseAni");
    }

    //돌리기 버튼 색상 애니메이션 
    private IEnumerator spinBtAni()
    {
        // The sprite is found by path, so the prefab must keep PopupWheel/Btn_Spin/Background or
        // this throws before the loop starts.
        UISprite spinBtSpr = transform.Find("PopupWheel").Find("Btn_Spin").Find("Background").GetComponent<UISprite>();
        float colorValue = 1f;
        float minColor = 0.5f;
        int tFrame = 35;

        while (true)
        {
            //밝아지기(흰색)
            colorValue = 1f;
            for (int i = 0; i < tFrame; i++)
            {
                spinBtSpr.color = new Color(colorValue, colorValue, colorValue);
                // Each frame moves the grey level by (1 - 0.5) / 35, about 0.0143, so the first
                // loop takes 35 frames to go from 1 down to 0.5 and the second loop brings it back
                // up.
                colorValue -= (1f - minColor) / tFrame;
                yield return 0;
            }
            //어두어지기
            colorValue = minColor;
            for (int i = 0; i < tFrame; i++)
            {
                spinBtSpr.color = new Color(colorValue, colorValue, colorValue);
                colorValue += (1f - minColor) / tFrame;
                yield return 0;
            }
        }
    }


    //돌리기 클릭
    public void OnClickSpin()
    {
        ////룰렛 회전으로 창닫기 버튼 비활성화
        btnClose.isEnabled = false;
        ////돌리기 버튼 비활성화
        btnSpin.isEnabled = false;


        // Stops every coroutine on this component, including the button pulse and the light
        // flicker.
        StopAllCoroutines();
    }

    //아래 보너스 획득(Collect)
    public void OnClickCollect()
    {
        // lTotBonus is added to the review condition counter before the balance is replaced.
        N_GData.instance.reviewConditionBonusMoney += lTotBonus;
        GlobalData.SetUserAccount(updateMoney);
        PassCoin coinInfo = new PassCoin();
        // The coin animation gets the full new balance as its earnings, with a fixed total bet of
        // 10.
        coinInfo.lEarn = GlobalData.g_lTotAccount;
        coinInfo.lTotalBet = 10;
        AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().CoinAnimation(coinInfo, false);
        // The money count-up lasts 0.5 seconds plus 0.05 per chip, so 10 chips give 1.0 second.
        AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(
            GlobalData.g_lTotAccount,
            PanelTopUIMenu.getChipCnt(coinInfo) * 0.05f + 0.5f  
            );
        StartCoroutine("IECloseAni");
        // Tells the object three levels up to run its beginner attendance check once the reward is
        // collected.
        transform.parent.parent.parent.SendMessage("checkBeginnerAttendanceEvent");
    }

    //웹 api_daily_bonus를 참고하여 기본 데이터 출력
    public void SetDailyBonus(SimpleJSON.JSONNode p_node)
    {
        Debug.Log("PanelDailyBonus::SetDailyBonus node:" + p_node.ToString());
        if (p_node == null)
        {
            return;
        }

        string sProcStat = string.Empty;
        // The status comes from proc_stat of the first DAILY_BONUS entry; if that node is missing,
        // sProcStat stays empty and goes to the error branch.
        SimpleJSON.JSONNode DailyBonus_Node = p_node["DAILY_BONUS"][0]["proc_stat"];

        if (DailyBonus_Node != null)
            sProcStat = DailyBonus_Node.Value;

        Debug.Log(string.Format("SetPopUp 결과 에러코드 => {0}", sProcStat));

        switch (sProcStat)
        {
            case "00":
                {
                    // The daily reward is not known until the spin result, so it and the total
                    // start at zero; the friend reward is stored now but shown as zero until the
                    // count-up.
                    lDailyBonus = 0;
                    lblMoneyDailyBonus.text = GameManager.Instance.ToStringMoney(0, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL); //일일 보상
                    lblDays.text = p_node["DAILY_BONUS"][0]["seq_att_cnt"].Value; //연속 출석 횟수

                    // long.Parse throws if tot_friend_reward is missing or not a number, and
                    // nothing here catches it.
                    lFriendBonus = long.Parse(p_node["DAILY_BONUS"][0]["tot_friend_reward"].Value);
                    lblMoneyFriendsBonus.text = GameManager.Instance.ToStringMoney(0, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL); //친구 보상
                    lblActiveFriends.text = p_node["DAILY_BONUS"][0]["active_friend_cnt"].Value;
                    lblFriends.text = p_node["DAILY_BONUS"][0]["friend_cnt"].Value; //연결된 친구수

                    lTotBonus = 0;
                    lblMoneyTotBonus.text = GameManager.Instance.ToStringMoney(lTotBonus, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL); //합계 보상
                    // The slide-in and the light flicker start only when the status is "00".
                    OnReady();
                }
                break;
            default:
                {
                    Debug.LogError("Error Web Api(" + sProcStat + ")");
                    PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_DB_ERROR, null, false);
                }
                break;
        }
    }

    //룰렛 결과
    private void CBApiDailyBonusResult(SimpleJSON.JSONNode node)
    {
        Debug.Log("PanelDailyBonus::CBApiDailyBonusResult node:" + node.ToString());
        if (node == null)
        {
            return;
        }

        string sProcStat = string.Empty;
        SimpleJSON.JSONNode DailyBonus_Node = node["DAILY_BONUS"][0]["proc_stat"];

        if (DailyBonus_Node != null)
            sProcStat = DailyBonus_Node.Value;

        Debug.Log(string.Format("SetPopUp 결과 에러코드 => {0}", sProcStat));

        switch (sProcStat)
        {
            case "00":
                {
                    long dailyBonus = long.Parse(node["DAILY_BONUS"][0]["base_reward"].Value);
					// The daily reward is base_reward times att_cnt, and the total adds the friend
					// reward from SetDailyBonus; for example 1000 x 3 = 3000, plus a 500 friend
					// reward gives 3500.
					lDailyBonus = dailyBonus * long.Parse(node["DAILY_BONUS"][0]["att_cnt"].Value); //일일 보상
                    lTotBonus = lDailyBonus + lFriendBonus; //보상 합계
                    updateMoney = node["DAILY_BONUS"][0]["account_real"].AsLong;//갱신 코인

                    // wheel_spin indexes listAngle, so it must be 0 to 14 or the lookup throws.
                    int wheel_idx = int.Parse(node["DAILY_BONUS"][0]["wheel_spin"].Value);

                    //룰렛 각도 회전
                    texWheel.transform.rotation = Quaternion.identity;
                    float fCorrectionAngle = 0f;  //보정치
                    // fAngle starts at 1440, four full turns, and keeps its value from one spin to
                    // the next; on a first spin landing on slot 3 the target is 1440 + 72 before
                    // the random offset.
                    fAngle += listAngle[wheel_idx];
                    // The int overload of Random.Range returns -10 to 9, which moves the stop
                    // point inside the slot; for slot 3 the target lands between 1502 and 1521.
                    fAngle += UnityEngine.Random.Range(-10, 10);
                    Debug.Log("CBApiDailyBonusResult fAngle:" + fAngle);
                    // Rotation and angle are both reset to zero so the tween always starts from
                    // the same position.
                    texWheel.angle = 0f;
                    HotweenAnimation.RotRotateTo(texWheel, fAngle, fCorrectionAngle, timeScale, EaseType.EaseOutCubic);
                    AudioManager.Instance.SetSound((int)AudioManager.SOUND.SND_WHEEL_START);
                    // Only base_reward is passed on, so the prize box shows the one-day amount
                    // while the labels below count up lDailyBonus.
                    StartCoroutine("IEResultSpinButton", dailyBonus);
                }
                break;
            default:
                {
                    Debug.LogError("Error Web Api(" + sProcStat + ")");
                    PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_DB_ERROR, null, false);
                }
                break;
        }
    }

    //돌리기 버튼 결과
    private IEnumerator IEResultSpinButton(long money)
    {
        // Waits timeScale plus one second, 7.3 seconds, so the prize appears only after the
        // 6.3-second spin has stopped.
        yield return new WaitForSeconds(timeScale + 1f);
        trBonus.gameObject.SetActive(true);

        lblSpinBonus.text = GameManager.Instance.ToStringMoney(money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        // The prize box starts at five times its size and shrinks to normal over 0.3 seconds.
        trBonus.localScale = new Vector3(5f, 5f, 0f);
        HotweenAnimation.ScaleTo(trBonus, new Vector3(1f, 1f, 1f), 0f, 0.3f, EaseType.EaseInCirc, null);

        yield return new WaitForSeconds(1f);
        // Each reward label counts up only when its amount is positive, followed by a one-second
        // pause, so zero amounts are skipped with no delay.
        if (lDailyBonus > 0)
        {
            //일보너스
            lblMoneyDailyBonus.originalValue = lDailyBonus;
            lblMoneyDailyBonus.longValue = 0;
            lblMoneyDailyBonus.percent = 0;
            HotweenAnimation.TGLabelTo(lblMoneyDailyBonus, 1f, 0f, 0.5f, EaseType.Linear);
            AudioManager.Instance.SetSound((int)AudioManager.SOUND.SND_WHEEL_COIN);

            yield return new WaitForSeconds(1f);
        }

        if (lFriendBonus > 0)
        {
            //친구보너스
            lblMoneyFriendsBonus.originalValue = lFriendBonus;
            lblMoneyFriendsBonus.longValue = 0;
            lblMoneyFriendsBonus.percent = 0;
            HotweenAnimation.TGLabelTo(lblMoneyFriendsBonus, 1f, 0f, 0.5f, EaseType.Linear);
            AudioManager.Instance.SetSound((int)AudioManager.SOUND.SND_WHEEL_COIN);

            yield return new WaitForSeconds(1f);
        }

        if (lTotBonus > 0)
        {
            //합계
            long lOldTotBonus = lFriendBonus;
            lblMoneyTotBonus.originalValue = lTotBonus;
            // The total starts counting from the friend reward rather than from zero.
            lblMoneyTotBonus.longValue = lOldTotBonus;
            lblMoneyTotBonus.percent = lOldTotBonus / lTotBonus;
            HotweenAnimation.TGLabelTo(lblMoneyTotBonus, 1f, 0f, 0.5f, EaseType.Linear);
            AudioManager.Instance.SetSound((int)AudioManager.SOUND.SND_WHEEL_COIN);
            yield return new WaitForSeconds(1f);
        }

        // The reward is collected without a click once the count-ups finish.
        OnClickCollect();
        yield break;
    }

    //룰렛 가운데 광선효과 
    private IEnumerator IEStartLightEffect()
    {
        yield return new WaitForSeconds(0.2f);
        texEffect2.enabled = !texEffect2.enabled;
        // Restarts itself every 0.2 seconds to toggle the texture, so it runs until it is stopped
        // or the object is deactivated.
        StartCoroutine("IEStartLightEffect");
    }

    //애니메이션
    public void OnReady()
    {
        StartCoroutine("IEReadyAnimation");
        StartCoroutine("IEStartLightEffect");
    }

    //창열기 과정 연출
    private IEnumerator IEReadyAnimation()
    {
        AudioManager.Instance.SetSound((int)AudioManager.SOUND.SND_WHEEL_OPEN);
        //InAnimation
        HotweenAnimation.MoveTo(trBottomUI, new Vector3(0f, -217f, 0f), 0f, 0.5f, EaseType.Linear, null);
        HotweenAnimation.MoveTo(trWheel, new Vector3(0f, 223f, 0f), 1f, 1.5f, EaseType.EaseOutBounce, null);

        // The ready sound plays 1.2 seconds after the slide-in starts.
        yield return new WaitForSeconds(1.2f);
        AudioManager.Instance.SetSound((int)AudioManager.SOUND.SND_WHEEL_READY);
    }

    //창닫기 과정 연출
    private IEnumerator IECloseAni()
    {
        //OutAnimation
        HotweenAnimation.MoveTo(trBottomUI, new Vector3(0f, -656f, 0f), 0f, 0.5f, EaseType.Linear, null);
        HotweenAnimation.MoveTo(trWheel, new Vector3(0f, 950f, 0f), 0f, 0.5f, EaseType.Linear, null);
        // Waits one second so the slide-out can finish; deactivating the object then also stops
        // its coroutines, including the light flicker.
        yield return new WaitForSeconds(1f);
        //창닫기
        this.gameObject.SetActive(false);
    }

}
