/*
 * Plays one baccarat deal from a card-deal packet and returns the table to its idle state
 * afterwards. showCardResult starts the moveCardsInterval coroutine. It flies the first four cards
 * in with moveToTarget and reveals them with peel animations, then deals third cards only when
 * their bytes differ from 0x80. It updates the running totals through the bankerSum and playerSum
 * setters, then reports the outcome to BaccaratManager. hideDealCard sweeps every card to
 * cardCasePos and parks the six cards back at cardDeckPos. The coroutines share cardTrans,
 * cardSprs and the totals, so a new deal should start only after the previous one has finished and
 * been hidden.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine;
using Spine.Unity;

public class BCCardShower : MonoBehaviour {
    /// <summary>
    /// Slots 0–2 are the player cards and slots 3–5 the banker cards. cardSprs uses the same
    /// indexing. Awake reads six entries, so both arrays need at least six.
    /// </summary>
    public Transform[] cardTrans;
    public tk2dSprite[] cardSprs;

    private BaccaratManager baccaratManager;

    public tk2dTextMesh bankerTxt, playerTxt;
    private int _bankerSum, _playerSum;

    public SkeletonAnimation[] numLight;
    public Transform[] cardAniPres;
    public GameObject[] boardAniObjs;
    public Vector3 cardDeckPos, cardCasePos;
    private float moveTime = 0.3f;

    /// <summary>
    /// Not read anywhere in this class; the banker offset of 3 is written as a literal throughout.
    /// </summary>
    private int bankerIndex = 3;
    /// <summary>
    /// Layout for six cards, taken from the editor-placed positions in Awake. It is the resting
    /// place once third cards can appear.
    /// </summary>
    private Vector3[] cardsTarget6Pos = new Vector3[6];
    /// <summary>
    /// Layout for two cards per side, used during the initial four-card deal.
    /// </summary>
    private Vector3[] cardsTarget4Pos = new Vector3[4];

    /// <summary>
    /// Peak height of the arc in moveToTarget, added to y at the flight's midpoint.
    /// </summary>
    private float trajectoryHeight = 50f;
    /// <summary>
    /// Flight progress per second; at 4 a card lands after about 0.25 s.
    /// </summary>
    private float mvSpd = 4f;

    void Awake()
    {
        baccaratManager = FindObjectOfType<BaccaratManager>();

        for (int i = 0; i < cardsTarget6Pos.Length; i++)
        {
            // The scene positions are captured before the cards are moved away. This makes the
            // editor layout the deal target.
            cardsTarget6Pos[i] = cardTrans[i].localPosition;
            // Only x and y move to the deck, so each card keeps its own z depth and draw order.
            cardTrans[i].localPosition = new Vector3(cardDeckPos.x, cardDeckPos.y, cardTrans[i].localPosition.z);
        }

        cardsTarget4Pos[0] = cardsTarget6Pos[0];
        cardsTarget4Pos[2] = cardsTarget6Pos[3];
        // The second card of each side sits 98.4 units right of the first. It keeps the z depth of
        // the matching six-card slot, so the overlap order stays the same between layouts.
        cardsTarget4Pos[1] = new Vector3(cardsTarget4Pos[0].x + 98.4f, cardsTarget4Pos[0].y, cardsTarget6Pos[1].z);
        cardsTarget4Pos[3] = new Vector3(cardsTarget4Pos[2].x + 98.4f, cardsTarget4Pos[2].y, cardsTarget6Pos[4].z);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public int bankerSum
    {
        get
        {
            return _bankerSum;
        }

        set
        {
            // The value is stored modulo 10, so callers can pass raw sums and += works. For
            // example, 7 + 8 = 15 stores 5, and a later += 6 gives 11, which stores 1.
            _bankerSum = value % 10;
            bankerTxt.text = _bankerSum.ToString();

            // A total of 9 turns on and restarts the banker light animation. Other values leave
            // the light as it is.
            if (_bankerSum == 9)
            {
                numLight[1].gameObject.SetActive(true);
                numLight[1].Reset();
            }
        }
    }

    public int playerSum
    {
        get
        {
            return _playerSum;
        }

        set
        {
            // Same mod-10 rule as bankerSum; this one writes playerTxt and lights numLight[0].
            _playerSum = value % 10;
            playerTxt.text = _playerSum.ToString();

            if (_playerSum == 9)
            {
                numLight[0].gameObject.SetActive(true);
                numLight[0].Reset();

            }
        }
    }

    public void showCardResult(MPSC_BC_CARDDEAL_INFO pck)
    {
        StartCoroutine(moveCardsInterval(pck));
    }

    private IEnumerator moveCardsInterval(MPSC_BC_CARDDEAL_INFO pck)
    {
        #region set
        // Each card is parked at the deck and hidden first, so repeated deals start from the same
        // state. moveToTarget reactivates each card as it flies in.
        for (int i = 0; i < cardsTarget6Pos.Length; i++)
        {
            cardTrans[i].localPosition = new Vector3(cardDeckPos.x, cardDeckPos.y, cardTrans[i].localPosition.z);
            cardTrans[i].gameObject.SetActive(false);
        }

        byte[] playerCards = pck.rPlayerCard;
        byte[] bankerCards = pck.rBankerCard;

        for (int i = 0; i < 3; i++)
        {
            // Only the second card of each side (slots 1 and 4) is set face-up before dealing.
            // Slots 0 and 3 stay as card_back until their peel animation finishes, and slots 2 and
            // 5 until theirs does.
            if (i == 1)
            {
                cardSprs[i].SetSprite(GetTextureName(playerCards[i]));
                cardSprs[i + 3].SetSprite(GetTextureName(bankerCards[i]));
            }
            else
            {
                cardSprs[i].SetSprite("card_back");
                cardSprs[i + 3].SetSprite("card_back");
            }
        }
        #endregion

        #region deal
        // The deal alternates sides, 0.3 s apart, in the order slot 0, 3, 1, 4.
        for (int i = 0; i < 2; i++)
        {
            yield return new WaitForSeconds(0.3f);
            StartCoroutine(moveToTarget(i, cardsTarget4Pos[i], Vector3.one));
            yield return new WaitForSeconds(0.3f);
            StartCoroutine(moveToTarget(i + 3, cardsTarget4Pos[i + 2], Vector3.one));
        }
        yield return new WaitForSeconds(0.5f);

        // The player pair is enlarged 1.8× and moved to x = −90 and x = 90 for the reveal, then
        // returned to its six-card slots afterwards.
        HotweenAnimation.MoveTo(cardTrans[0], new Vector3(-90, 0, cardTrans[0].localPosition.z), 0, moveTime);
        HotweenAnimation.MoveTo(cardTrans[1], new Vector3(90, 0, cardTrans[1].localPosition.z), 0, moveTime);
        HotweenAnimation.ScaleTo(cardTrans[0], Vector3.one * 1.8f, 0, moveTime);
        HotweenAnimation.ScaleTo(cardTrans[1], Vector3.one * 1.8f, 0, moveTime);
        yield return new WaitForSeconds(0.7f);
        BaccaratManager.sndPlayer.playSound(8);
        BaccaratManager.sndPlayer.playSound(26);

        // The peel animation is attached as a child named "ani", and Find("ani") relies on that
        // name. It is placed 0.001 in front of the card so it draws over it. The card sprite is
        // hidden while the animation plays.
        Transform cardAniTranObj = (Transform)Instantiate(cardAniPres[1]);
        cardAniTranObj.parent = cardTrans[0];
        cardAniTranObj.localPosition = Vector3.back * 0.001f;
        cardAniTranObj.localScale = Vector3.one * 1.2f;
        cardAniTranObj.name = "ani";
        cardSprs[0].gameObject.SetActive(false);
        // The Spine animation is selected by the same name as the card sprite, so every sprite
        // name needs a matching animation.
        cardTrans[0].Find("ani").GetComponent<SkeletonAnimation>().state.SetAnimation(0, GetTextureName(playerCards[0]), false);

        // After 1.45 s the real sprite is restored under the animation. Another 0.16 s later the
        // animation object is destroyed, so no stale "ani" child is left for the next Find.
        yield return new WaitForSeconds(1.45f);
        cardSprs[0].gameObject.SetActive(true);
        cardSprs[0].SetSprite(GetTextureName(playerCards[0]));

        yield return new WaitForSeconds(0.16f);
        Destroy(cardTrans[0].Find("ani").gameObject);


        // Bit 0x0010 of nResult turns on board animation 4; it is shown right after the player's
        // reveal.
        if ((pck.nResult & 0x0010) > 0)
        {
            boardAniObjs[4].SetActive(true);
            boardAniObjs[4].GetComponent<SkeletonAnimation>().Reset();
        }
        playerTxt.gameObject.SetActive(true);
        // For example, a 9 and a 10 give 9 + 0 = 9, which lights numLight[0].
        playerSum = CardToInt(playerCards[0]) + CardToInt(playerCards[1]);
        // The total (0–9) selects sound indices 10–19.
        BaccaratManager.sndPlayer.playSound(10 + playerSum);
        yield return new WaitForSeconds(0.6f);
        HotweenAnimation.MoveTo(cardTrans[0], cardsTarget6Pos[0], 0, moveTime);
        HotweenAnimation.MoveTo(cardTrans[1], cardsTarget6Pos[1], 0, moveTime);
        HotweenAnimation.ScaleTo(cardTrans[0], Vector3.one, 0, moveTime);
        HotweenAnimation.ScaleTo(cardTrans[1], Vector3.one, 0, moveTime);

        yield return new WaitForSeconds(0.7f);
        HotweenAnimation.MoveTo(cardTrans[3], new Vector3(-90, 0, cardTrans[0].localPosition.z), 0, moveTime);
        HotweenAnimation.MoveTo(cardTrans[4], new Vector3(90, 0, cardTrans[1].localPosition.z), 0, moveTime);
        HotweenAnimation.ScaleTo(cardTrans[3], Vector3.one * 1.8f, 0, moveTime);
        HotweenAnimation.ScaleTo(cardTrans[4], Vector3.one * 1.8f, 0, moveTime);
        yield return new WaitForSeconds(0.7f);
        BaccaratManager.sndPlayer.playSound(9);
        BaccaratManager.sndPlayer.playSound(26);

        cardAniTranObj = (Transform)Instantiate(cardAniPres[1]);
        cardAniTranObj.parent = cardTrans[3];
        cardAniTranObj.localPosition = Vector3.back * 0.001f;
        cardAniTranObj.localScale = Vector3.one * 1.2f;
        cardAniTranObj.name = "ani";
        cardSprs[3].gameObject.SetActive(false);
        cardTrans[3].Find("ani").GetComponent<SkeletonAnimation>().state.SetAnimation(0, GetTextureName(bankerCards[0]), false);

        yield return new WaitForSeconds(1.45f);
        cardSprs[3].gameObject.SetActive(true);
        cardSprs[3].SetSprite(GetTextureName(bankerCards[0]));

        yield return new WaitForSeconds(0.16f);
        Destroy(cardTrans[3].Find("ani").gameObject);

        // Bit 0x0008 turns on board animation 3 after the banker's reveal.
        if ((pck.nResult & 0x0008) > 0)
        {
            boardAniObjs[3].SetActive(true);
            boardAniObjs[3].GetComponent<SkeletonAnimation>().Reset();
        }
        bankerTxt.gameObject.SetActive(true);
        bankerSum = CardToInt(bankerCards[0]) + CardToInt(bankerCards[1]);
        BaccaratManager.sndPlayer.playSound(10 + bankerSum);
        yield return new WaitForSeconds(0.6f);
        HotweenAnimation.MoveTo(cardTrans[3], cardsTarget6Pos[3], 0, moveTime);
        HotweenAnimation.MoveTo(cardTrans[4], cardsTarget6Pos[4], 0, moveTime);
        HotweenAnimation.ScaleTo(cardTrans[3], Vector3.one, 0, moveTime);
        HotweenAnimation.ScaleTo(cardTrans[4], Vector3.one, 0, moveTime);


        yield return new WaitForSeconds(0.7f);

        //4장 추가 여부 검사
        if (playerCards[2] != 0x80)
        {
            // For a third card, the first two cards move to x = −78 and x = 0 at 1.8× scale. The
            // new card then flies to x = 78 at the same scale, and all three return to
            // cardsTarget6Pos afterwards.
            HotweenAnimation.MoveTo(cardTrans[0], new Vector3(-78, 0, cardTrans[0].localPosition.z), 0, moveTime);
            HotweenAnimation.MoveTo(cardTrans[1], new Vector3(0, 0, cardTrans[1].localPosition.z), 0, moveTime);
            HotweenAnimation.ScaleTo(cardTrans[0], Vector3.one * 1.8f, 0, moveTime);
            HotweenAnimation.ScaleTo(cardTrans[1], Vector3.one * 1.8f, 0, moveTime);
            yield return new WaitForSeconds(moveTime);
            StartCoroutine(moveToTarget(2, new Vector3(78, 0, cardTrans[1].localPosition.z), Vector3.one * 1.8f));
            yield return new WaitForSeconds(0.3f);
            BaccaratManager.sndPlayer.playSound(8);
            BaccaratManager.sndPlayer.playSound(26);


            cardAniTranObj = (Transform)Instantiate(cardAniPres[0]);
            cardAniTranObj.parent = cardTrans[2];
            cardAniTranObj.localPosition = Vector3.back * 0.001f;
            cardAniTranObj.localScale = Vector3.one * 1.2f;
            cardAniTranObj.name = "ani";
            cardSprs[2].gameObject.SetActive(false);
            cardTrans[2].Find("ani").GetComponent<SkeletonAnimation>().state.SetAnimation(0, GetTextureName(playerCards[2]), false);

            yield return new WaitForSeconds(1.45f);
            cardSprs[2].gameObject.SetActive(true);
            cardSprs[2].SetSprite(GetTextureName(playerCards[2]));

            yield return new WaitForSeconds(0.16f);
            Destroy(cardTrans[2].Find("ani").gameObject);

            // Goes through the getter and setter, so the new total is reduced modulo 10 and may
            // light numLight[0].
            playerSum += CardToInt(playerCards[2]);
            BaccaratManager.sndPlayer.playSound(10 + playerSum);
            yield return new WaitForSeconds(0.6f);
            HotweenAnimation.MoveTo(cardTrans[0], cardsTarget6Pos[0], 0, moveTime);
            HotweenAnimation.MoveTo(cardTrans[1], cardsTarget6Pos[1], 0, moveTime);
            HotweenAnimation.MoveTo(cardTrans[2], cardsTarget6Pos[2], 0, moveTime);
            HotweenAnimation.ScaleTo(cardTrans[0], Vector3.one, 0, moveTime);
            HotweenAnimation.ScaleTo(cardTrans[1], Vector3.one, 0, moveTime);
            HotweenAnimation.ScaleTo(cardTrans[2], Vector3.one, 0, moveTime);

            yield return new WaitForSeconds(0.7f);
        }

        if (bankerCards[2] != 0x80)
        {
            HotweenAnimation.MoveTo(cardTrans[3], new Vector3(-78, 0, cardTrans[3].localPosition.z), 0, moveTime);
            HotweenAnimation.MoveTo(cardTrans[4], new Vector3(0, 0, cardTrans[4].localPosition.z), 0, moveTime);
            HotweenAnimation.ScaleTo(cardTrans[3], Vector3.one * 1.8f, 0, moveTime);
            HotweenAnimation.ScaleTo(cardTrans[4], Vector3.one * 1.8f, 0, moveTime);
            yield return new WaitForSeconds(moveTime);
            StartCoroutine(moveToTarget(5, new Vector3(78, 0, cardTrans[5].localPosition.z), Vector3.one * 1.8f));
            yield return new WaitForSeconds(0.3f);
            BaccaratManager.sndPlayer.playSound(9);
            BaccaratManager.sndPlayer.playSound(26);

            cardAniTranObj = (Transform)Instantiate(cardAniPres[0]);
            cardAniTranObj.parent = cardTrans[5];
            cardAniTranObj.localPosition = Vector3.back * 0.001f;
            cardAniTranObj.localScale = Vector3.one * 1.2f;
            cardAniTranObj.name = "ani";
            cardSprs[5].gameObject.SetActive(false);
            cardTrans[5].Find("ani").GetComponent<SkeletonAnimation>().state.SetAnimation(0, GetTextureName(bankerCards[2]), false);

            yield return new WaitForSeconds(1.45f);
            cardSprs[5].gameObject.SetActive(true);
            cardSprs[5].SetSprite(GetTextureName(bankerCards[2]));

            yield return new WaitForSeconds(0.16f);
            Destroy(cardTrans[5].Find("ani").gameObject);



            // Same mod-10 update as the player side; a result of 9 lights numLight[1].
            bankerSum += CardToInt(bankerCards[2]);
            BaccaratManager.sndPlayer.playSound(10 + bankerSum);
            yield return new WaitForSeconds(0.6f);
            HotweenAnimation.MoveTo(cardTrans[3], cardsTarget6Pos[3], 0, moveTime);
            HotweenAnimation.MoveTo(cardTrans[4], cardsTarget6Pos[4], 0, moveTime);
            HotweenAnimation.MoveTo(cardTrans[5], cardsTarget6Pos[5], 0, moveTime);
            HotweenAnimation.ScaleTo(cardTrans[3], Vector3.one, 0, moveTime);
            HotweenAnimation.ScaleTo(cardTrans[4], Vector3.one, 0, moveTime);
            HotweenAnimation.ScaleTo(cardTrans[5], Vector3.one, 0, moveTime);

            yield return new WaitForSeconds(0.7f);
        }
        #endregion

        #region result
        // The result text is chosen in priority order 0x0001, 0x0002, 0x0004, and only one is
        // shown.
        if ((pck.nResult & 0x0001) > 0)
        {
            baccaratManager.objManager.showGameTxt(0);
        }
        else if ((pck.nResult & 0x0002) > 0)
        {
            baccaratManager.objManager.showGameTxt(1);
        }
        else if ((pck.nResult & 0x0004) > 0)
        {
            baccaratManager.objManager.showGameTxt(2);
        }
        #endregion

        #region history

        // The history code is 1 or 2 from the first two bits, else 4. If none of the three bits is
        // set, 4 is recorded anyway.
        int res = ((pck.nResult & 0x0001) > 0) ? 1 : ((pck.nResult & 0x0002) > 0) ? 2 : 4;
        bool pp = ((pck.nResult & 0x0010) > 0) ? true : false;
        bool bp = ((pck.nResult & 0x0008) > 0) ? true : false;
        baccaratManager.AddHistoryItem(res, pp, bp);
        #endregion

        yield return new WaitForSeconds(1f);
        // Unlike the text, each result bit turns on its own board animation independently, so
        // several can play together.
        if ((pck.nResult & 0x0001) > 0)
        {
            boardAniObjs[0].SetActive(true);
            boardAniObjs[0].GetComponent<SkeletonAnimation>().Reset();
        }
        if ((pck.nResult & 0x0002) > 0)
        {
            boardAniObjs[1].SetActive(true);
            boardAniObjs[1].GetComponent<SkeletonAnimation>().Reset();
        }
        if ((pck.nResult & 0x0004) > 0)
        {
            boardAniObjs[2].SetActive(true);
            boardAniObjs[2].GetComponent<SkeletonAnimation>().Reset();
        }

        // Tells the manager the reveal is done before the final wait.
        baccaratManager.onCardShowEnd();
        yield return new WaitForSeconds(0.51f);
    }

    public void hideDealCard()
    {
        StartCoroutine(hideDealCardInterval());
    }

    private IEnumerator hideDealCardInterval()
    {
        bankerTxt.gameObject.SetActive(false);
        playerTxt.gameObject.SetActive(false);
        BaccaratManager.sndPlayer.playSound(27);

        // Loops over the whole cardTrans array, while the parking loop below covers only the six
        // layout slots.
        for (int i = 0; i < cardTrans.Length; i++)
        {
            HotweenAnimation.MoveTo(cardTrans[i], new Vector3(cardCasePos.x, cardCasePos.y, cardTrans[i].localPosition.z), 0, moveTime);
            // Cards end at zero scale. moveToTarget scales up from zero, so this does not need to
            // be undone before the next deal.
            HotweenAnimation.ScaleTo(cardTrans[i], Vector3.zero, 0, moveTime);
        }
        // Waits past the 0.3 s tweens so parking does not fight the running movement.
        yield return new WaitForSeconds(0.51f);

        for (int i = 0; i < cardsTarget6Pos.Length; i++)
        {
            cardTrans[i].localPosition = new Vector3(cardDeckPos.x, cardDeckPos.y, cardTrans[i].localPosition.z);
            cardTrans[i].gameObject.SetActive(false);
        }
    }

    private IEnumerator moveToTarget(int cardIndex, Vector3 p_targetPos, Vector3 p_scale)
    {
        BaccaratManager.sndPlayer.playSound(25);

        // Captured before the next lines park the card at the deck. The arc therefore starts from
        // wherever the card was, which matches the deck when moveCardsInterval has already parked
        // it.
        Vector3 startPos = cardTrans[cardIndex].localPosition;
        Vector3 targetPos = p_targetPos;

        cardTrans[cardIndex].gameObject.SetActive(true);
        cardTrans[cardIndex].localPosition = new Vector3(cardDeckPos.x, cardDeckPos.y, cardTrans[cardIndex].localPosition.z);
        HotweenAnimation.ScaleFromTo(cardTrans[cardIndex], Vector3.zero, p_scale, 0, 0.25f, EaseType.Linear, null, 0, LoopType.Yoyo);
        float cTime = 0;

        // Unity's Vector3.Lerp clamps t to 0–1, so the card stops at the target once cTime reaches
        // 1. At that point sin(π) adds almost nothing to y, and the loop ends within 0.01.
        while (Vector3.Distance(cardTrans[cardIndex].localPosition, targetPos) > 0.01f)
        {
            yield return 0;
            cTime += Time.deltaTime * mvSpd;

            Vector3 currentPos = Vector3.Lerp(startPos, targetPos, cTime);
            // The arc is trajectoryHeight·sin(πt). With height 50, t = 0.5 lifts the card 50 units
            // above the straight line.
            currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);
            cardTrans[cardIndex].localPosition = currentPos;
        }
        // Snaps the card exactly onto the target, clearing the small leftover from the distance
        // tolerance.
        cardTrans[cardIndex].localPosition = targetPos;
    }

    /// <summary>
    /// Gives the baccarat point value of a card code from its rank n % 13. Ranks 1–9 count as
    /// themselves and ranks 10, 11, 12 and 0 count as 0. For example, 22 → 9 → 9 and 23 → 10 → 0.
    /// </summary>
    private int CardToInt(int n)
    {
        int nIdx = n % 13;

        int retInt = 0;
        if (nIdx >= 1 && nIdx <= 9) retInt = nIdx;
        else retInt = 0;
        return retInt;
    }

    /// <summary>
    /// Builds the sprite and animation name from a card code 1–52: a suit letter from each block of
    /// 13 plus a rank from n % 13. For example, 27 gives "d" + "a" = "da" and 26 gives "h" + "k" =
    /// "hk".
    /// </summary>
    private string GetTextureName(int n)
    {
        string cardShape = string.Empty;
        string cardIndex = string.Empty;

        int nIdx = n % 13;
        if (n >= 1 && n <= 13) cardShape = "c";
        else if (n >= 14 && n <= 26) cardShape = "h";
        else if (n >= 27 && n <= 39) cardShape = "d";
        else if (n >= 40 && n <= 52) cardShape = "s";
        else
        {
            // Codes outside 1–52 only log a message. The suit part stays empty and the rank part
            // is still appended.
            Debug.Log("Error!!");
        }


        // A remainder of 0 is the thirteenth card of a block, so it maps to "k"; remainders 2–10
        // are used as digits.
        if (nIdx == 0) cardIndex = "k";
        else if (nIdx == 1) cardIndex = "a";
        else if (nIdx >= 2 && nIdx <= 10) cardIndex = nIdx.ToString();
        else if (nIdx == 11) cardIndex = "j";
        else if (nIdx == 12) cardIndex = "q";

        return cardShape + cardIndex;
    }
}
