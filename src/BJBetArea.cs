/*
 * Drives one blackjack betting area on the table. It shows a lock or idle Spine animation based on
 * the player's VIP level and holds the main and split hands through the two BJBundle entries. It
 * turns the local chip stack into bet, insurance, even-money, skip and split packets sent through
 * NetworkManager. Server commands arrive through SetCommand, which reveals one option button; the
 * button handlers update checkedEvenMoney or checkedInsure, send a packet and call
 * BJManager.CheckSkip. The local account and BJManager's total bet are adjusted whenever chips are
 * refunded, insured or split, and chip stacks are animated between scene anchors with coroutines
 * and tweens.
 */
using System;
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Path;
using Holoville.HOTween.Plugins;
using Spine.Unity;

public class BJBetArea : MonoBehaviour
{
	// bet tool (btn)
    [SerializeField] tk2dUIItem BtnEven;
    [SerializeField] tk2dUIItem BtnInsure;
    [SerializeField] tk2dUIItem BtnSplit;
    [SerializeField] tk2dUIItem BtnUndo;
    /// <summary>
    /// Index 0 is the main hand with its chip stack; index 1 receives the second card and a copy of
    /// the bet on split. Clear and the split code index both entries directly, so the array needs
    /// at least two.
    /// </summary>
    [SerializeField] public BJBundle[] bundles;

    // common
    sbyte areaOrder;
    /// <summary>
    /// Which of the two hands is active after a split; RotationPlace and SwapPlace toggle it
    /// between 0 and 1 and use it to pick the hand whose score plays.
    /// </summary>
    public sbyte activePlace = 0;
    int unlockVipLv;

	[SerializeField] Transform lockSpine;
	[SerializeField] Spine.Unity.SkeletonAnimation spine;
    [SerializeField] Transform[] pos;

    BJBetChipBundle insureChipBundle;
    BJBetChipBundle insuranceGainChipBundle;

    /// <summary>
    /// Option state shared in form with checkedInsure: -1 means not offered this round, 0 means the
    /// button is shown and awaiting a choice, 1 means it was taken. Init and Clear reset both to
    /// -1.
    /// </summary>
    int checkedEvenMoney = -1;
    int checkedInsure = -1;

    public long Total { get { return bundles[0].chipbundle.Total; } }
    public int CheckedEvenMoney { get { return this.checkedEvenMoney; } }
    public int CheckedInsure { get { return this.checkedInsure; } }
    /// <summary>
    /// Reports the stored level plus one, whereas isLockedArea compares the stored value itself; a
    /// stored 2 shows as 3 here.
    /// </summary>
    public int UnlockVipLv { get { return unlockVipLv + 1; } }


	#region Basic
    public void Init(sbyte areaOrder , int unlockVipLv)
    {
        this.areaOrder = areaOrder;
        this.unlockVipLv = unlockVipLv;

        BtnEven.gameObject.SetActive(false);
        BtnInsure.gameObject.SetActive(false);
        BtnSplit.gameObject.SetActive(false);
        this.checkedEvenMoney = -1;
        this.checkedInsure = -1;

        Clear();
    }

	/// <summary>
	/// Locked while the stored level exceeds the user's VIP level; with stored 3 and user level 3
	/// the area is open.
	/// </summary>
	public bool isLockedArea()
    {
        return (this.unlockVipLv) > GlobalData.userVipLv;
    }

    public void unlockArea()
    {
        // Acts only while the lock object is still showing, so a call after OnCompleteUnlock has
        // hidden it does nothing.
        if(this.lockSpine != null && this.lockSpine.gameObject.activeSelf == true)
        {
            if(this.isLockedArea() == false)
            {
                Spine.Unity.SkeletonAnimation lockAnimation = lockSpine.GetComponent<Spine.Unity.SkeletonAnimation>();
                lockAnimation.state.SetAnimation(0 , "02" , false);
                // Removing before adding keeps a single subscription when unlockArea is called
                // repeatedly.
                lockAnimation.state.Complete -= OnCompleteUnlock;
                lockAnimation.state.Complete += OnCompleteUnlock;
            }
        }
    }

    /// <summary>
    /// Runs when the unlock animation finishes: it unsubscribes itself, hides the lock and starts
    /// the idle loop.
    /// </summary>
    void OnCompleteUnlock(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        state.Complete -= OnCompleteUnlock;
        lockSpine.gameObject.SetActive(false);
        PlayBasic();
    }

    public void SetSpine()
    {
        // Locked areas show only the looping lock animation; open ones hide the lock if one exists
        // and start the idle loop.
        if(isLockedArea() == true)
        {
            this.spine.gameObject.SetActive(false);
            this.lockSpine.gameObject.SetActive(true);

            Spine.Unity.SkeletonAnimation lockAnimation = lockSpine.GetComponent<Spine.Unity.SkeletonAnimation>();
            lockAnimation.state.SetAnimation(0 , "01" , true);
        }
        else
        {
			if(this.lockSpine != null)
            	this.lockSpine.gameObject.SetActive(false);

            PlayBasic();
        }
    }

    public void PlayBasic()
    {
        // Restarts the idle loop when another animation is set or the skeleton is hidden, for
        // example after ClearSpine; a running basic loop on a visible skeleton is left alone.
        if (this.spine.AnimationName != "basic" || !this.spine.gameObject.activeSelf)
        {
			this.spine.state.SetAnimation (0, "basic", true);
            // The coroutine is started by its name as a string, so the method must keep the name
            // DelayGameObjectActiveOn; the skeleton becomes visible only at the end of the frame.
            StartCoroutine("DelayGameObjectActiveOn");
        }
    }

	IEnumerator DelayGameObjectActiveOn()
	{
        yield return new WaitForEndOfFrame();
		this.spine.gameObject.SetActive(true);
	}

	public void PlayBetting()
	{
		this.spine.state.SetAnimation(0 , "betting" , false);
		// The betting animation plays once; its completion handler returns to the idle loop after
		// a 0.1 second wait.
		this.spine.state.Complete -= OnCompletePlayBetting;
		this.spine.state.Complete += OnCompletePlayBetting;
	}

	void OnCompletePlayBetting(Spine.AnimationState state, int trackIndex, int loopCount)
	{
        Debug.Log("++++++++++++++ OnCompletePlayBetting ++++++++++++++++");
		state.Complete -= OnCompletePlayBetting;

		StartCoroutine(PlayBasicRoutine());
	}

	IEnumerator PlayBasicRoutine()
	{
		yield return new WaitForSeconds(0.1f);
		PlayBasic();
	}

    public void PlaySelect()
    {
        // Switches through AnimationName and Reset rather than the state API, and only when select
        // is not already set, so repeated calls do not restart it.
        if (this.spine.AnimationName != "select")
        {
			this.spine.AnimationName = "select";
            this.spine.loop = true;
			this.spine.Reset();
        }
    }

    /// <summary>
    /// Returns the area to its pre-bet state. Chips on both hands are refunded to the account and
    /// removed from BJManager's total bet before the bundles are cleared; clearing first would
    /// refund zero. Both hands go back under pos[0] with the main hand drawn above the second (40
    /// over 20).
    /// </summary>
    public void Clear()
    {
        gameObject.GetComponent<BoxCollider>().enabled = true;
        bundles[0].baseSortingOrder = 40;
        bundles[1].baseSortingOrder = 20;

        // Without a loaded profile the chips are cleared with no refund.
        if (BJManager.instance.userInfoManager.myProfile != null)
        {
            foreach (var b in bundles)
            {
                BJManager.instance.userInfoManager.myProfile.userAccount += b.chipbundle.Total;
				BJManager.instance.AddTotalBet(-b.chipbundle.Total);
            }
        }
        // set initial parent
        bundles[0].transform.parent = pos[0];
        bundles[1].transform.parent = pos[0];

        foreach (var b in bundles)
            b.Clear();

        activePlace = 0;
        checkedInsure = checkedEvenMoney = -1;

		if (insureChipBundle != null)
        {
            insureChipBundle.Clear();
            insureChipBundle.gameObject.SetActive(false);
        }

        BtnUndo.gameObject.SetActive(false);
    }
	#endregion

	#region Bet
	#region Chip Func
	public bool IsAddable(int chipIdx, long sum)
	{
		return bundles[0].chipbundle.IsAddable(chipIdx, sum);
	}

	/// <summary>
	/// Any added chip makes Undo available; the result is whatever the main chip stack's Add
	/// returns.
	/// </summary>
	public int Add(int chipIdx)
	{
		BtnUndo.gameObject.SetActive(true);
		return bundles[0].chipbundle.Add(chipIdx);
	}

	public void SetTotal(long total)
	{
		// Undo is shown only when a nonzero total is restored.
		if (total == 0)
			BtnUndo.gameObject.SetActive(false);
		else BtnUndo.gameObject.SetActive(true);
		bundles[0].chipbundle.SetTotal(total);
	}

	public void SendBet() // +send package
	{
        this.ClearSpine();

        // send bet package
        long bet = bundles[0].chipbundle.Total;
		// The collider and skeleton are already off at this point, even when locked areas or empty
		// stacks return without sending.
		if (this.isLockedArea() || bet <= 0)
			return;

		//send package
		MPCS_BJ_BET_RES rlt = new MPCS_BJ_BET_RES();

		rlt.HWord = FPPacketBJ.HPD_BJ;
		rlt.LWord = FPPacketBJ.MPCS_BJ_BET_RES_TAG;

		rlt.cAreaIdx = areaOrder;

		// Splits the bet greedily from the highest chip index down, one packet per chip kind used.
		// With values 10, 50, 100 and bet 260: two of index 2 (type 4) leave 60, one of index 1
		// (type 2) leaves 10, one of index 0 (type 1) leaves 0. Non-positive values are skipped,
		// and a remainder below the smallest value is not sent.
		for (int i = BJManager.instance.betChipValues.Length - 1; i >= 0; i--)
		{
			if (BJManager.instance.betChipValues[i] <= 0)
				continue;

			int amt = (int)(bet / BJManager.instance.betChipValues[i]);
			if (amt > 0)
			{
				bet -= amt * BJManager.instance.betChipValues[i];

				rlt.wBetAmount = (ushort)amt;
				// The chip kind travels as a single bit, so index i is sent as 1 << i.
				rlt.bMoneyType = (byte) (1 << i);

				Debug.Log("Bet to " + areaOrder + " amount : " + amt + " type : " + (1 << i) + " ____  " + NetworkManager.SendPacketToGame(rlt));
			}
		}
        
        this.HideUndo();
	}
	#endregion


    /// <summary>
    /// Disables input on the area and hides the skeleton; PlayBasic brings the skeleton back later.
    /// </summary>
    public void ClearSpine()
    {
		gameObject.GetComponent<BoxCollider>().enabled = false;
		spine.gameObject.SetActive(false);
    }

    /// <summary>
    /// Like SendBet without the packet: locked areas return with Undo untouched, open ones hide
    /// Undo.
    /// </summary>
    public void ResetBet()
    {
        this.ClearSpine();

        if(this.isLockedArea())
        {
            return; // locked area
        }

        this.HideUndo();
    }

    #region Button Func
    /// <summary>
    /// Clear refunds this area's chips before BJManager.UnDo runs.
    /// </summary>
    public void OnUpUndo()
    {
        Clear();

        BJManager.instance.UnDo();
    }
    
    public void HideUndo()
    {
        this.BtnUndo.gameObject.SetActive(false);
    }

	public void SetEvenMoney()
	{
		// Offers even money only once per round and only with chips on the main hand.
		if (bundles[0].chipbundle.Total <= 0 || checkedEvenMoney != -1)
			return;

		checkedEvenMoney = 0;
		BtnEven.gameObject.SetActive(true);

	}

	public void SetEvenMoneyClicked()
	{
		// Acts only while the offer is pending; it hides the button and leaves the state at 0.
		if (checkedEvenMoney != 0)
			return;
		checkedEvenMoney = 0;
		BtnEven.gameObject.SetActive(false);

	}

	/// <summary>
	/// Marks even money as taken, sends command 32 for this area, then calls BJManager.CheckSkip.
	/// </summary>
	void OnUpEvenMoney()
	{
		BJManager.instance.sndPlayer.playSound(2);

		checkedEvenMoney = 1;
		BtnEven.gameObject.SetActive(false);

		// send even money
		NetworkManager.SendPacketToGame(new MPCS_BJ_INSURANCE_RES
			{
				HWord = FPPacketBJ.HPD_BJ,
				LWord = FPPacketBJ.MPCS_BJ_INSURANCE_RES_TAG,
				cAreaIdx = areaOrder,
				dwCommand = 32u
			});

		BJManager.instance.CheckSkip();
	}

	public void SetInsure()
	{
		// Needs an unasked offer, a nonzero bet and an account holding at least half the bet by
		// integer halving: a 1001 bet needs 500.
		if (checkedInsure != -1 || bundles[0].chipbundle.Total <= 0 || BJManager.instance.userInfoManager.myProfile.userAccount < bundles[0].chipbundle.Total / 2)
			return;
		checkedInsure = 0;
		BtnInsure.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows an insurance amount given by the caller on the sibling insurepos anchor and marks
	/// insurance as taken. The stack is cloned from the main chip stack on first use and reused
	/// afterward.
	/// </summary>
	public void SetInsurance(long money)
	{
		if (insureChipBundle == null)
		{
			insureChipBundle = GameObject.Instantiate(bundles[0].chipbundle.gameObject).GetComponent<BJBetChipBundle>();
		}

		insureChipBundle.transform.parent = transform.parent.Find("insurepos");
		insureChipBundle.transform.localPosition = Vector3.zero;
		insureChipBundle.transform.localScale = Vector3.one;

		insureChipBundle.SetTotal(money);
		insureChipBundle.gameObject.SetActive(true);
		checkedInsure = 1;
	}

	/// <summary>
	/// Pays half the main bet as insurance: sends command 16, takes the amount from the account,
	/// adds it to the total bet and flies the stack into insurepos, showing its amount when the 0.6
	/// second move ends.
	/// </summary>
	void OnUpInsure()
	{
		BJManager.instance.sndPlayer.playSound(2);

		checkedInsure = 1;
		BtnInsure.gameObject.SetActive(false);

		// send insure
		NetworkManager.SendPacketToGame(new MPCS_BJ_INSURANCE_RES
			{
				HWord = FPPacketBJ.HPD_BJ,
				LWord = FPPacketBJ.MPCS_BJ_INSURANCE_RES_TAG,
				cAreaIdx = areaOrder,
				dwCommand = 16u
			});

		// insure bet move animation
		if (insureChipBundle == null)
		{
			insureChipBundle = GameObject.Instantiate(bundles[0].chipbundle.gameObject).GetComponent<BJBetChipBundle>();
		}

		// Starts at getchipspos under the grandparent, so the move animates from there into this
		// area's insurepos.
		insureChipBundle.transform.parent = transform.parent.parent.Find("getchipspos");
		insureChipBundle.transform.localPosition = Vector3.zero;
		insureChipBundle.transform.localScale = Vector3.one;

		// The half is computed in float and truncated: a 1001 bet gives 500.
		insureChipBundle.SetTotal((long)(bundles[0].chipbundle.Total * 0.5f));
		insureChipBundle.gameObject.SetActive(true);
		insureChipBundle.HideAmount();

		BJManager.instance.userInfoManager.myProfile.userAccount -= (long)(bundles[0].chipbundle.Total * 0.5f);
		BJManager.instance.AddTotalBet((long)(bundles[0].chipbundle.Total * 0.5f));

		bundles[0].MoveCard(insureChipBundle.transform, transform.parent.Find("insurepos"), Vector3.zero, OnInsuranceChipBetted, 0.0f, 0.6f);
		BJManager.instance.CheckSkip();
	}

	public void OnInsuranceChipBetted()
	{
		insureChipBundle.ShowAmount();
	}
	#endregion

	#region Money Ani
	/// <summary>
	/// Only an active insurance stack is moved; after the delay it flies to the lostchipspos camera
	/// anchor, and 0.5 seconds later it is emptied and hidden.
	/// </summary>
	public void MoveInsuranceMoneyToDealer(float delay)
	{
		if (insureChipBundle != null && insureChipBundle.gameObject.activeSelf == true)
			StartCoroutine(MoneyToDealer(insureChipBundle, delay));
	}

	IEnumerator MoneyToDealer(BJBetChipBundle cb, float delay)
	{
		yield  return new WaitForSeconds(delay);

		BJManager.instance.sndPlayer.playSound(53);

		cb.HideAmount();

		bundles[0].MoveCard(cb.transform, GameObject.Find("/tk2dCamera/lostchipspos").transform, 0.0f, 0.3f);
		yield return new WaitForSeconds(0.5f);

		cb.Clear();
		cb.gameObject.SetActive(false);
	}

	/// <summary>
	/// Sends both the insurance stake and any payout stack to the player's getchipspos at the same
	/// time.
	/// </summary>
	public void GainInsuranceMoney()
	{
		if (insureChipBundle != null && insureChipBundle.gameObject.activeSelf == true)
		{
			insureChipBundle.HideAmount();
			StartCoroutine(MoneyToUser(insureChipBundle, 0));
		}


		if (insuranceGainChipBundle != null && insuranceGainChipBundle.gameObject.activeSelf == true)
		{
			StartCoroutine(MoneyToUser(insuranceGainChipBundle, 0));
		}
	}

	/// <summary>
	/// Builds a payout stack equal to the insurance stake at lostchipspos and flies it into
	/// insurepos/win over 0.6 seconds. It reads insureChipBundle, so insurance must have been
	/// placed first. GainEffect runs at once, not when the move ends.
	/// </summary>
	public void MoveInsuranceMoneyToUser(float delay)
	{
		if (insuranceGainChipBundle == null)
		{
			insuranceGainChipBundle = GameObject.Instantiate(bundles[0].chipbundle.gameObject).GetComponent<BJBetChipBundle>();
		}

		insuranceGainChipBundle.transform.parent = transform.parent.parent.Find("lostchipspos");
		insuranceGainChipBundle.transform.localPosition = Vector3.zero;
		insuranceGainChipBundle.transform.localScale = Vector3.one;

		insuranceGainChipBundle.SetTotal(insureChipBundle.Total);
		insuranceGainChipBundle.gameObject.SetActive(true);
		insuranceGainChipBundle.HideAmount();

		bundles[0].MoveCard(insuranceGainChipBundle.transform, transform.parent.Find("insurepos/win"), Vector3.zero, 0.0f, 0.6f);
		OnInsuranceGainChipBundle();
	}

	void OnInsuranceGainChipBundle()
	{
		insureChipBundle.GainEffect(insuranceGainChipBundle.Total);
	}
	#endregion

	#region Win Money Ani
	/// <summary>
	/// The sound plays before the delay, whereas MoneyToDealer waits first.
	/// </summary>
	IEnumerator MoneyToUser(BJBetChipBundle cb, float delay)
	{
		BJManager.instance.sndPlayer.playSound(53);

		yield return new WaitForSeconds(delay);

		cb.HideAmount();

		bundles[0].MoveCard(cb.transform, GameObject.Find("/tk2dCamera/getchipspos").transform, 0.0f, 0.3f);
		yield return new WaitForSeconds(0.5f);

		cb.Clear();
		cb.gameObject.SetActive(false);
	}
	#endregion

	#region Skip
	/// <summary>
	/// Declines whichever offer is pending, even money before insurance, by sending command 64;
	/// with neither pending nothing is sent.
	/// </summary>
	public void AttemptSkip()
	{
		if (checkedEvenMoney == 0)
			BtnEven.gameObject.SetActive(false);
		else if (checkedInsure == 0)
			BtnInsure.gameObject.SetActive(false);
		else
			return;
        
        // skip
		MPCS_BJ_INSURANCE_RES rlt = new MPCS_BJ_INSURANCE_RES();
		rlt.HWord = FPPacketBJ.HPD_BJ;
		rlt.LWord = FPPacketBJ.MPCS_BJ_INSURANCE_RES_TAG;
		rlt.cAreaIdx = areaOrder;
		rlt.dwCommand = 64u;

		Debug.Log("Attempt Skip : " + areaOrder);
		NetworkManager.SendPacketToGame(rlt);
	}
	#endregion

	#region Split
	/// <summary>
	/// Only reveals the button; SetCommand checks that the account covers the bet before calling
	/// this.
	/// </summary>
	public void SetSplit()
	{
		Debug.Log(bundles[0].chipbundle.Total + " > " + BJManager.instance.userInfoManager.myProfile.userAccount);

		BtnSplit.gameObject.SetActive(true);
	}

	public void OnUpSplit() // true split
	{
		BJManager.instance.sndPlayer.playSound(2);
		BtnSplit.gameObject.SetActive(false);
        
		BJManager.instance.PlaySplitSpine(this.transform);
		StartCoroutine(DoSplit());
	}

	/// <summary>
	/// Moves the second card and a copy of the bet onto the second hand and charges the account for
	/// it. Cards and chips then tween along the sp0 and sp1 paths under pos[0] for 0.6 seconds.
	/// Only after that wait are the hands reparented to pos[1] and pos[2] and command 8 sent for
	/// this area.
	/// </summary>
	IEnumerator DoSplit()
	{
		// 두번째 bundle에 첫번째 bundle 복사
		bundles[1].chipbundle.SetTotal(bundles[0].chipbundle.Total);
		BJManager.instance.userInfoManager.myProfile.userAccount -= bundles[0].chipbundle.Total;
		BJManager.instance.AddTotalBet(bundles[0].chipbundle.Total);

		// spretion card
		bundles[1].Cards.Add(bundles[0].Cards[1]);

		// The moved card takes the second hand's order: back at the base value, front one above
		// it.
		bundles[1].Cards[0].t.Find("front").GetComponent<tk2dSprite>().SortingOrder = bundles[1].baseSortingOrder + 1;
		bundles[1].Cards[0].t.Find("back").GetComponent<tk2dSprite>().SortingOrder = bundles[1].baseSortingOrder;

		// Removing index 1 after the copy leaves the first card alone in the main hand.
		bundles[0].Cards.RemoveAt(1);

		bundles[0].SetFirstCard();
		bundles[1].SetFirstCard();

		HOTween.To(bundles[0].trsCard, 0.6f, new TweenParms().Prop("position", pos[0].Find("play/sp0").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear).OnUpdate(bundles[0].OnMoveCard2Update));
		HOTween.To(bundles[1].trsCard, 0.6f, new TweenParms().Prop("position", pos[0].Find("play/sp1").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear).OnUpdate(bundles[1].OnMoveCard2Update));
		HOTween.To(bundles[0].chipbundle.transform, 0.6f, new TweenParms().Prop("position", pos[0].Find("chips/sp0").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear));
		HOTween.To(bundles[1].chipbundle.transform, 0.6f, new TweenParms().Prop("position", pos[0].Find("chips/sp1").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear));

		yield return new WaitForSeconds(0.6f);
		bundles[0].SetParent(pos[1]);
		bundles[1].SetParent(pos[2]);

		BJManager.instance.SendCommand(areaOrder, 0, 8);
		yield return 0;
	}

	/// <summary>
	/// Puts both hands straight into the split layout with zero-length tweens, with no charge and
	/// no packet, unlike DoSplit.
	/// </summary>
	public void SettingSplit()
	{
		HOTween.To(bundles[0].trsCard, 0.0f, new TweenParms().Prop("position", pos[0].Find("play/sp0").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear).OnUpdate(bundles[0].OnMoveCard2Update));
		HOTween.To(bundles[1].trsCard, 0.0f, new TweenParms().Prop("position", pos[0].Find("play/sp1").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear).OnUpdate(bundles[1].OnMoveCard2Update));
		HOTween.To(bundles[0].chipbundle.transform, 0.0f, new TweenParms().Prop("position", pos[0].Find("chips/sp0").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear));
		HOTween.To(bundles[1].chipbundle.transform, 0.0f, new TweenParms().Prop("position", pos[0].Find("chips/sp1").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear));

		bundles[0].SetParent(pos[1]);
		bundles[1].SetParent(pos[2]);
	}

	/// <summary>
	/// Toggles activePlace and swaps the hands between the pos[1] and pos[2] anchors over 0.4
	/// seconds. Only when the new index is 1 are the hands also reparented. After 0.1 seconds the
	/// main hand is drawn at -20 and the second at 20 in both cases; 0.5 seconds later scores are
	/// repositioned and the active hand's score plays.
	/// </summary>
	public IEnumerator RotationPlace() // true split
	{
		activePlace = (sbyte)((activePlace + 1) % 2);

		if (activePlace == 1)
		{
			HOTween.To(bundles[0].trsCard, 0.4f, new TweenParms().Prop("position", pos[1].Find("play/sp1").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear).OnUpdate(bundles[0].OnMoveCard2Update));
			HOTween.To(bundles[0].chipbundle.transform, 0.4f, new TweenParms().Prop("position", pos[1].Find("chips/sp1").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear));

			HOTween.To(bundles[1].trsCard, 0.4f, new TweenParms().Prop("position", pos[2].Find("play/sp0").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear).OnUpdate(bundles[1].OnMoveCard2Update));
			HOTween.To(bundles[1].chipbundle.transform, 0.4f, new TweenParms().Prop("position", pos[2].Find("chips/sp0").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear));

			bundles[0].SetParent(pos[2]);
			bundles[1].SetParent(pos[1]);
		}
		else
		{
			HOTween.To(bundles[0].trsCard, 0.4f, new TweenParms().Prop("position", pos[2].Find("play/sp0").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear).OnUpdate(bundles[0].OnMoveCard2Update));
			HOTween.To(bundles[0].chipbundle.transform, 0.4f, new TweenParms().Prop("position", pos[2].Find("chips/sp0").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear));

			HOTween.To(bundles[1].trsCard, 0.4f, new TweenParms().Prop("position", pos[1].Find("play/sp1").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear).OnUpdate(bundles[1].OnMoveCard2Update));
			HOTween.To(bundles[1].chipbundle.transform, 0.4f, new TweenParms().Prop("position", pos[1].Find("chips/sp1").GetComponent<HOPath>().MakePlugVector3Path(), true).Loops(1).Ease(EaseType.Linear));
		}

		yield return new WaitForSeconds(0.1f);
		bundles[0].SetSortingOrder(-20);
		bundles[1].SetSortingOrder(20);

		yield return new WaitForSeconds(0.5f);
		bundles[0].ReposScore();
		bundles[1].ReposScore();

		bundles[activePlace].score.PlayScore();
		yield return 0;
	}

	/// <summary>
	/// Same toggle without movement: only sort orders change, raising the hand at index 0 when
	/// activePlace becomes 1 and the second hand when it becomes 0.
	/// </summary>
	public IEnumerator SwapPlace()
	{
		activePlace = (sbyte)((activePlace + 1) % 2);
		Debug.Log("swap place : " + activePlace);

		if (activePlace == 1)
		{
			bundles[0].SetSortingOrder(20);
			bundles[1].SetSortingOrder(-20);
		}
		else
		{
			bundles[0].SetSortingOrder(-20);
			bundles[1].SetSortingOrder(20);
		}

		bundles[0].ReposScore();
		bundles[1].ReposScore();

		bundles[activePlace].score.PlayScore();
		yield return 0;
	}
	#endregion

	#region Ani
	public void HideButtons()
	{
		BtnSplit.gameObject.SetActive(false);
		BtnInsure.gameObject.SetActive(false);
		BtnEven.gameObject.SetActive(false);
		BtnUndo.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reveals at most one option per call, testing bits in the order 32, 16, 8; insurance and
	/// split also need the account to cover half or all of the main bet. With 48 only even money is
	/// offered.
	/// </summary>
	public void SetCommand(uint dwCommand)
	{
		if ((dwCommand & 32u) > 0)
			SetEvenMoney();
		else if ((dwCommand & 16u) > 0 && BJManager.instance.userInfoManager.myProfile.userAccount >= bundles[0].chipbundle.Total / 2)
			SetInsure();
		else if ((dwCommand & 8u) > 0 && BJManager.instance.userInfoManager.myProfile.userAccount >= bundles[0].chipbundle.Total)
			SetSplit();
	}

	/// <summary>
	/// Returns true only when both hands move; because of &amp;&amp;, the second hand is not asked
	/// if the first returns false.
	/// </summary>
	public bool MoveToPlay()
	{
		spine.gameObject.SetActive(true);
		PlaySelect();

		return (bundles[0].MoveToPlay() && bundles[1].MoveToPlay());
	}

	public void MoveToGround()
	{
		spine.gameObject.SetActive(false);
		bundles[0].MoveToGround();
		bundles[1].MoveToGround();
	}

	/// <summary>
	/// Index 0 picks the main stack and any other value the second; the stack flies to lostchipspos
	/// and is hidden after 0.3 seconds without being cleared.
	/// </summary>
	public IEnumerator ChipAni(sbyte placeidx, long money)
	{
		BJBetChipBundle cb = placeidx == 0 ? bundles[0].chipbundle : bundles[1].chipbundle;
		cb.HideAmount();

		bundles[0].MoveCard(cb.transform, GameObject.Find("/tk2dCamera/lostchipspos").transform, 0.0f, 0.3f);
		yield return new WaitForSeconds(0.3f);

		cb.gameObject.SetActive(false);
	}
	#endregion
	#endregion
}
