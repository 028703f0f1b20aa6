/*
 * Keeps a scrolling list of past sicbo dice rolls and a panel of odds text, switched by a tab
 * group, and can move both between an upper and a lower UI. Rolls arrive through addHistoryItem,
 * either placed at once or through a coroutine that flies the three dice in from a fixed point,
 * plays sounds, shows a result message, then settles the dice into the new row. Rows live in a
 * queue: each new roll shifts the existing rows down 24 units and drops the oldest once more than
 * 14 are held. uiYdisRevise, set by showUIUpper and showUILow, lowers the dice flight targets to
 * suit whichever UI is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SicboHistory : MonoBehaviour {


	public Transform bgLinePre,lowerBg, upperBg;
	public SysFontText[] upperOddTxts;
	N_SoundPlayer sndPlayer;

	public Transform diceHistoryObj;
	public Transform sicboHistoryItemPre;

	Queue<Transform> diceHistoryItems = new Queue<Transform>();

	public GameObject diceResultMsgPre, diceResultMsgObj;

	public GameObject upperUI,lowUI;

	/// <summary>
	/// uiYdisRevise stays 0 until showUIUpper copies uiYdis (239.2) into it, and showUILow sets it
	/// back to 0; the animation subtracts it from the dice targets' y.
	/// </summary>
	float uiYdisRevise,uiYdis = 239.2f;

	public Transform diceOddObj;
	public GameObject[] diceOddUpLow;

	// Use this for initialization
	void Start () {
		initOddTxts();
	}

	void initOddTxts()
	{
		// The bound comes from the string array, so upperOddTxts needs at least that many entries
		// or the indexing throws.
		for(int i=0;i < StringPack.STRING_SICBO_DICEODDS_UP.Length;i++)
		{
			upperOddTxts[i].Text = StringPack.STRING_SICBO_DICEODDS_UP[i];
		}
	}

	IEnumerator testInsert()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
		}
	}
	void Awake()
	{
		sndPlayer = FindObjectOfType<N_SoundPlayer>();
		initBgLines();
	}

	void initBgLines()
	{
		// Line i sits at y = -(24*(i+1)+7), e.g. -31, -55, -79, -103 for the lower panel; the 24
		// spacing matches the 24-unit shift used for history rows, and z -0.001 puts each line
		// just in front of its panel.
		float offset = 7f;
		float dis = 24f;
		for(int i=0;i< 4;i++)
		{
			Transform newBgLine = Instantiate(bgLinePre) as Transform;
			newBgLine.parent = lowerBg;
			newBgLine.localPosition = Vector3.down * ((dis * (i+1)) + offset) + Vector3.back*0.001f;
		}

		for(int i=0;i< 14;i++)
		{
			Transform newBgLine = Instantiate(bgLinePre) as Transform;
			newBgLine.parent = upperBg;
			newBgLine.localPosition = Vector3.down * ((dis * (i+1)) + offset) + Vector3.back*0.001f;
		}

	}

	public void addHistoryItem(bool isAni,byte[] p_diceNum)
	{
		// Only the first die is checked; a 0 there means there is no roll to record.
		if(p_diceNum[0] == 0)
			return;

		if(isAni)
		{
			StartCoroutine(addHistoryItemAni(p_diceNum));
		}
		else
		{
			float lineYDis = 24f;

			// The check runs before the enqueue, so the queue settles at 15 rows: at 15, one is
			// destroyed (14) and the new one makes 15 again.
			if(diceHistoryItems.Count > 14)
			{
				Transform popedObj = diceHistoryItems.Dequeue();

				Destroy(popedObj.gameObject);
			}

			// Existing rows move down one line so the new row can take the top slot at local zero.
			foreach(Transform tObj in diceHistoryItems)
			{
				tObj.localPosition += Vector3.down*lineYDis;
			}

			Transform itemObj = Instantiate(sicboHistoryItemPre) as Transform;



			for(int i = 0;i < 3;i++)
			{
				tk2dSprite diceSpr = itemObj.Find("dice"+i).GetComponent<tk2dSprite>();

				// Sprites are picked by the die value, e.g. a 4 selects "room_dice4".
				diceSpr.spriteId = diceSpr.GetSpriteIdByName("room_dice" + p_diceNum[i]);
			}

			// Total of the three dice, e.g. 2+3+5 gives "10"; the colour and label then follow the
			// result type: triple green, small yellow, anything else red.
			itemObj.Find("num").GetComponent<tk2dTextMesh>().text = (p_diceNum[0] + p_diceNum[1] + p_diceNum[2]).ToString();

			if(SicboManager.getDiceResultType(p_diceNum) == DiceResultType.Triple)
			{
				itemObj.Find("num").GetComponent<tk2dTextMesh>().color= Color.green;
				itemObj.Find("NumLabel").GetComponent<SysFontText>().Text = StringPack.STRING_SICBO_HISTORY_TRIPLE;
				itemObj.Find("NumLabel").GetComponent<SysFontText>().FontColor = Color.green;
			}
			else if(SicboManager.getDiceResultType(p_diceNum) == DiceResultType.Small)
			{
				itemObj.Find("num").GetComponent<tk2dTextMesh>().color = Color.yellow;
				itemObj.Find("NumLabel").GetComponent<SysFontText>().Text = StringPack.STRING_SICBO_HISTORY_SMALL;
				itemObj.Find("NumLabel").GetComponent<SysFontText>().FontColor = Color.yellow;
			}
			else
			{
				itemObj.Find("num").GetComponent<tk2dTextMesh>().color= Color.red;
				itemObj.Find("NumLabel").GetComponent<SysFontText>().Text = StringPack.STRING_SICBO_HISTORY_BIG;
				itemObj.Find("NumLabel").GetComponent<SysFontText>().FontColor = Color.red;
			}

			itemObj.parent = diceHistoryObj;
			itemObj.localPosition = Vector3.zero;



			diceHistoryItems.Enqueue(itemObj);
		}

	}

	IEnumerator addHistoryItemAni(byte[] p_diceNum)
	{
		// Switches to the history tab first so the dice animation is visible.
		setHistoryToggle(0);
		float lineYDis = 24f;
		
		foreach(Transform tObj in diceHistoryItems)
		{
			HotweenAnimation.MoveTo(tObj,tObj.localPosition + Vector3.down*lineYDis, 0, 0.3f);
		}
		
		// Waits just past the 0.3 s shift tweens before dropping the oldest row.
		yield return new WaitForSeconds(0.31f);

		if(diceHistoryItems.Count > 14)
		{
			Transform popedObj = diceHistoryItems.Dequeue();
			
			Destroy(popedObj.gameObject);


		}

		Vector3 popStartPos = new Vector3(499.9f, 247.7f,-25.68f);




		Transform itemObj = Instantiate(sicboHistoryItemPre) as Transform;
		
		// Flight targets for the three dice, lowered by uiYdisRevise when the upper UI is active.
		Vector3[] startPos = new Vector3[]{
			new Vector3(339.31f,55.97f-uiYdisRevise,-25.68f),
			new Vector3(507.3911f,55.97f-uiYdisRevise,-25.68f),
			new Vector3(666.1f,55.97f-uiYdisRevise,-25.68f)
		};

		Vector3[] firstPos = new Vector3[3];
		Vector3[] firstScale = new Vector3[3];
		tk2dSprite[] diceSpr = new tk2dSprite[3];

		float pwaitDice1 = 2f;
		float pwaitDice2 = 0.6f;

		Holoville.HOTween.Tweener[] tweener = new Holoville.HOTween.Tweener[3];

		for(int i = 0;i < 3;i++)
		{
			diceSpr[i] = itemObj.Find("dice"+i).GetComponent<tk2dSprite>();

			diceSpr[i].spriteId = diceSpr[i].GetSpriteIdByName("room_dice" + p_diceNum[i]);

			// The prefab's layout position and scale are saved so the dice can return there after
			// their flight.
			firstPos[i] = diceSpr[i].transform.localPosition;
			firstScale[i] = diceSpr[i].transform.localScale;

			// Layer 17 is held only while the dice fly and show; each die goes back to layer 0
			// once it settles.
			diceSpr[i].gameObject.layer = 17;

			diceSpr[i].transform.localPosition = popStartPos;
			diceSpr[i].transform.localScale *=0.001f;

			// Start delays are 0, 0.6 and 1.7 s (2*0.6+0.5), each flight lasting 0.6 s; the waits
			// and sounds below follow the same timings.
			float tWaitTime = i * pwaitDice2;

			if(i == 2)
				tWaitTime +=0.5f;

			tweener[i] = HotweenAnimation.MoveTo(diceSpr[i].transform,startPos[i],tWaitTime,pwaitDice2,Holoville.HOTween.EaseType.AnimationCurve);

			HotweenAnimation.ScaleTo(diceSpr[i].transform,Vector3.one,tWaitTime,pwaitDice2,Holoville.HOTween.EaseType.AnimationCurve);
		}
		
		itemObj.parent = diceHistoryObj;
		itemObj.localPosition = Vector3.zero;

		// The sound index is the die value plus 5, e.g. a 3 plays sound 8, one die per landing.
		sndPlayer.playSound(p_diceNum[0]+5);
		yield return new WaitForSeconds(pwaitDice2);
		sndPlayer.playSound(p_diceNum[1]+5);
		// Each flight tween is released only after its 0.6 s run has elapsed.
		HotweenAnimation.DestoryAnimation(tweener[0]);
		yield return new WaitForSeconds(pwaitDice2+0.5f);
		sndPlayer.playSound(p_diceNum[2]+5);
		HotweenAnimation.DestoryAnimation(tweener[1]);
		yield return new WaitForSeconds(pwaitDice2);
		HotweenAnimation.DestoryAnimation(tweener[2]);

		yield return new WaitForSeconds (0.2f);

		// The result message is stored in diceResultMsgObj and destroyed about 2.5 s later, just
		// before the first die snaps home.
		makeResultMsg(p_diceNum);

		float waitDice1 = 2f;
		float waitDice2 = 0.3f;
		
		// Return tweens start at 2.0, 2.3 and 2.6 s and last 0.5 s, bringing each die back to its
		// saved x and y.
		for(int i = 0;i < 3;i++)
		{
			tweener[i] = HotweenAnimation.MoveTo(diceSpr[i].transform,new Vector3(firstPos[i].x,firstPos[i].y,-25.68f) ,waitDice1+i*waitDice2, 0.5f,Holoville.HOTween.EaseType.AnimationCurve);

			HotweenAnimation.ScaleTo(diceSpr[i].transform,firstScale[i],waitDice1+i*waitDice2,0.5f,Holoville.HOTween.EaseType.AnimationCurve);
		}

		// The row joins the queue here, while its dice are still out, so a later roll already
		// shifts it.
		diceHistoryItems.Enqueue(itemObj);

		yield return new WaitForSeconds(waitDice1);
		sndPlayer.playSound(23);
		yield return new WaitForSeconds(0.3f);
		sndPlayer.playSound(23);
		yield return new WaitForSeconds(0.2f);
		// With the message gone, die 0 is snapped exactly to its saved position once its return
		// tween has ended at 2.5 s.
		Destroy(diceResultMsgObj);

		HotweenAnimation.DestoryAnimation(tweener[0]);
		diceSpr[0].transform.localPosition = firstPos[0];

		diceSpr[0].gameObject.layer = 0;

		yield return new WaitForSeconds(0.1f);
		sndPlayer.playSound(23);
		yield return new WaitForSeconds(waitDice2);
		HotweenAnimation.DestoryAnimation(tweener[1]);
		diceSpr[1].transform.localPosition = firstPos[1];

		diceSpr[1].gameObject.layer = 0;

		yield return new WaitForSeconds(waitDice2);
		HotweenAnimation.DestoryAnimation(tweener[2]);
		diceSpr[2].transform.localPosition = firstPos[2];

		diceSpr[2].gameObject.layer = 0;

		// The total and label are filled only after all three dice have settled, using the same
		// colour rules as the instant path.
		itemObj.Find("num").GetComponent<tk2dTextMesh>().text = (p_diceNum[0] + p_diceNum[1] + p_diceNum[2]).ToString();
		
		if(SicboManager.getDiceResultType(p_diceNum) == DiceResultType.Triple)
		{
			itemObj.Find("num").GetComponent<tk2dTextMesh>().color= Color.green;
			itemObj.Find("NumLabel").GetComponent<SysFontText>().Text = StringPack.STRING_SICBO_HISTORY_TRIPLE;
			itemObj.Find("NumLabel").GetComponent<SysFontText>().FontColor = Color.green;
		}
		else if(SicboManager.getDiceResultType(p_diceNum) == DiceResultType.Small)
		{
			itemObj.Find("num").GetComponent<tk2dTextMesh>().color = Color.yellow;
			itemObj.Find("NumLabel").GetComponent<SysFontText>().Text = StringPack.STRING_SICBO_HISTORY_SMALL;
			itemObj.Find("NumLabel").GetComponent<SysFontText>().FontColor = Color.yellow;
		}
		else
		{
			itemObj.Find("num").GetComponent<tk2dTextMesh>().color= Color.red;
			itemObj.Find("NumLabel").GetComponent<SysFontText>().Text = StringPack.STRING_SICBO_HISTORY_BIG;
			itemObj.Find("NumLabel").GetComponent<SysFontText>().FontColor = Color.red;
		}
		
	}

	/// <summary>
	/// Shows a total and a win sprite, with a matching sound: 4 for triple, 3 for small, 2 for big.
	/// </summary>
	void makeResultMsg(byte[] p_dice)
	{
		diceResultMsgObj = Instantiate(diceResultMsgPre) as GameObject;

		tk2dSprite resultTxt = diceResultMsgObj.transform.Find("txt").GetComponent<tk2dSprite>();
		tk2dTextMesh diceTotal = diceResultMsgObj.transform.Find("diceTotal").GetComponent<tk2dTextMesh>();

		diceTotal.text = (p_dice[0] + p_dice[1] + p_dice[2]).ToString();

		if(SicboManager.getDiceResultType(p_dice) == DiceResultType.Triple)
		{
			sndPlayer.playSound(4);
			resultTxt.spriteId = resultTxt.GetSpriteIdByName("room_text_tripleWin");
		}
		else if(SicboManager.getDiceResultType(p_dice) == DiceResultType.Small)
		{
			sndPlayer.playSound(3);
			resultTxt.spriteId = resultTxt.GetSpriteIdByName("room_text_smallWin");
		}
		else
		{
			sndPlayer.playSound(2);
			resultTxt.spriteId = resultTxt.GetSpriteIdByName("room_text_bigWin");
		}


	}

	/// <summary>
	/// Reparents the history, odds and tab objects under the upper UI at fixed offsets and turns on
	/// the flight-height correction.
	/// </summary>
	void showUIUpper()
	{
		upperUI.SetActive(true);
		lowUI.SetActive(false);

		diceHistoryObj.parent = upperUI.transform;
		diceHistoryObj.localPosition = Vector3.up*-19.5f;

		diceOddObj.parent = upperUI.transform;
		diceOddObj.localPosition = Vector3.up*-19.5f;

		uiYdisRevise = uiYdis;

		historyTabGroups.parent = upperUI.transform;
		historyTabGroups.localPosition = Vector3.up*15.5f;
	}

	/// <summary>
	/// Mirror of showUIUpper for the lower UI, with no height correction.
	/// </summary>
	void showUILow()
	{
		upperUI.SetActive(false);
		lowUI.SetActive(true);
		
		diceHistoryObj.parent = lowUI.transform;
		diceHistoryObj.localPosition = Vector3.up*-19.5f;

		diceOddObj.parent = lowUI.transform;
		diceOddObj.localPosition = Vector3.up*-19.5f;

		uiYdisRevise = 0;

		historyTabGroups.parent = lowUI.transform;
		historyTabGroups.localPosition = Vector3.up*15.5f;
	}

	public tk2dUIToggleButtonGroup historyToggle;
	public Transform historyTabGroups;
	/// <summary>
	/// Setting the group's SelectedIndex and the panels together keeps the tab state and the
	/// visible panel matched; 0 shows history, any other index shows odds.
	/// </summary>
	public void setHistoryToggle(int p_index)
	{
		historyToggle.SelectedIndex = p_index;
		if(p_index == 0)
		{
			diceHistoryObj.gameObject.SetActive(true);
			diceOddObj.gameObject.SetActive(false);
		}
		else
		{
			diceHistoryObj.gameObject.SetActive(false);
			diceOddObj.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Same panel choice as setHistoryToggle, read from the group's current selection instead of
	/// setting it.
	/// </summary>
	void onHistoryTabChange(tk2dUIToggleButtonGroup p_group)
	{
		if(p_group.SelectedIndex == 0)
		{
			diceHistoryObj.gameObject.SetActive(true);
			diceOddObj.gameObject.SetActive(false);
		}
		else
		{
			diceHistoryObj.gameObject.SetActive(false);
			diceOddObj.gameObject.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
