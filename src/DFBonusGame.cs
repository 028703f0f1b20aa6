/*
 * Runs the pick-one-box bonus round and reports its winnings to DFSlotManager. Enabling the object
 * starts ReadyForGameAni, which flies each box from one shared point to the place recorded in
 * Awake and resets it; setResult then stores the server packet and unlocks a single pick.
 * OnClickBox opens the clicked box with multiplier entry 0. OnOpenBoxAni later reveals the other
 * two boxes through TheOthersBoxAni, then runs CloseGameAni, which passes gainMoney to
 * bonusResultClose and deactivates the object. setResult must come before any click, because
 * OnClickBox reads pck.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;

public class DFBonusGame : MonoBehaviour {

	/// <summary>
	/// Guards against scheduling the close twice; cleared when each round starts.
	/// </summary>
	bool sent = false;
	public GameObject rewardUIObj;
	private DFSlotManager slManager;
	public GameObject titleObj;

	public DFBonusBox[] boxes;
	/// <summary>
	/// Sized for five boxes, so boxes may hold at most five; filled once in Awake from the scene
	/// layout.
	/// </summary>
	Vector3 [] boxFirstPos = new Vector3[5];
	public tk2dSprite bgObj;
	private MPSC_SL73_BONUS_RESULT pck;
	private int curOpenBoxIndex;
	/// <summary>
	/// setResult sets 3 and OnClickBox only acts above 2, so one pick is allowed per result; before
	/// setResult the default 0 blocks every click.
	/// </summary>
	private int remainOpenableBoxCount;
	public tk2dTextMesh txtRemainOpenableBoxCount;
	private long gainMoney = 0;

	private string otherOne = string.Empty;
	private string otherTwo = string.Empty;

	private byte nextOneMoney;
	private byte nextTwoMoney;

	private object oncloselock = new object();

	void Awake()
	{
		for (int i = 0; i < boxes.Length; i++) {
			boxFirstPos[i] = boxes[i].transform.localPosition;
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable()
	{
		titleObj.SetActive (false);
		if (null == slManager)
		{
			slManager = FindObjectOfType<DFSlotManager> ();
		} 
		DFSlotManager.sndPlayer.playSound((int)DFSlotManager.eSoundIndex.BONUS_BOX_IN);

		StartCoroutine(ReadyForGameAni());
	}

	IEnumerator ReadyForGameAni()
	{
		gainMoney = 0;
		sent = false;

		rewardUIObj.SetActive (true);
		bgObj.color = new Color (0, 0, 0, 0);
		
		Vector3 boxBasePos = new Vector3 (54.3f,-77.4f,0);
		int i = 0;
		// Each box's tweens and sound are offset by delayTime = 0.2*(i+1): 0.2 s for box 0, 0.4 s
		// for box 1; the second scale step is offset a further 0.41 s, after the first 0.4 s step.
		while (i < boxes.Length) {
			boxes[i].transform.localPosition = boxBasePos;
			boxes[i].transform.localScale = Vector3.zero;
			float delayTime = 0.2f * (i + 1);
			HotweenAnimation.ScaleTo(boxes[i].transform, Vector3.one * 0.6f, delayTime, 0.4f, EaseType.Linear);
			HotweenAnimation.ScaleTo(boxes[i].transform,Vector3.one,0.4f + 0.01f + delayTime,0.1f,EaseType.Linear);

			HotweenAnimation.MoveTo(boxes[i].transform, boxFirstPos[i], delayTime , 0.4f, EaseType.Linear);
			DFSlotManager.sndPlayer.playSound((int)DFSlotManager.eSoundIndex.BONUS_ITEM_IN,delayTime);
			i++;
		}

		yield return 0;
		foreach (DFBonusBox item in boxes) {
			item.Reset();
		}

		yield return new WaitForSeconds(0.51f);
		titleObj.SetActive(true);
		HotweenAnimation.AlphaTo(bgObj,.7f,0.0f,0.1f,EaseType.Linear);

		yield return 0;
	}

	public void setResult(MPSC_SL73_BONUS_RESULT pck){
		this.pck = pck;
		remainOpenableBoxCount = 3;
		txtRemainOpenableBoxCount.text = "1";
	}

	private static Dictionary<string, int> dem;

	void OnClickBox(tk2dUIItem item)
	{
		if(2 >= remainOpenableBoxCount) return;

		DFBonusBox aniBox = item.gameObject.GetComponent<DFBonusBox>();
		if(aniBox.IsOpen() || 3 - remainOpenableBoxCount < 0){
			return;
		}

		// BoxIndex must be 0, 1 or 2 and match the box's slot in boxes, since StartNoSelectLoop
		// opens the others by that index.
		curOpenBoxIndex = aniBox.BoxIndex;

		// The pick always uses multiplier entry 3 - 3 = 0, and the product is divided by 10 with
		// truncation: bet 1000 times 25 gives 2500.
		long boxMoney = (long)pck.bonusInfo.dwBetMoney * (long)pck.bonusInfo.bPresentMultiply[3 - remainOpenableBoxCount];
		long resultMoney = boxMoney / 10;
		gainMoney += resultMoney;
		aniBox.Open(GetBonusRewardType(),true,resultMoney);
		remainOpenableBoxCount --;
		txtRemainOpenableBoxCount.text = "0";

		DFSlotManager.sndPlayer.playSound((int)DFSlotManager.eSoundIndex.BONUS_ITEM_CLICK);

		StartCoroutine(OnOpenBoxAni(item));
	}

	byte GetOtherMoney(string name)
	{
		if (pck.bonusInfo.bPresentMultiply [1] > pck.bonusInfo.bPresentMultiply [2]) {
						if (name == "necklace") {
							return pck.bonusInfo.bPresentMultiply [2];
						} else if (name == "earring") {
							return pck.bonusInfo.bPresentMultiply [1];
						} else if (name == "tiara") {
							return pck.bonusInfo.bPresentMultiply [2];
						}
				} else {
						if (name == "necklace") {
							return pck.bonusInfo.bPresentMultiply [1];
						} else if (name == "earring") {
							return pck.bonusInfo.bPresentMultiply [1];
						} else if (name == "tiara") {
							return pck.bonusInfo.bPresentMultiply [2];
						}
				}
		return 0;
	}


	void TheOthersBoxAni()
	{
		SetOtherAniName(GetBonusRewardType());

		StartCoroutine (StartNoSelectLoop ());
	}

	IEnumerator StartNoSelectLoop()
	{
		// The remaining two boxes open in index order, the lower showing otherOne with
		// nextOneMoney and the higher otherTwo with nextTwoMoney; an index outside 0 to 2 opens
		// nothing.
		if(0 == curOpenBoxIndex){
			DFBonusBox ani = boxes[1].GetComponent<DFBonusBox>();
			//텍스트 넣는작업
			long boxMoney = (long)pck.bonusInfo.dwBetMoney * (long)nextOneMoney;
			long resultMoney = boxMoney / 10;
			ani.Open(otherOne,false,resultMoney);

			DFBonusBox ani2 = boxes[2].GetComponent<DFBonusBox>();
			long boxMoney2 = (long)pck.bonusInfo.dwBetMoney * (long)nextTwoMoney;
			long resultMoney2 = boxMoney2 / 10;
			ani2.Open(otherTwo,false,resultMoney2);
			//텍스트 넣는작업
		}
		else if(1 == curOpenBoxIndex){
			DFBonusBox ani = boxes[0].GetComponent<DFBonusBox>();
			//텍스트 넣는작업
			long boxMoney = (long)pck.bonusInfo.dwBetMoney * (long)nextOneMoney;
			long resultMoney = boxMoney / 10;
			ani.Open(otherOne,false,resultMoney);

			DFBonusBox ani2 = boxes[2].GetComponent<DFBonusBox>();
			//텍스트 넣는작업
			long boxMoney2 = (long)pck.bonusInfo.dwBetMoney * (long)nextTwoMoney;
			long resultMoney2 = boxMoney2 / 10;
			ani2.Open(otherTwo,false,resultMoney2);
		}
		else if(2 == curOpenBoxIndex){
			DFBonusBox ani = boxes[0].GetComponent<DFBonusBox>();
			//텍스트 넣는작업
			long boxMoney = (long)pck.bonusInfo.dwBetMoney * (long)nextOneMoney;
			long resultMoney = boxMoney / 10;
			ani.Open(otherOne,false,resultMoney);
			
			DFBonusBox ani2 = boxes[1].GetComponent<DFBonusBox>();
			//텍스트 넣는작업
			long boxMoney2 = (long)pck.bonusInfo.dwBetMoney * (long)nextTwoMoney;
			long resultMoney2 = boxMoney2 / 10;
			ani2.Open(otherTwo,false,resultMoney2);
		}
		yield return new WaitForSeconds(1.5f);
	}

	void SetOtherAniName(string aniName)
	{
		// Names the two unpicked prizes; the first gets the smaller of entries 1 and 2 and the
		// second the larger, so entries 10 and 20 give 10 then 20, matching the necklace, earring,
		// tiara ranking of GetBonusRewardType.
		switch(aniName)
		{
		case "necklace":
			{
				otherOne = "earring";
				otherTwo = "tiara";

				if(pck.bonusInfo.bPresentMultiply[1] > pck.bonusInfo.bPresentMultiply[2]){

					nextOneMoney = pck.bonusInfo.bPresentMultiply[2];
					nextTwoMoney = pck.bonusInfo.bPresentMultiply[1];
				}
				else
				{
					nextOneMoney = pck.bonusInfo.bPresentMultiply[1];
					nextTwoMoney = pck.bonusInfo.bPresentMultiply[2];
				}

				break;
			}
		case "earring":
			{
				otherOne = "necklace";
				otherTwo = "tiara";

				if(pck.bonusInfo.bPresentMultiply[1] > pck.bonusInfo.bPresentMultiply[2]){
					nextOneMoney = pck.bonusInfo.bPresentMultiply[2];
					nextTwoMoney = pck.bonusInfo.bPresentMultiply[1];
				}
				else
				{
					nextOneMoney = pck.bonusInfo.bPresentMultiply[1];
					nextTwoMoney = pck.bonusInfo.bPresentMultiply[2];
				}

				break;
			}
		case "tiara":
			{
				otherOne = "necklace";
				otherTwo = "earring";

				if(pck.bonusInfo.bPresentMultiply[1] > pck.bonusInfo.bPresentMultiply[2]){
					nextOneMoney = pck.bonusInfo.bPresentMultiply[2];
					nextTwoMoney = pck.bonusInfo.bPresentMultiply[1];
				}
				else
				{
					nextOneMoney = pck.bonusInfo.bPresentMultiply[1];
					nextTwoMoney = pck.bonusInfo.bPresentMultiply[2];
				}

				break;
			}
		}
	}

	/// <summary>
	/// Ranks entry 0 against entries 1 and 2: tiara when it is strictly largest ({30,10,20}),
	/// earring when strictly between them ({15,10,20} or {15,20,10}), and necklace otherwise, which
	/// covers smallest ({5,10,20}) and ties ({20,10,20} falls through to the last return).
	/// </summary>
	string GetBonusRewardType()
	{
		if(pck.bonusInfo.bPresentMultiply[0] > pck.bonusInfo.bPresentMultiply[1])
		{
			if(pck.bonusInfo.bPresentMultiply[0] > pck.bonusInfo.bPresentMultiply[2])
			{
				return "tiara";
			}
			else if(pck.bonusInfo.bPresentMultiply[0] < pck.bonusInfo.bPresentMultiply[2])
			{
				return "earring";
			}
		}
		else if(pck.bonusInfo.bPresentMultiply[0] > pck.bonusInfo.bPresentMultiply[2])
		{
			if(pck.bonusInfo.bPresentMultiply[0] > pck.bonusInfo.bPresentMultiply[1])
			{
				return "tiara";
			}
			else if(pck.bonusInfo.bPresentMultiply[0] < pck.bonusInfo.bPresentMultiply[1])
			{
				return "earring";
			}
		}
		else
			return "necklace";

		return "necklace";
	}

	IEnumerator OnOpenBoxAni(tk2dUIItem item)
	{
		// Each wait covers the 1.333 s before DFBonusBox shows its reward text plus half a second,
		// once for the pick and once for the others.
		yield return new WaitForSeconds(1.333f + 0.5f);
		TheOthersBoxAni();

		yield return new WaitForSeconds (1.333f + 0.5f);
		lock (oncloselock) {
						// The count check requires that a pick was made.
						if (!sent && 2 >= remainOpenableBoxCount) {
							sent = true; 
							yield return new WaitForSeconds(2f);
							rewardUIObj.SetActive (false);
							StartCoroutine (CloseGameAni ());
						}
				}
		yield return 0;
	}
	
	IEnumerator CloseGameAni()
	{
		// gainMoney is reported a frame after the reward UI hides; enabling the object again
		// restarts the round from OnEnable.
		yield return 0;
		
		slManager.bonusResultClose(gainMoney);
		
		gameObject.SetActive(false);
	}
}
