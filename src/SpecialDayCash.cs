/*
 * Runs a three-box gift popup in one of two modes: SetUpBoxSelection lets the player pick a box
 * for an existing order, and SetUpBuy offers the boxes as an in-app purchase. ShowAnimation starts
 * ShowAnimation2, which slides the window in and shows the amounts; in selection mode only, it
 * then hides them, shuffles the boxes through SpecialDayBoxMoveEffect and enables the box
 * colliders. A pick sends the order id to the server. On code "00" the chosen box shows
 * lEarnMoney, the others show the remaining amounts, and the collect button credits the returned
 * balance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using Spine.Unity;
using UnityEngine;

public class SpecialDayCash : CPopupBase
{
    [SerializeField]
    private GameObject[] arrGoBox;

    [SerializeField]
    private tk2dSprite sprMainText;

    [SerializeField]
    private tk2dSprite sprBuyCollect;

    [SerializeField]
    private SkeletonAnimation spineBuyCollect;
    private BoxCollider colliderCollect;

    /// <summary>
    /// Amounts in the order received, not sorted. money1 is the prize (lEarnMoney), and the two
    /// unpicked boxes later show arrLmonies[1] and arrLmonies[2] through the order counter in
    /// SelectAnimation.
    /// </summary>
    private long[] arrLmonies = new long[3];
    private SkeletonAnimation[] arrSkaBoxAni;
    private SkeletonAnimation titleAni;
    private SkeletonAnimation aliceAni;
    private tk2dTextMesh[] arrSysfBoxGold;
    private Vector3[] arrv3TextMovePos = new Vector3[3];
    /// <summary>
    /// selectedFontPosY comes from the middle box text and unselectedFontPosY from the left one.
    /// Both are captured in SetUpBoxSelection before any tween moves the texts, and SetText moves
    /// revealed amounts to these heights.
    /// </summary>
    private float selectedFontPosY;
    private float unselectedFontPosY;
    
    private long lEarnMoney;
    private string strUpText;
    private string szOrderId;
    private N_SoundPlayer sndPlayer;

    private float price;
    private int item_no;
    private Coroutine coroutineShowAnimation2;

    /// <summary>
    /// Balance returned with a successful pick; it is applied to the account only when collect is
    /// clicked.
    /// </summary>
    private long lAccountReal;
    /// <summary>
    /// 1-based box number (1 left, 2 middle, 3 right); array indexing subtracts one.
    /// </summary>
    private int nSelectItemNum;

    /// <summary>
    /// An order id must be set here for SelectGiftBox to act. The prompt text, the collect button
    /// and its collider, and the exit button are all hidden, so picking a box after the intro is
    /// the only way forward.
    /// </summary>
    public void SetUpBoxSelection(string szOrderId, long money1, long money2, long money3)
    {
        this.szOrderId = szOrderId;

        arrLmonies[0] = money1;
        arrLmonies[1] = money2;
        arrLmonies[2] = money3;
        lEarnMoney = money1;

        List<long> deLongList = new List<long>();
        deLongList.Add(money1);
        deLongList.Add(money2);
        deLongList.Add(money3);
        var orderList = deLongList.OrderByDescending(n => n).ToList();

        sprMainText.gameObject.SetActive(false);

        sprBuyCollect.gameObject.SetActive(false);
        spineBuyCollect.gameObject.SetActive(false);
        // The collider on the parent of sprBuyCollect is shared by the buy and collect buttons.
        colliderCollect = sprBuyCollect.transform.parent.gameObject.GetComponent<BoxCollider>();
        colliderCollect.enabled = false;

        // Exit BTN Inactive
        windowObj.transform.Find("ExitBtn").gameObject.SetActive(false);

        // Setting the BOX & Money
        arrSkaBoxAni = new SkeletonAnimation[arrGoBox.Length];
        arrSysfBoxGold = new tk2dTextMesh[arrGoBox.Length];
        for (int i = 0; i < arrGoBox.Length; i++)
        {
            arrSkaBoxAni[i] = arrGoBox[i].transform.FindChild("BoxAni").GetComponent<SkeletonAnimation>();
            arrSkaBoxAni[i].AnimationName = "idle";
            arrSkaBoxAni[i].Reset();

            arrSysfBoxGold[i] = arrGoBox[i].transform.FindChild("sysfont").GetComponent<tk2dTextMesh>();
            arrSysfBoxGold[i].gameObject.SetActive(true);

            // This places the largest amount in the middle. For 500, 2000, 1000 the sorted list is
            // 2000, 1000, 500, so the left box shows 1000, the middle 2000 and the right 500. Any
            // box past the third shows the smallest amount.
            switch (i)
            {
                case 0:
                    arrSysfBoxGold[i].text = GameManager.Instance.ToStringMoney(orderList[1], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
                    break;

                case 1:
                    arrSysfBoxGold[i].text = GameManager.Instance.ToStringMoney(orderList[0], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
                    break;

                case 2:
                    arrSysfBoxGold[i].text = GameManager.Instance.ToStringMoney(orderList[2], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
                    break;

                default:
                    arrSysfBoxGold[i].text = GameManager.Instance.ToStringMoney(orderList[2], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
                    break;
            }
        }

        // Setting the MoveTo Position
        unselectedFontPosY = arrSysfBoxGold[0].transform.localPosition.y;
        selectedFontPosY = arrSysfBoxGold[1].transform.localPosition.y;
    }

    /// <summary>
    /// Sets up the boxes and amounts the same way as SetUpBoxSelection, but switches on the
    /// animated buy button and its collider and keeps item_no as the product code. szOrderId is
    /// left as it was, the exit button is not hidden, and the font heights are not captured.
    /// </summary>
    public void SetUpBuy(float price, int item_no, long money1, long money2, long money3)
    {
        this.price = price;
        this.item_no = item_no;

        arrLmonies[0] = money1;
        arrLmonies[1] = money2;
        arrLmonies[2] = money3;

        List<long> deLongList = new List<long>();
        deLongList.Add(money1);
        deLongList.Add(money2);
        deLongList.Add(money3);
        var orderList = deLongList.OrderByDescending(n => n).ToList();

        sprMainText.SetSprite("christmas_text_chips");

        // ACTIVE BUY ANIMATION BUTTON
        sprBuyCollect.gameObject.SetActive(false);
        spineBuyCollect.gameObject.SetActive(true);
        colliderCollect = sprBuyCollect.transform.parent.gameObject.GetComponent<BoxCollider>();
        colliderCollect.enabled = true;

        // Setting the BOX & Money
        arrSkaBoxAni = new SkeletonAnimation[arrGoBox.Length];
        arrSysfBoxGold = new tk2dTextMesh[arrGoBox.Length];
        for (int i = 0; i < arrGoBox.Length; i++)
        {
            arrSkaBoxAni[i] = arrGoBox[i].transform.FindChild("BoxAni").GetComponent<SkeletonAnimation>();
            arrSkaBoxAni[i].AnimationName = "idle";
            arrSkaBoxAni[i].Reset();

            arrSysfBoxGold[i] = arrGoBox[i].transform.FindChild("sysfont").GetComponent<tk2dTextMesh>();
            arrSysfBoxGold[i].gameObject.SetActive(true);

            switch (i)
            {
                case 0:
                    arrSysfBoxGold[i].text = GameManager.Instance.ToStringMoney(orderList[1], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
                    break;

                case 1:
                    arrSysfBoxGold[i].text = GameManager.Instance.ToStringMoney(orderList[0], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
                    break;

                case 2:
                    arrSysfBoxGold[i].text = GameManager.Instance.ToStringMoney(orderList[2], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
                    break;

                default:
                    arrSysfBoxGold[i].text = GameManager.Instance.ToStringMoney(orderList[2], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
                    break;
            }
        }
    }

    /// <summary>
    /// Playing the Animation each time.
    /// </summary>
    protected override IEnumerator ShowAnimation()
    {
        // The handle is kept so that onClickBtnClose can stop the intro; this coroutine itself
        // ends after one frame.
        coroutineShowAnimation2 = StartCoroutine("ShowAnimation2");
        yield return 0;
    }

    protected IEnumerator ShowAnimation2()
    {
        int i;

        sndPlayer = gameObject.GetComponent<N_SoundPlayer>();

        for (i = 0; i < arrGoBox.Length; i++)
        {
            // Box colliders stay off for the whole intro, so no box can be picked during the
            // shuffle.
            arrGoBox[i].GetComponent<BoxCollider>().enabled = false;
        }

        titleAni = windowObj.transform.Find("Bg/title").GetComponent<SkeletonAnimation>();
        aliceAni = windowObj.transform.Find("Bg/alice").GetComponent<SkeletonAnimation>();

        windowObj.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(0.1f);

        HotweenAnimation.MoveTo(windowObj.transform, new Vector3(0f, 0f, -1f), 0, 0.8f, Holoville.HOTween.EaseType.EaseInSine, null);
        yield return new WaitForSeconds(1f);

        for (i = 0; i < arrGoBox.Length; i++)
        {
            arrSysfBoxGold[i].gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(2f);

        // Buy mode stops here. The amounts stay visible, the boxes are not shuffled and their
        // colliders stay off, which leaves the buy button as the only action.
        if (spineBuyCollect != null && spineBuyCollect.gameObject.activeSelf)
        {
            coroutineShowAnimation2 = null;
            yield break;
        }

        // 메외어가 날아가는 애니메이션
        for (i = 0; i < arrGoBox.Length; i++)
        {
            arrv3TextMovePos[i] = arrSysfBoxGold[i].transform.position;
            // Shrinks all three texts to zero over 0.5 s. Because the call is inside the loop, the
            // same three tweens start once per box.
            FontScaleBetween(false);

            // 머니박스가 사용자의 시선까지 올라옴.
            HotweenAnimation.MoveTo(arrSysfBoxGold[i].transform, new Vector3(0, -50, -5), 0, 1.1f, Holoville.HOTween.EaseType.EaseInSine);
        }
        sndPlayer.playSound(3);
        yield return new WaitForSeconds(1.1f);

        // 머니박스가 제자리에 돌아가면서 어느곳으로 갈지 결정함.
        arrGoBox[0].GetComponent<SpecialDayBoxMoveEffect>().Set(2);
        arrGoBox[1].GetComponent<SpecialDayBoxMoveEffect>().Set(1);

        sndPlayer.playSound(1);
        yield return new WaitForSeconds(0.6f);

        arrGoBox[0].GetComponent<SpecialDayBoxMoveEffect>().Set(3);
        arrGoBox[2].GetComponent<SpecialDayBoxMoveEffect>().Set(2);

        sndPlayer.playSound(1);
        yield return new WaitForSeconds(0.6f);

        arrGoBox[0].GetComponent<SpecialDayBoxMoveEffect>().Set(1);
        arrGoBox[1].GetComponent<SpecialDayBoxMoveEffect>().Set(3);

        sndPlayer.playSound(1);
        yield return new WaitForSeconds(0.6f);

        arrGoBox[0].GetComponent<SpecialDayBoxMoveEffect>().Set(2);
        arrGoBox[1].GetComponent<SpecialDayBoxMoveEffect>().Set(2);

        sndPlayer.playSound(1);
        yield return new WaitForSeconds(0.42f);

        arrGoBox[0].GetComponent<SpecialDayBoxMoveEffect>().Set(1);
        arrGoBox[2].GetComponent<SpecialDayBoxMoveEffect>().Set(3);

        sndPlayer.playSound(2);
        yield return new WaitForSeconds(0.42f);

        // 머니박스 애니메이션 초기화
        for (i = 0; i < arrGoBox.Length; i++)
        {
            // Boxes return to a looping idle at normal speed before picking is enabled and the
            // "pick" prompt appears.
            arrSkaBoxAni[i] = arrGoBox[i].transform.FindChild("BoxAni").GetComponent<SkeletonAnimation>();
            arrSkaBoxAni[i].AnimationName = "idle";
            arrSkaBoxAni[i].timeScale = 1f;
            arrSkaBoxAni[i].loop = true;
            arrSkaBoxAni[i].Reset();

            arrGoBox[i].GetComponent<BoxCollider>().enabled = true;
        }

        sprMainText.SetSprite("christmas_text_pick");
        sprMainText.gameObject.SetActive(true);
        coroutineShowAnimation2 = null;
    }

    /// <summary>
    /// Only acts when an order id is set. An unrecognised item name leaves nSelectItemNum
    /// unchanged. All box colliders are disabled, so one pick sends one request.
    /// </summary>
    public void SelectGiftBox(tk2dUIItem _tkClickItem)
    {
        if(string.IsNullOrEmpty(szOrderId))        
            return;

        string targetGiftBoxName = _tkClickItem.name;
        switch (targetGiftBoxName)
        {
            case "Left_Gift":
                nSelectItemNum = 1;
                break;

            case "Middle_Gift":
                nSelectItemNum = 2;
                break;

            case "Right_Gift":
                nSelectItemNum = 3;
                break;
        }
        
        for (int i = 0; i < arrGoBox.Length; i++)
        {
            arrGoBox[i].GetComponent<BoxCollider>().enabled = false;
        }

        sprMainText.gameObject.SetActive(false);

        MGASClient.MGASElement mgasElement = MGASClient.MGASElement.Create();

        AndroidManager.Instance.mgasclient.Enq(
            mgasElement.SetController("Payment/PaymentChipBox/v1")
            .SetParam(
                new MGASClient.MGASSetParam(delegate(MGASClient.MGASElement el)
                {
                    // Without a user number or login token, the delegate adds no body parameters
                    // and returns false.
                    if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                        return false;

                    el.AddBodyParam("usn", GlobalData.g_iUSN)
                    .AddBodyParam("login_token", GlobalData.g_strLoginToken)
                    .AddBodyParam("order_id", szOrderId);
                    
                    return true;
                })
            )
            .SetCallback(ApiSpecialDayCashChipBoxCheckCallback)
            .SetTimeout(10)
            .SetRetryCount(2)
        );
    }

    /// <summary>
    /// Coroutines started on AndroidManager.Instance run with that object's lifetime, not this
    /// popup's.
    /// </summary>
    public void OnClickAlice(tk2dUIItem item)
    {
        AndroidManager.Instance.StartCoroutine(playAliceAniTouch());
    }

    /// <summary>
    /// One collider serves both buttons. A visible spine buy button means buy mode; otherwise the
    /// click collects.
    /// </summary>
    public void OnClickCollect(tk2dUIItem item)
    {
        if (spineBuyCollect.gameObject.activeSelf)
        {
            OnClickBuyItem();
        }
        else
        {
            OnClickCollect();
        }
    }

    /// <summary>
    /// The offer type is recorded on lastOffer before Close and InAppBuy are called. The product
    /// code is item_no as decimal text.
    /// </summary>
    private void OnClickBuyItem()
    {
        spineBuyCollect.gameObject.SetActive(false);
        colliderCollect.enabled = false;

        string productCode = string.Empty;
        productCode = item_no.ToString();

        Debug.Log("BuySpecialDayChipBox :: " + productCode);

        AndroidManager.Instance.lastOffer = new OFFER_LIST_EXT();
        AndroidManager.Instance.lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.SPECIAL_DAY_CHIP_BOX;

        Close();

        AndroidManager.Instance.InAppBuy(productCode);
    }

    private void OnClickCollect()
    {
        sprBuyCollect.gameObject.SetActive(false);
        colliderCollect.enabled = false;

        // Nothing is credited when lEarnMoney is 0 or less. Otherwise the account is set to the
        // server's AccountReal, the coin effect plays without its own money update, and the top
        // menu is refreshed afterwards.
        if(lEarnMoney > 0)
        {
            // ACCOUNT_REAL 값 적용
            GlobalData.SetUserAccount(lAccountReal);

            CPopupManager.Instance.showEarnMoneyCoinEffNoMoneyUpdate(0, lEarnMoney, 0);
            GlobalData.updateTopMenuMoney();
        }

        FindObjectOfType<CasinoLobby>().showNextOrderPop();

        Close();
    }

    /// <summary>
    /// The intro is stopped first so that its later steps, such as re-enabling the box colliders,
    /// do not run after closing. The base close then runs, and the lobby moves to its next popup.
    /// </summary>
    public override void onClickBtnClose()
    {
        if(coroutineShowAnimation2 != null)
        {        
            StopCoroutine(coroutineShowAnimation2);
            coroutineShowAnimation2 = null;
        }
        
        base.onClickBtnClose();

        FindObjectOfType<CasinoLobby>().showNextOrderPop();
    }

    #region ChipBox Callback
    /// <summary>
    /// Only PROC_STAT "00" counts as success. Codes "22" and "41", any other code, a missing
    /// PROC_STAT (left as an empty string), a null parse result and a failed request all go through
    /// closeByError. On success the picked box opens, and the title and aliceAni animations start.
    /// </summary>
    private void ApiSpecialDayCashChipBoxCheckCallback(MGASClient.RESULT result, string text)
    {
        // Non-success results and unreadable bodies close the popup and move to the next lobby popup.
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log("ApiSpecialDayCashChipBoxCheckCallback :: ResponseApi => " + text);

            JSONNode res_root = JSON.Parse(text);

            if (res_root != null)
            {
                string sRetCode = string.Empty;
                
				JSONNode retCodeNode = res_root["Result"]["PROC_STAT"];

                if (retCodeNode != null)
                {
                    sRetCode = retCodeNode.Value;
                }

                Debug.Log("ApiSpecialDayCashChipBoxCheckCallback :: Result Code => " + sRetCode);

                if (sRetCode.Equals("00"))
                {
                    // Stored now but applied only in OnClickCollect.
                    lAccountReal = res_root["List"]["AccountReal"].AsLong;
                    SelectAnimation(true);

                    AndroidManager.Instance.StartCoroutine(playTitleAni());
                    AndroidManager.Instance.StartCoroutine(playAliceAni());
                }
                else if ("22".Equals(sRetCode))
                {
                    closeByError();
                }
                else if ("41".Equals(sRetCode))
                {
                    closeByError();
				}
				else
				{
					closeByError();
				}
            }
            else
            {
                closeByError();
            }
        }
        else
        {
            closeByError();
        }
    }
    #endregion

    private void closeByError()
    {
        FindObjectOfType<CasinoLobby>().showNextOrderPop();
        Close();
    }

    /// <summary>
    /// Plays "change" once, then after 2 s switches to a looping "win_loop".
    /// </summary>
    private IEnumerator playTitleAni()
    {
        titleAni.AnimationName = "change";
        titleAni.loop = false;
        titleAni.Reset();

        yield return new WaitForSeconds(2);

        titleAni.AnimationName = "win_loop";
        titleAni.loop = true;
        titleAni.Reset();
    }

    /// <summary>
    /// aliceAni's collider is off while "select" plays at triple speed for 1.1 s, so touches cannot
    /// restart it partway through. It then returns to a looping idle.
    /// </summary>
    private IEnumerator playAliceAni()
    {
        aliceAni.gameObject.GetComponent<BoxCollider>().enabled = false;

        aliceAni.AnimationName = "select";
        aliceAni.loop = false;
        aliceAni.timeScale = 3f;
        aliceAni.Reset();

        yield return new WaitForSeconds(1.1f);

        aliceAni.AnimationName = "idle";
        aliceAni.loop = true;
        aliceAni.timeScale = 1f;
        aliceAni.Reset();

        aliceAni.gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Works like playAliceAni, but replays idle at triple speed as the reaction to a touch.
    /// </summary>
    private IEnumerator playAliceAniTouch()
    {
        aliceAni.gameObject.GetComponent<BoxCollider>().enabled = false;

        aliceAni.AnimationName = "idle";
        aliceAni.loop = false;
        aliceAni.timeScale = 3f;
        aliceAni.Reset();

        yield return new WaitForSeconds(1.1f);

        aliceAni.AnimationName = "idle";
        aliceAni.loop = true;
        aliceAni.timeScale = 1f;
        aliceAni.Reset();

        aliceAni.gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Runs twice per pick. With true it opens only the chosen box, starts SetText for it and plays
    /// sound 4. When that text's tween completes, it runs again with false, which plays "noselect"
    /// on each other box and numbers them 1 and 2 in index order. For example, picking the middle
    /// box gives the left box arrLmonies[1] and the right box arrLmonies[2].
    /// </summary>
    private void SelectAnimation(bool _isSelectBox)
    {
        int nOrder = 0;
        for (int i = 0; i < arrSkaBoxAni.Length; i++)
        {
            if (_isSelectBox)
            {
                if (nSelectItemNum - 1 == i)
                {
                    Debug.Log("<color=red>SetAnimation => Select -> " + nSelectItemNum + "</color>");

                    arrSkaBoxAni[i].AnimationName = "select";
                    arrSkaBoxAni[i].loop = false;
                    arrSkaBoxAni[i].Reset();

                    // TEXT 변화
                    StartCoroutine(SetText(nSelectItemNum, 2));

                    break;
                }                
            }
            else
            {
                if (nSelectItemNum - 1 == i)
                    continue;

                Debug.Log("<color=red>SetAnimation => noSelect -> " + i + "</color>");

                arrSkaBoxAni[i].AnimationName = "noselect";
                arrSkaBoxAni[i].loop = false;
                arrSkaBoxAni[i].Reset();
                
                // TEXT 변화
                StartCoroutine(SetText(i + 1, ++nOrder));
            }
        }

        if (_isSelectBox) sndPlayer.playSound(4);
        else sndPlayer.playOneDumpSound(5, 0.5f);
    }

    /// <summary>
    /// Waits 1 s for the box animation, then resets the text to its parent's origin before tweening
    /// it up.
    /// </summary>
    private IEnumerator SetText(int _nTextBoxNum ,int order = -1)
    {
        yield return new WaitForSeconds(1f);

        arrSysfBoxGold[_nTextBoxNum - 1].transform.localPosition = Vector3.zero;

        // The picked text shows lEarnMoney at scale 0.6, and its arrival triggers the unpicked
        // pass. Unpicked texts turn gray at scale 0.5, and each arrival shows the collect button.
        // FontScaleBetween restores the transform scale that the intro shrank to zero.
        if (_nTextBoxNum == nSelectItemNum)
        {
            arrSysfBoxGold[_nTextBoxNum - 1].text = GameManager.Instance.ToStringMoney(lEarnMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
            arrSysfBoxGold[_nTextBoxNum - 1].scale = new Vector3(0.6f, 0.6f, 0.6f);

            FontScaleBetween(true, _nTextBoxNum);
            HotweenAnimation.MoveTo(arrSysfBoxGold[_nTextBoxNum - 1].transform, new Vector3(0, selectedFontPosY, -5), 0, 0.5f, Holoville.HOTween.EaseType.EaseInSine, delegate ()
            {
                SelectAnimation(false);
            });
        }
        else
        {
            arrSysfBoxGold[_nTextBoxNum - 1].text = GameManager.Instance.ToStringMoney(arrLmonies[order], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
            arrSysfBoxGold[_nTextBoxNum - 1].color = new Color(.5f, 0.5f, .5f);
            arrSysfBoxGold[_nTextBoxNum - 1].scale = new Vector3(0.5f, 0.5f, 0.5f);

            FontScaleBetween(true, _nTextBoxNum);
            HotweenAnimation.MoveTo(arrSysfBoxGold[_nTextBoxNum - 1].transform, new Vector3(0, unselectedFontPosY, -5), 0, 0.5f, Holoville.HOTween.EaseType.EaseInSine, delegate ()
            {
                sprBuyCollect.gameObject.SetActive(true);
                colliderCollect.enabled = true;
            });
        }
    }

    /// <summary>
    /// With true and 0, all three texts grow to full size over 0.3 s; with true and n, only text n
    /// (1-based) grows; with false, all three shrink to zero over 0.5 s. The loops are fixed at
    /// three, so arrSysfBoxGold must hold at least three texts.
    /// </summary>
    private void FontScaleBetween(bool _isSizeUp, int _nFontPos = 0)
    {
        if (_isSizeUp && _nFontPos == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                HotweenAnimation.ScaleTo(arrSysfBoxGold[i].transform, new Vector3(1f, 1f, 1f), 0, 0.3f, Holoville.HOTween.EaseType.AnimationCurve);
            }
        }
        else if (_isSizeUp && _nFontPos != 0)
        {
            HotweenAnimation.ScaleTo(arrSysfBoxGold[_nFontPos - 1].transform, new Vector3(1f, 1f, 1f), 0, 0.3f, Holoville.HOTween.EaseType.AnimationCurve);
        }

        if (!_isSizeUp)
        {
            for (int i = 0; i < 3; i++)
            {
                HotweenAnimation.ScaleTo(arrSysfBoxGold[i].transform, new Vector3(0f, 0f, 0f), 0, 0.5f, Holoville.HOTween.EaseType.AnimationCurve);
            }
        }
    }
}
