/*
 * Animates a shuffle of 70 card sprites with HOTween. The deck grows and spins into place, spreads
 * into a row and shows a red card. It then splits: the first 36 cards fade away, and the remaining
 * 34 gather and shrink to a corner. Init restores every card, parent and panel to its starting
 * state, so the coroutine can be run again. Each step starts its tweens and waits slightly longer
 * than the longest one before the next step reparents or hides objects.
 */
using Holoville.HOTween;
using System.Collections;
using UnityEngine;

public class BCShuffleCard : MonoBehaviour {
    // each children of the cardUnit
    public GameObject cardUnit;
    // right card positions when divided
    public UIPanel dividedCardUnit;
    // left card positions when assembled
    public UIPanel restCardUnit;
    // the list of whole cards(should be 70 when game starts)
    public UISprite[] cards;
    // the red card which comes out from the cardUnit
    public UISprite redCard;

    // pos to move and align after shuffled
    [SerializeField]
    private Vector3 pivotPosition = new Vector3(-210f, 0f, 0f);

    // BCShuffleCard 자체적으로 초기화
    private void Init()
    {
        // 새로 시작시 화면에 보여질 card 설정.
        if(cards == null || cards.Length != 70)
        {
            // The cards are the first 70 children of cardUnit. Cards 0–35 get a depth equal to
            // their index and cards 36–69 get index plus one, so depth 36 is skipped.
            cards = new UISprite[70];
            for(int i = 0; i < 70; ++i)
            {
                cards[i] = cardUnit.transform.GetChild(i).GetComponent<UISprite>();
                if(i > 35)
                {
                    cards[i].depth = i+1;
                }
                else
                {
                    cards[i].depth = i;
                }
            }
        }
        // This resets the deck to its small pose, half scale at (123, 203), which the opening
        // tween grows from.
        cardUnit.SetActive(false);
        cardUnit.transform.localPosition = new Vector3(123f, 203f, 0f);
        cardUnit.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        cardUnit.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        for(int i = 0; i < 70; ++i)
        {
            // Every card is reparented back under cardUnit, because the animation moves them into
            // the two group panels.
            cards[i].transform.parent = cardUnit.transform;
            cards[i].transform.localPosition = new Vector3(0f, 0f, 0f);
            cards[i].transform.localScale = new Vector3(1f, 1f, 1f);
            cards[i].transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            // This restores the alpha that the fade step sets to 0 on cards 0–35.
            cards[i].alpha = 1f;
        }
        redCard.transform.localPosition = new Vector3(0f, -100f, 0f);
        redCard.gameObject.SetActive(false);
        dividedCardUnit.alpha = 1f;
        dividedCardUnit.transform.localPosition = new Vector3(0f, 0f, 0f);
        restCardUnit.transform.localPosition = new Vector3(0f, 0f, 0f);
        restCardUnit.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        restCardUnit.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    #region Hotween Functions
    private void RotateTo(Transform tran, Vector3 rot, float delay, float timeScale, EaseType ease)
    {
       
        Debug.Log("BCShuffleCard::RotateTo");
        TweenParms p = new TweenParms();
        p.Prop("localEulerAngles", rot);
        p.Delay(delay);
        p.Ease(ease);
        // HOTween.To takes the duration as its second argument, so timeScale is the tween length
        // in seconds, counted after the delay.
        HOTween.To(tran, timeScale, p);
        HOTween.Play();
    }

    private void ScaleTo(Transform tran, Vector3 scale, float delay, float timeScale, EaseType ease)
    {
        TweenParms p = new TweenParms();
        p.Prop("localScale", scale);
        p.Delay(delay);
        p.Ease(ease);
        HOTween.To(tran, timeScale, p);
        HOTween.Play();
    }
    private void MoveTo(Transform tran, Vector3 dst, float delay, float timeScale, EaseType ease)
    {
        TweenParms p = new TweenParms();
        p.Prop("localPosition", dst);
        p.Delay(delay);
        p.Ease(ease);
        HOTween.To(tran, timeScale, p);
        HOTween.Play();
    }
    private void AlphaTo(UISprite widget, float toAlpha, float delay, float timeScale, EaseType ease)
    {
        TweenParms p = new TweenParms();
        p.Prop("alpha", toAlpha);
        p.Delay(delay);
        p.Ease(ease);
        HOTween.To(widget, timeScale, p);
        HOTween.Play();
    }

    #endregion

    public IEnumerator ShuffleAnimation()
    {

        Init();
        yield return new WaitForSeconds(0.3f);
        
        cardUnit.SetActive(true);
        // rotate a full turn, move to the pivot and grow to full size
       
        RotateTo(cardUnit.transform, new Vector3(0f, 0f, 359.99f), 0f, 0.4f, EaseType.Linear);
        // All three tweens last 0.4 s and the following wait is 0.5 s. After the wait the angle is
        // reset to 0 so the next steps start unrotated.
        MoveTo(cardUnit.transform, pivotPosition, 0f, 0.4f, EaseType.Linear);
        ScaleTo(cardUnit.transform, new Vector3(1f, 1f, 1f), 0f, 0.4f, EaseType.Linear);
        yield return new WaitForSeconds(0.5f);
        cardUnit.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        // sort them
        int i = 0;
        foreach(UISprite cardObject in cards)
        {
            // Card i ends at x = 6i with a tween lasting 0.05 + 0.0035i s. Card 69 reaches x 414
            // after about 0.29 s, inside the 0.35 s wait.
            MoveTo(cardObject.transform, new Vector3(i * 6f, 0f, 0f), 0f, 0.05f + i * 0.0035f, EaseType.Linear);
            i++;
        }
        yield return new WaitForSeconds(0.35f);
        // create a red card once and disappear
        redCard.gameObject.SetActive(true);
        // The red card slides from y -100, set in Init, down to -50.
        MoveTo(redCard.transform, new Vector3(0f, -50f, 0f), 0f, 0.3f, EaseType.EaseOutExpo);
        yield return new WaitForSeconds(0.4f);
        redCard.gameObject.SetActive(false);

        // divide the cards into two groups - first move to the left unit
        dividedCardUnit.gameObject.SetActive(true);
        for(int j = 0; j < 36; j++)
        {
            // Assigning transform.parent keeps the world position in Unity, so the cards do not
            // jump when they move under the panel.
            cards[j].transform.parent = dividedCardUnit.transform;
        }

        MoveTo(dividedCardUnit.transform, new Vector3(0f, 50f, 0f), 0f, 0.3f, EaseType.Linear);
        yield return new WaitForSeconds(0.35f);

        // move the right group to the left group
        // hide the right group including alpha to make left group look same as initial state
        for (int j = 0; j < 36; j++)
        {
            // Fading these 36 cards while their panel slides left leaves only cards 36–69 visible.
            AlphaTo(cards[j], 0f, 0f, 0.3f, EaseType.Linear);
        }

        MoveTo(dividedCardUnit.transform, new Vector3(-50f, 50f, 0f), 0f, 0.3f, EaseType.Linear);
        yield return new WaitForSeconds(0.35f);
        dividedCardUnit.gameObject.SetActive(false);

        //move the rest cards out to the right position
        for(int j = 36; j < 70; j++)
        {
           // Cards 36–69 are stacked onto card 36's spot, which is x 216 after the spread. Card
           // 69's tween lasts 0.05 + 33 × 0.0035 ≈ 0.17 s, well inside the 0.35 s wait.
           MoveTo(cards[j].transform, cards[36].transform.localPosition, 0f, 0.05f + (j-36) * 0.0035f, EaseType.Linear);
        }
        yield return new WaitForSeconds(0.35f);
        restCardUnit.gameObject.SetActive(true);
        for (int j = 36; j < 70; j++)
        {
            cards[j].transform.parent = restCardUnit.transform;
        }
        RotateTo(restCardUnit.transform, new Vector3(0f, 0f, 359.99f), 0f, 0.5f, EaseType.Linear);
        // The gathered group spins, moves and shrinks to half scale over 0.5 s, and is hidden
        // after the 0.6 s wait.
        MoveTo(restCardUnit.transform, new Vector3(-157f, 203f, 0f), 0f, 0.5f, EaseType.Linear);
        ScaleTo(restCardUnit.transform, new Vector3(0.5f, 0.5f, 0.5f), 0f, 0.5f, EaseType.Linear);

        yield return new WaitForSeconds(0.6f);
        restCardUnit.gameObject.SetActive(false);
    }
}
