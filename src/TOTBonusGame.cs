/*
 * Runs a pick-three bonus round. Enabling the object flies the boxes in from one point and resets
 * them, and setResult stores the result packet and allows three picks. Each click opens a box
 * worth the bet times the next multiplier. After the last pick, the remaining boxes are opened
 * with the leftover multipliers, and the round closes and passes the picked winnings to the slot
 * manager. setResult must run before any click, because OnClickBox reads pck.
 */
using UnityEngine;
using System.Collections;

public class TOTBonusGame : MonoBehaviour {
	private bool sent = false;
	public GameObject rewardUIObj;

	private TOTSlotManager slManager;

	public TOTBonusBox[] boxes;
	/// <summary>
	/// Holds each box's laid-out local position, captured in Awake and used as the target of the
	/// fly-in.
	/// </summary>
	private Vector3[] boxFirstPos = new Vector3[5];

	public tk2dSprite bgObj;

	void Awake() {
		for(int i=0; i< boxes.Length; i++) {
			boxFirstPos[i] = boxes[i].transform.localPosition;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable() {
		if(slManager == null) slManager = FindObjectOfType<TOTSlotManager>();

		StartCoroutine(ReadyForGameAni());
	}

	IEnumerator ReadyForGameAni() {

		gainMoney = 0;
		sent = false;

		rewardUIObj.SetActive(true);

		bgObj.color = new Color(0,0,0,0);

		Vector3 boxBasePos = new Vector3(54.3f,-77.4f,0f);
		for(int i=0; i< boxes.Length; i++) {
			boxes[i].transform.localPosition = boxBasePos;
			boxes[i].transform.localScale = Vector3.zero;

			// Staggers the boxes: box 0 starts at 0.2 s and box 1 at 0.4 s. Each grows to 1.2
			// scale over 0.4 s, then settles to 1 over 0.1 s.
			float delayTime = 0.2f * (i+1);

			HotweenAnimation.ScaleTo(boxes[i].transform,Vector3.one * 1.2f,delayTime,0.4f,Holoville.HOTween.EaseType.Linear);
			HotweenAnimation.ScaleTo(boxes[i].transform,Vector3.one,0.41f + delayTime,0.1f,Holoville.HOTween.EaseType.Linear);

			HotweenAnimation.MoveTo(boxes[i].transform,boxFirstPos[i],delayTime,0.4f,Holoville.HOTween.EaseType.Linear);

			TOTSlotManager.sndPlayer.playSound(15, delayTime);
		}

		// Resets the boxes one frame later, which closes them and re-enables them for the new
		// round.
		yield return 0;

		if(boxes != null) {
			foreach(TOTBonusBox box in boxes) {
				box.Reset();
			}
		}

		yield return new WaitForSeconds(0.51f);

		HotweenAnimation.AlphaTo(bgObj,0.7f,0f,0.1f,Holoville.HOTween.EaseType.Linear);

		if(slManager.rillManager.totHouseSymbol != null) {
			slManager.rillManager.totHouseSymbol.resetLocale();
			slManager.rillManager.totHouseSymbol = null;
		}

		yield return 0;
	}

	MPSC_SL70_BONUS_RESULT pck;

	public void setResult(MPSC_SL70_BONUS_RESULT pck) {

		this.pck = pck;

		// The count also picks the multiplier, so the three picks use bPresentMultiply entries 0,
		// 1 and 2 in order.
		remainOpenableBoxCount = 3;
		txtRemainOpenableBoxCount.text = "" + remainOpenableBoxCount;
	}

	private int remainOpenableBoxCount;
	public tk2dTextMesh txtRemainOpenableBoxCount;
	private long gainMoney;

	private object oncloselock = new object();

	private void OnClickBox(tk2dUIItem item) {
		if(remainOpenableBoxCount == 0) return;

		TOTBonusBox box = item.gameObject.GetComponent<TOTBonusBox>();

		if(box.IsOpen())  return;
		if((3-remainOpenableBoxCount) < 0) return;

		// Example: bet 100 on the second pick (2 picks left) gives 100 times bPresentMultiply[1].
		// Both operands are cast to long before multiplying.
		long boxMoney = (long)pck.bonusInfo.dwBetMoney * (long)pck.bonusInfo.bPresentMultiply[3-remainOpenableBoxCount];
		gainMoney += boxMoney;
		box.Open(boxMoney, true);

		remainOpenableBoxCount = remainOpenableBoxCount - 1;
		txtRemainOpenableBoxCount.text = "" + remainOpenableBoxCount;

		TOTSlotManager.sndPlayer.playSound (16);

		StartCoroutine(OnOpenBoxAni(item));
	}

	IEnumerator OnOpenBoxAni(tk2dUIItem item) {
		yield return new WaitForSeconds(1.833f);

		// Every click starts this coroutine, but the sent flag lets only the first one that finds
		// no picks left run the reveal and close.
		lock(oncloselock) {
			if (!sent) {
				if (remainOpenableBoxCount == 0 ) {
					sent = true;

					yield return new WaitForSeconds(2f);

					// Unpicked boxes take the multipliers after the three picked ones, starting at
					// index 3, and open unselected. Boxes past the array's end stay closed.
					int tExtraIndex = 3;
					for(int i=0; i< boxes.Length; i++) {
						if(boxes[i].IsOpen()) continue;

						if(tExtraIndex >= pck.bonusInfo.bPresentMultiply.Length) continue;
					
						long boxMoney = (long)pck.bonusInfo.dwBetMoney * (long)pck.bonusInfo.bPresentMultiply[tExtraIndex++];
						boxes[i].Open(boxMoney);
					}
					
					yield return new WaitForSeconds(3f);

					rewardUIObj.SetActive(false);

					StartCoroutine(CloseGameAni());
				}
			}
		}

		yield return 0;
	}

	/// <summary>
	/// Waits one frame, then deactivates the game and reports gainMoney, which holds only the
	/// picked boxes' amounts.
	/// </summary>
	IEnumerator CloseGameAni() {

		yield return 0;

		this.gameObject.SetActive(false);
		
		slManager.bonusResultClose(gainMoney);
	}
}
