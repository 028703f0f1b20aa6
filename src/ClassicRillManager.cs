/*
 * Runs a five-reel, three-row slot board. Start builds twenty payline objects and fills each
 * ClassicRillLine; startRoll spins the reels with staggered delays and durations. setResult turns
 * a result packet into per-reel symbols and payline marks. checkRollEnd waits for every reel's
 * isRollEnd and then shows the win, and spinEndInterval credits it and calls onSpinEnd; skip and
 * rillStop cut this sequence short.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Spine.Unity;


public class ClassicRillManager : MonoBehaviour 
{
	public Transform[] symbolPre;
	public Transform[] symbolMarkPre;

	public Transform stickyBoxAni;
	// 5 3
	// 0 1 2
	// 0 1 2
	// 0 1 2
	// 0 1 2
	// 0 1 2

	public SkeletonAnimation[,] stickyWildAnis = new SkeletonAnimation[5,3]; 

	public Transform paylineTran;
	public Transform paylinePre;
	GameObject[] paylineAni = new GameObject[20];

	public ClassicRillLine[] rillLines;
	
	ClassicSlotManager csManager;
	ClassicObjManager objManager;
	
	long gainMoney;
	byte[] payLineResult;
	MPSC_SL62_RESULT_INFO resultInfoPck;

	public int scatterCnt = 0;
	public int wildCnt = 0;

	public static byte moneyWheelRillStopCnt = 0;

	/// <summary>
	/// Cells on a winning payline, indexed [reel, row] and rebuilt for each result.
	/// </summary>
	byte[,] bSelectedMarks;//[5,3]

	/// <summary>
	/// For each of the 20 paylines, the row (0-2) it uses on each of the five reels; the packet's
	/// per-line count says how many reels from the left are matched.
	/// </summary>
	public byte[,] g_bPayLine = new byte [ 20 , 5 ] {
		//1st row //// 5줄
		{ 1, 1, 1, 1, 1 },
		//2nd row 2줄
		{ 2, 2, 2, 2, 2 },
		//3rd row 3줄
		{ 0, 0, 0, 0, 0 },
		// 4th row 6줄
		{ 2, 1, 0, 1, 2 },
		// 5th row 7줄
		{ 0, 1, 2, 1, 0 },
		// 6th row 4줄
		{ 1, 2, 2, 2, 1 },
		// 7th row 5줄 
		{ 1, 0, 0, 0, 1 },
		// 8th row 8줄 
		{ 2, 2, 1, 0, 0 },
		// 9th row 9줄 
		{ 0, 0, 1, 2, 2 },
		// 10th row 10줄 
		{ 1, 2, 1, 0, 1 },
		// 11th row 11줄 
		{ 1, 0, 1, 2, 1 },
		// 12th row 12줄 
		{ 2, 1, 1, 1, 2 },
		//13th 		13줄 
		{ 0, 1, 1, 1, 0 },
		//14th 		14줄 
		{ 2, 1, 2, 1, 2 },
		//15th  	15줄 
		{ 0, 1, 0, 1, 0 },
		//16th  	16줄 
    	{ 1, 1, 2, 1, 1 },
    	//17th  	17줄 
    	{ 1, 1, 0, 1, 1 },
    	//18th  	18줄 
    	{ 2, 2, 0, 2, 2 },
    	//19th  	19줄 
    	{ 0, 0, 2, 0, 0 },
    	//20th  	20줄 
    	{ 1, 2, 0, 2, 1 },
	};

	void Start () 
	{
		initPaylineObjs();
		initRillLine();

		csManager = FindObjectOfType<ClassicSlotManager>();
		objManager = FindObjectOfType<ClassicObjManager>();
	}
	
	void Update () 
	{
	}
	
	public void startRoll()
	{
		if(csManager._espin == ClassicSlotManager.eSpin.FreeSpin && wildCnt > 0)
		{
			showAllStickyWild();
		}

		ClassicSlotManager.sndPlayer.playOneDumpSound(4);
		
		
		hideAllPayline();
		
		for(int i = 0 ; i < rillLines.Length ; i++)
		{
			rillLines[i].hideMark();
		}

		for(int i = 0 ; i < rillLines.Length ; i++)
		{
			// Staggers the reels: reel i waits 0.04*i and spins for 1+0.1*i. E.g. reel 4 waits
			// 0.16s and gets a spinTimer of 1.56.
			rillLines[i].spinDelayTime = i * 0.04f;
			rillLines[i].spinTime =  1 + 0.1f*i  ;
			rillLines[i].spinLine();
		}
	}


	public void deleteAllStickyWildAni()
	{
		for(int rillLineId = 0 ; rillLineId < 5 ; rillLineId++)
		{
			for(int viewLineIdx = 0 ; viewLineIdx < 3 ; viewLineIdx++)
			{
				if(stickyWildAnis[rillLineId , viewLineIdx] != null)
					Destroy(stickyWildAnis[rillLineId , viewLineIdx].gameObject);
			}
		}
	}

	/// <summary>
	/// Replaces any animation already in the cell, then parents a new stickyBoxAni under it at
	/// local Vector3.back.
	/// </summary>
	public void addStickyWild(int p_rillLineIdx , int p_viewLineIdx , SkeletonAnimation p_aniObj)
	{
		if(stickyWildAnis[p_rillLineIdx , p_viewLineIdx] != null)
			Destroy(stickyWildAnis[p_rillLineIdx , p_viewLineIdx].gameObject);
		
		stickyWildAnis[p_rillLineIdx , p_viewLineIdx] = p_aniObj;
		Transform sbb = GameObject.Instantiate(stickyBoxAni) as Transform;;
		sbb.parent = p_aniObj.transform;
		sbb.localPosition = Vector3.back;
	}

	public void resetStickyWildAni()
	{
		for(int rillLineId = 0 ; rillLineId < 5 ; rillLineId++)
		{
			for(int viewLineIdx = 0 ; viewLineIdx < 3 ; viewLineIdx++)
			{
				if(stickyWildAnis[rillLineId , viewLineIdx] != null)
					stickyWildAnis[rillLineId , viewLineIdx].Reset();
			}
		}
	}

	IEnumerator setResultInterval(MPSC_SL62_RESULT_INFO pck)
	{
		yield return new WaitForSeconds(0.21f);
		scatterCnt = 0;
		wildCnt = 0;

		resultInfoPck = pck;
		
		bSelectedMarks = new byte[5,3];
		
		gainMoney = pck.n64GainMoney;

		moneyWheelRillStopCnt = 0;
		
		for(int i = 0 ; i < 5 ; i++)
		{
			for(int j = 0 ; j < 3 ; j++)
			{
				
				Debug.Log(" symbol  " + i +" "+ j + " " + pck.bSelectedMarks[i,j]);
			}
		}

		for(int i = 0 ; i < 20 ; i++)
		{
			Debug.Log(" bPayLine_Result  " + pck.bPayLine_Result[i]);
		}
		
		for(int i = 0 ; i < 20 ; i++)
		{
			if(pck.bPayLine_Result[i] > 0)
			{
				for(int j = 0 ; j < pck.bPayLine_Result[i] ; j++)
				{
					bSelectedMarks[j , g_bPayLine[i,j]] = 1;
				}
			}
		}
		
		// Every entry stays zero, so no reel runs a thrill countdown from this path.
		float[] thrillTime = new float[5];
		
		for(int i = 0 ; i < rillLines.Length ; i++)
		{
			byte[] resultData = new byte[3];
			byte[] markData = new byte[3];
			
			for(int j = 0 ; j < resultData.Length ; j++)
			{
				resultData[j] = pck.bSelectedMarks[i,j];

				// Packet symbol values are 1-based, hence the -1 before comparing with eSymbol.
				if(resultData[j] - 1 == (int)ClassicSymbol.eSymbol.SCATTER)
				{
					scatterCnt ++;
				}

				if(resultData[j] - 1 == (int)ClassicSymbol.eSymbol.WILD1)
				{
					wildCnt ++;
				}
				
				markData[j] = bSelectedMarks[i,j];
				Debug.Log("markData " + markData[j]);
			}
			
			rillLines[i].setResult(resultData , markData , thrillTime[i]);
		}
		
		payLineResult = pck.bPayLine_Result;
		// Started by name so that skip can stop it.
		StartCoroutine("checkRollEnd");

		

		if(csManager._espin == ClassicSlotManager.eSpin.FreeSpin )
		{
			csManager.stopBt.SetActive(true);
		}
		else
		{
			objManager.setSpinBt(2);
		}

	}



	public void showMoneyWheelMarkToLine(int p_line)
	{
		Debug.Log("showMoneyWheelMarkToLine " + p_line);
		for(int i = 0 ; i < p_line ; i++)
		{
			rillLines[i].showAllMoneyWheelMark();
		}
	}

	public void setResult(MPSC_SL62_RESULT_INFO pck)
	{
		StartCoroutine(setResultInterval(pck));
	}

	void initRillLine()
	{
		for(int i = 0 ; i < rillLines.Length ; i++)
		{
			rillLines[i].initLine(symbolPre , 15);
			rillLines[i].rillMarkEffPre = symbolMarkPre;
		}
	}

	/// <summary>
	/// Polls every frame until all reels report isRollEnd, then clears the sticky wild animations.
	/// After 0.5s it either shows the win or, when gainMoney is 0 or less, ends the spin directly.
	/// </summary>
	IEnumerator checkRollEnd()
	{
		while(true)
		{
			bool isAllLineStop = true;
			
			foreach(ClassicRillLine slr in rillLines)
			{
				if(slr.isRollEnd == false)
				{
					isAllLineStop = false;
					break;
				}
			}
			
			if(isAllLineStop)
			{			
				break;
			}

			yield return 0;
		}

		deleteAllStickyWildAni();
		
		yield return new WaitForSeconds(0.5f);

		if(gainMoney > 0)
		{
			StartCoroutine("showPayLineInterval");
			yield return new WaitForSeconds(2);
		}
		else
		{
			csManager.onSpinEnd();
		}
	}
	
	void showMarkInPayLine(int p_payLine)
	{
		showPayLineNum(p_payLine);		
	}

	IEnumerator showPayLineInterval()
	{
		hideAllMark();
		showAllMark();

		if(scatterCnt >= 3)
		{
			showAllScatter(false);
		}
		
		showAllBox();

		yield return new WaitForSeconds(1f);
		StartCoroutine("spinEndInterval", false);
	}

	void showAllBox()
	{
		for(int i = 0 ; i < rillLines.Length ; i++)
		{
			rillLines[i].showBox();
		}
	}

	void showAllMark()
	{
		for(int i = 0 ; i < rillLines.Length ; i++)
		{
			rillLines[i].showMark();
		}
	}

	void showAllStickyWild()
	{
		for(int i = 0 ; i < rillLines.Length ; i++)
		{
			rillLines[i].showAllStickyMark();
		}
	}

	void showAllScatter(bool p_isScale)
	{
		for(int i = 0 ; i < rillLines.Length ; i++)
		{
			rillLines[i].showAllScatterMark(p_isScale);
		}
	}
	
	void showAllPayLine()
	{
		for(int i = 0 ; i < paylineAni.Length ; i++)
		{
			// Assumes payLineResult has at least as many entries as the 20 payline objects.
			if(payLineResult[i] > 0)
			{
				paylineAni[i].SetActive(true);
				paylineAni[i].SendMessage("showArrAni");
			}
		}
	}

	public void skip()
	{
		// Stops whichever name-started stage is running and jumps straight to spinEndInterval.
		StopCoroutine("checkRollEnd");
		StopCoroutine("showPayLineInterval");
		StopCoroutine("spinEndInterval");
		StartCoroutine("spinEndInterval", true);
	}

	public void rillStop()
	{
		ClassicSlotManager.sndPlayer.playOneDumpSound(6);
		StartCoroutine(rillStopInterval());
	}

	IEnumerator rillStopInterval()
	{
		// Stops the reels left to right, 0.1s apart.
		for(int i = 0 ; i < rillLines.Length ; i++)
		{
			rillLines[i].stopRill();
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public void hideAllMark()
	{
		for(int i = 0 ; i < rillLines.Length ; i++)
		{
			rillLines[i].hideMark();
		}
	}

	IEnumerator spinEndInterval(bool p_isAniSkip)
	{
		objManager.setSpinBt(4);

		csManager.stopBt.SetActive(false);
		ClassicSlotManager.sndPlayer.playSound( 5);

		showAllPayLine();

		// The coin effect and win-label tween run only when N_AchieveManager reports no big win.
		if(!N_AchieveManager.Instance.isHasBigWin())
		{
			csManager.showCointEffect(gainMoney);
			csManager.winchipUpdater.setLabelLongTextTween(gainMoney , 0f , 0.7f , false);
			yield return new WaitForSeconds(2);
		}

		gainMoney = 0;
		// With three or more scatters, wildCnt is cleared outside free spins, so a following free
		// spin's startRoll shows no sticky wilds from this spin.
		if(scatterCnt >= 3)
		{
			if(csManager._espin != ClassicSlotManager.eSpin.FreeSpin )
			{
				wildCnt = 0;
			}

			hideAllMark();
			hideAllPayline();
			showAllScatter(true);
			yield return new WaitForSeconds(1.25f);
		}

		csManager.onSpinEnd();
	}

	void initPaylineObjs()
	{
		// Creates twenty inactive payline objects, each told its own index.
		for(int i = 0 ; i < paylineAni.Length ; i++)
		{
			paylineAni[i] = (GameObject.Instantiate(paylinePre) as Transform).gameObject;
			paylineAni[i].transform.parent = paylineTran;
			paylineAni[i].transform.localPosition = Vector3.zero;
			paylineAni[i].transform.localScale = Vector3.one;
			paylineAni[i].GetComponent<ClassicPayLine>().payLineId = i;
			paylineAni[i].gameObject.SetActive(false);
		}
	}

	public void hideAllPayline()
	{
		foreach(GameObject obj in paylineAni)
		{
			// Only active paylines get hideSkelObj, and they stay active afterwards.
			if(obj.activeSelf == true)
				obj.SendMessage("hideSkelObj");
		}
	}

	public void showPayLineNum(int p_index)
	{
		hideAllPayline();
		paylineAni[p_index].SetActive(true);
		paylineAni[p_index].SendMessage("showArrAni");
	}

	/// <summary>
	/// Repeats every four seconds: activates ten randomly picked paylines (repeats possible), then
	/// hides them three seconds later.
	/// </summary>
	IEnumerator testPayline()
	{
		yield return 0;

		while(true)
		{
			yield return new WaitForSeconds(1);

			for(int i = 0 ; i < 10 ; i++)
			{
				paylineAni[UnityEngine.Random.Range(0 , paylineAni.Length)].SetActive(true);
			}

			yield return new WaitForSeconds(3);

			hideAllPayline();


		}
	}
}
