/*
 * Runs a pick-a-box bonus round from a server bonus packet. setResult stores the packet, sets how
 * many boxes the player may open and resets every box, and OnClickBox then opens a clicked box
 * with the next prize entry from the packet. When the last allowed pick is made, OnOpenBoxAni
 * reveals the remaining boxes with the following entries, sends a bonus-result request once, hides
 * the bonus UI and calls JWBonusMode.OnCloseBigGame. ShowBigChancePopup separately plays a title
 * banner that scales in, slides off and hides. setResult must run before any box click, since
 * clicks index into the stored packet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JWBigGame : MonoBehaviour {
	private JWObjManager objManager;
	private JWManager jwManager;
	/// <summary>
	/// Keeps the result request to at most one per round; initBoxAni clears it when a new round
	/// starts.
	/// </summary>
	private bool sent;
	private JWBonusMode jwBonusMode;
	/// <summary>
	/// Resting local positions of the title and its background, captured on enable so each banner
	/// run can undo the slide to x=1400.
	/// </summary>
	private Vector3 firstTxtObj, firstTxtBgObj;
	public tk2dSprite journeyTitleTxt;
	public tk2dSlicedSprite journeyTitleTxtBg;

	private MPSC_SL76_BONUS_INFO pck;

	public GameObject bigChanceUI;
	public JWBigGameBox[] boxes;

	/// <summary>
	/// Counts down once per accepted click; the packet entry for the next pick is bApplyCnt minus
	/// this value.
	/// </summary>
	private int remainOpenableBoxCount; //오픈할수있는 박스갯수
	public tk2dTextMesh txtRemainOpenableBoxCount;

	object oncloselock = new object();

	private void Awake()
	{
		objManager = FindObjectOfType<JWObjManager>();	
		jwManager = FindObjectOfType<JWManager>();
		jwBonusMode = FindObjectOfType<JWBonusMode>();
	}

	void OnEnable()
	{
		journeyTitleTxt.gameObject.SetActive(false);
		journeyTitleTxtBg.gameObject.SetActive(false);
		firstTxtObj = journeyTitleTxt.transform.localPosition;
		firstTxtBgObj = journeyTitleTxtBg.transform.localPosition;
	}

	public void setResult(object packet)
	{
		// If packet is not this type, the cast gives null and the following read of bonusInfo
		// throws.
		MPSC_SL76_BONUS_INFO serverPack = packet as MPSC_SL76_BONUS_INFO;

		pck = serverPack;
		remainOpenableBoxCount = serverPack.bonusInfo.bApplyCnt;
		txtRemainOpenableBoxCount.text = string.Empty + remainOpenableBoxCount;

		JWManager.sndPlayer.playSound((int)JWSlotSoundPlayer.SoundType.INTRO_BIG_GAME);

		bigChanceUI.SetActive(true);
		initBoxAni();
	}

	void initBoxAni()
	{
		sent = false;
		if(boxes != null)
		{
			foreach(JWBigGameBox box in boxes)
			{
				// Reset re-enables each collider, which is what IsOpen reads, so every box counts
				// as unopened again.
				box.Reset();
			}
		}
	}
	public void OnClickBackground()
	{

	}

	public void ShowBigChancePopup()
	{
		StartCoroutine("showBigChance");
	}

	IEnumerator showBigChance()
	{
		// Restore the captured positions first, since the previous run left both objects at
		// x=1400.
		journeyTitleTxt.transform.localPosition = firstTxtObj;
		journeyTitleTxtBg.transform.localPosition = firstTxtBgObj;
		
		yield return new WaitForSeconds(0.01f);
		// Only the text gets z = -1; the background keeps its captured z.
		journeyTitleTxt.transform.localPosition = new Vector3(journeyTitleTxt.transform.localPosition.x,
		                                                      journeyTitleTxt.transform.localPosition.y,
		                                                      -1f);
		journeyTitleTxt.gameObject.SetActive(true);
		journeyTitleTxtBg.gameObject.SetActive(true);
		// The text starts at four times its size and shrinks to 1 over 0.1s while the background
		// fades from alpha 0 to 1.
		journeyTitleTxt.transform.localScale = Vector3.one * 4f;

		journeyTitleTxtBg.GetComponent<tk2dSlicedSprite>().color = new Color(1f,1f,1f,0f);
		HotweenAnimation.AlphaTo(journeyTitleTxtBg.GetComponent<tk2dSlicedSprite>(), 1f, 0f, 0.1f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.ScaleTo(journeyTitleTxt.transform,new Vector3(1f,1f,1f),0f,0.1f,Holoville.HOTween.EaseType.Linear, null);
		yield return new WaitForSeconds (1.5f);
		HotweenAnimation.MoveTo(journeyTitleTxt.transform, new Vector3(1400f, journeyTitleTxt.transform.localPosition.y, journeyTitleTxt.transform.localPosition.z), 0f, 0.5f,
		                        Holoville.HOTween.EaseType.EaseInStrong, null);
		HotweenAnimation.MoveTo(journeyTitleTxtBg.transform, new Vector3(1400f, journeyTitleTxtBg.transform.localPosition.y, journeyTitleTxtBg.transform.localPosition.z), 0f, 0.5f,
		                        Holoville.HOTween.EaseType.EaseInStrong, null);
		yield return new WaitForSeconds (0.5f);
		journeyTitleTxt.gameObject.SetActive(false);
		journeyTitleTxtBg.gameObject.SetActive(false);
	}


	void OnClickBox(tk2dUIItem item) {
		// Once all allowed picks are used, further clicks do nothing.
		if (remainOpenableBoxCount == 0)
		{
			return;
		}

		JWBigGameBox box = item.gameObject.GetComponent<JWBigGameBox>();
        if (box.IsOpen() || pck.bonusInfo.bApplyCnt - remainOpenableBoxCount < 0)
            return;

		JWManager.sndPlayer.playSound((int)JWSlotSoundPlayer.SoundType.BONUS_SELECT,0.55f);
		// The entry index is the number of picks already made: with bApplyCnt 3, the first click
		// uses entry 0, the second entry 1 and the third entry 2. The money prize is bet times
		// pack value, with the multiply done in long.
		box.Open((MS_SL76_BONUS_INFO.BONUS_TYPE)pck.bonusInfo.bPresentType[pck.bonusInfo.bApplyCnt - remainOpenableBoxCount], pck.bonusInfo.bPresentPack[pck.bonusInfo.bApplyCnt - remainOpenableBoxCount], (long)pck.bonusInfo.dwBetMoney* pck.bonusInfo.bPresentPack[pck.bonusInfo.bApplyCnt - remainOpenableBoxCount]);

		remainOpenableBoxCount--;
		
		txtRemainOpenableBoxCount.text = string.Empty + remainOpenableBoxCount;

		// Every click starts its own reveal wait; only a wait that finds the count at zero goes on
		// to finish the round.
		StartCoroutine(OnOpenBoxAni(item));
    }

	IEnumerator OnOpenBoxAni(tk2dUIItem item)
	{
        yield return new WaitForSeconds(1.833f);
        
        lock (oncloselock)
        {
            if (!sent && remainOpenableBoxCount == 0)
            {
                yield return new WaitForSeconds(1f);

                // Unchosen boxes take the entries after the chosen ones, in array order: with
                // bApplyCnt 3 and six boxes left closed, they get entries 3 to 8.
                int idx = pck.bonusInfo.bApplyCnt;
                // Passed as the box index so that only the first unchosen box plays the select
                // sound.
                int firstSnd = 0;
                foreach (var box in boxes)
                {
                    if (!box.IsOpen())
                    {
                        box.NonChoiceBoxOpen((MS_SL76_BONUS_INFO.BONUS_TYPE)pck.bonusInfo.bPresentType[idx], pck.bonusInfo.bPresentPack[idx], firstSnd, (long)pck.bonusInfo.dwBetMoney * pck.bonusInfo.bPresentPack[idx]);
                        idx++;
                        firstSnd++;
                    }
                }

                yield return new WaitForSeconds(1.833f);
            
                if (!sent)
                {
                    sent = true;
                    NetworkManager.SendPacketToGame(new MPCS_SL76_BONUS_RESULT { HWord = FPPacketSL76.HPD_SL76, LWord = FPPacketSL76.MPCS_SL76_BONUS_RESULT_REQ_TAG });

                    yield return new WaitForSeconds(2f);
                    // Hides the bonus UI, then CloseGameAni calls JWBonusMode.OnCloseBigGame and
                    // hides it again after 1.6s.
                    bigChanceUI.SetActive(false);
                    StartCoroutine(CloseGameAni());
                }
            }
        }

        yield return 0;
	}

	private IEnumerator CloseGameAni()
	{
		jwBonusMode.OnCloseBigGame();
		yield return new WaitForSeconds(1.6f);
		bigChanceUI.SetActive(false);
	}

}
