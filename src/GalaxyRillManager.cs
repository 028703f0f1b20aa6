/*
 * Runs a five-reel, three-row slot board: it spins each reel line, feeds the server result packet
 * into the lines, waits until every line stops, then plays payline, mark, character and coin
 * displays before calling the slot manager's onSpinEnd. A normal result goes through
 * setResultInterval and checkRollEnd. If the previous result set isBonusGame, setResult takes
 * setBonusResultInterval instead, which also passes the 3x3 block of reels 1-3 to spaceRill.
 * Several coroutines are started and stopped by string name so that startRoll, skip and
 * startBonusGame can cancel them. resultInfoPck, payLineResult, gainMoney and the three flags are
 * written when a result arrives and read by the later display steps.
 */
using Holoville.HOTween;
using Spine.Unity;
using System.Collections;
using UnityEngine;

public class GalaxyRillManager : MonoBehaviour
{
	public Transform[] symbolPre;

	/// <summary>
	/// Indexed by p_id in makeRillMarkEff and also handed to every line in initRillLine.
	/// </summary>
	public Transform[] symbolMarkPre;

	public Transform paylineTran;

	public Transform paylinePre;

	/// <summary>
	/// Loops elsewhere assume five lines: thrillTime has length 5, the packet's first symbol index
	/// runs to 4, and reels 0 and 4 are treated as the outer pair.
	/// </summary>
	public GalaxyRillLine[] rillLines;

	private GalaxySlotManager gsManager;

	private GalaxyObjManager objManager;

	public GalaxySpaceRill spaceRill;

	public GameObject dummyLight;

	public Transform rillObj;

	private long gainMoney;

	/// <summary>
	/// Taken from the packet and read at 30 indices, one per paylineAni entry; nonzero means that
	/// line is shown, and bit 8 selects lines for showCrossShipPayLine.
	/// </summary>
	private byte[] payLineResult;

	private MPSC_SL68_RESULT_INFO resultInfoPck;

	public bool isShipCross;

	public bool isBonusGame;

	public bool isJackpot;

	public SkeletonAnimation specialShip;

	public GameObject centerHollObj;

	public GameObject[] charArr;

	public Transform gateTxtTran;

	/// <summary>
	/// Each of the 15 rows gives a row index 0-2 on each of the 5 reels; for example row 3
	/// {2,1,0,1,2} is a V shape. Result indices 15-29 reuse rows 0-14 via p_payLine - 15 in
	/// showMarkInPayLine.
	/// </summary>
	public byte[,] g_bPayLine = new byte[15, 5]
	{
		{
			2,
			2,
			2,
			2,
			2
		},
		{
			1,
			1,
			1,
			1,
			1
		},
		{
			0,
			0,
			0,
			0,
			0
		},
		{
			2,
			1,
			0,
			1,
			2
		},
		{
			0,
			1,
			2,
			1,
			0
		},
		{
			0,
			0,
			1,
			0,
			0
		},
		{
			1,
			0,
			0,
			0,
			1
		},
		{
			1,
			2,
			2,
			2,
			1
		},
		{
			1,
			2,
			1,
			2,
			1
		},
		{
			1,
			0,
			1,
			0,
			1
		},
		{
			2,
			1,
			2,
			1,
			2
		},
		{
			0,
			1,
			0,
			1,
			0
		},
		{
			1,
			1,
			2,
			1,
			1
		},
		{
			2,
			2,
			1,
			2,
			2
		},
		{
			1,
			1,
			0,
			1,
			1
		}
	};

	/// <summary>
	/// Static, so it is shared by all instances; it is reset in Start and again on each normal
	/// result.
	/// </summary>
	public static byte gateSymbolCnt = 0;

	/// <summary>
	/// Eight slots addressed by aniIndex; addStickyWild destroys any object already in a slot
	/// before replacing it.
	/// </summary>
	public Transform[] stickyWildAnis = new Transform[8];

	/// <summary>
	/// Slot 0 is set when a marked cell holds symbol 5, slot 1 for symbol 6; they pick sounds 19
	/// and 20 in showPayLineInterval.
	/// </summary>
	private bool[] isPlaySymbolSnd = new bool[2];

	/// <summary>
	/// One animation object per payLineResult index, created once in initPaylineObjs.
	/// </summary>
	private GameObject[] paylineAni = new GameObject[30];

	private void Start()
	{
		Object.Destroy(dummyLight, 3f);
		gateSymbolCnt = 0;
		if (!N_Utils.is4x3Resolution())
		{
		}
		// Must run before any hideAllPayline call, which dereferences every entry.
		initPaylineObjs();
		initRillLine();
		gsManager = Object.FindObjectOfType<GalaxySlotManager>();
		objManager = Object.FindObjectOfType<GalaxyObjManager>();
	}

	private IEnumerator testPayline()
	{
		yield return new WaitForSeconds(2f);
		spaceRill.gameObject.SetActive(value: true);
	}

	private void Update()
	{
	}

	public void startRoll()
	{
		// Stops the looping win display so earlier paylines do not reappear during the new spin.
		StopCoroutine("showPayLinePerInterval");
		StopCoroutine("showPayLineNumInterval");
		hideAllPayline();
		for (int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].hideMark();
		}
		for (int j = 0; j < rillLines.Length; j++)
		{
			rillLines[j].spinDelayTime = (float)j * 0.04f;
			rillLines[j].spinTime = 1f + 0.1f * (float)j;
			rillLines[j].spinLine();
		}
	}

	public Transform makeRillMarkEff(int p_id)
	{
		return Object.Instantiate(symbolMarkPre[p_id]);
	}

	/// <summary>
	/// Entries are destroyed but not cleared; getStickWildCnt relies on Unity's null comparison for
	/// destroyed objects.
	/// </summary>
	public void deleteAllStickyWild()
	{
		for (int i = 0; i < stickyWildAnis.Length; i++)
		{
			if (stickyWildAnis[i] != null)
			{
				Object.Destroy(stickyWildAnis[i].gameObject);
			}
		}
	}

	public int getStickWildCnt()
	{
		int count = 0;
		for (int i = 0; i < stickyWildAnis.Length; i++)
		{
			if (stickyWildAnis[i] != null)
			{
				count++;
			}
		}
		return count;
	}

	public void addStickyWild(int aniIndex, Transform p_aniObj)
	{
		if (stickyWildAnis[aniIndex] != null)
		{
			Object.Destroy(stickyWildAnis[aniIndex].gameObject);
		}
		stickyWildAnis[aniIndex] = p_aniObj;
	}

	private void initIsSymbolSnds()
	{
		for (int i = 0; i < isPlaySymbolSnd.Length; i++)
		{
			isPlaySymbolSnd[i] = false;
		}
	}

	/// <summary>
	/// The flags are cleared before the 0.21 s wait, then each line receives its three symbols and
	/// marks copied from the packet.
	/// </summary>
	private IEnumerator setResultInterval(MPSC_SL68_RESULT_INFO pck)
	{
		initIsSymbolSnds();
		isShipCross = false;
		isBonusGame = false;
		isJackpot = false;
		yield return new WaitForSeconds(0.21f);
		resultInfoPck = pck;
		gainMoney = pck.n64GainMoney;
		gateSymbolCnt = 0;
		if (pck.bBonus > 0)
		{
			isBonusGame = true;
		}
		Debug.Log("pck.bBonus " + pck.bBonus);
		for (int y = 0; y < 5; y++)
		{
			for (int j = 0; j < 3; j++)
			{
				Debug.Log(" mark  " + y + " " + j + " " + pck.bMarkedSymbols[y, j]);
				Debug.Log(" symbol  " + pck.bSymbols[y, j] + "  " + pck.bSymbols[y, j]);
			}
		}
		// Reads 30 entries, so the packet's payline array must hold at least 30.
		for (int k = 0; k < 30; k++)
		{
			Debug.Log(" bPayLine_Result  " + pck.bPayLine_Result[k]);
		}
		float[] thrillTime = new float[5];
		for (int i = 0; i < rillLines.Length; i++)
		{
			byte[] resultData = new byte[3];
			byte[] markData = new byte[3];
			for (int l = 0; l < resultData.Length; l++)
			{
				resultData[l] = pck.bSymbols[i, l];
				markData[l] = pck.bMarkedSymbols[i, l];
				// A mark of 8 on any cell sets isShipCross, which makes spinEndInterval play the
				// ship sequence.
				if (markData[l] == 8)
				{
					isShipCross = true;
				}
				if (resultData[l] == 10 && i < 3)
				{
					gateSymbolCnt++;
				}
				// Only marked cells can turn on the symbol sounds.
				if (markData[l] > 0)
				{
					if (resultData[l] == 5)
					{
						isPlaySymbolSnd[0] = true;
					}
					if (resultData[l] == 6)
					{
						isPlaySymbolSnd[1] = true;
					}
				}
			}
			if ((i == 3 || i == 4) && gateSymbolCnt >= 2)
			{
				thrillTime[i] = 1.3f;
			}
			rillLines[i].setResult(resultData, markData, thrillTime[i]);
		}
		payLineResult = pck.bPayLine_Result;
		// Started by name so skip can stop it.
		StartCoroutine("checkRollEnd");
		gsManager.stopBt.SetActive(value: true);
	}

	public void showThrillGateMark()
	{
		Debug.Log("showThrillGateMark ");
		rillLines[1].showAllGateOpen2();
		rillLines[2].showAllGateOpen2();
	}

	/// <summary>
	/// All 15 cells are scanned; if every one holds symbol 11, isJackpot is set. Marks go straight
	/// to the lines without a spin wait.
	/// </summary>
	private IEnumerator setBonusResultInterval(MPSC_SL68_RESULT_INFO pck)
	{
		isShipCross = false;
		isBonusGame = false;
		isJackpot = false;
		resultInfoPck = pck;
		gainMoney = pck.n64GainMoney;
		float[] thrillTime = new float[5];
		int tWildCnt = 0;
		for (int i = 0; i < rillLines.Length; i++)
		{
			byte[] resultData = new byte[3];
			byte[] markData = new byte[3];
			for (int l = 0; l < resultData.Length; l++)
			{
				resultData[l] = pck.bSymbols[i, l];
				markData[l] = pck.bMarkedSymbols[i, l];
				if (resultData[l] == 11)
				{
					tWildCnt++;
				}
				if (markData[l] == 8)
				{
					isShipCross = true;
				}
			}
			rillLines[i].setSymbolMark(markData, resultData);
		}
		if (tWildCnt == 15)
		{
			isJackpot = true;
		}
		byte[] initData = new byte[9];
		byte[] initMarkData = new byte[9];
		int tDataIndex = 0;
		// Reels 1-3 are read bottom row first (row 2, 1, 0), so reel 1 fills indices 0-2, reel 2
		// fills 3-5 and reel 3 fills 6-8.
		for (int n = 1; n < rillLines.Length - 1; n++)
		{
			int row = 2;
			while (row >= 0)
			{
				initData[tDataIndex] = resultInfoPck.bSymbols[n, row];
				initMarkData[tDataIndex] = resultInfoPck.bMarkedSymbols[n, row];
				tDataIndex++;
				row--;
			}
		}
		spaceRill.setBonusResult(initData, initMarkData);
		payLineResult = pck.bPayLine_Result;
		// The work finishes within the first frame; the yield only makes this a coroutine.
		yield return 0;
	}

	public void showMoneyWheelMarkToLine(int p_line)
	{
		for (int i = 0; i < p_line; i++)
		{
			rillLines[i].showAllMoneyWheelMark();
		}
	}

	public void setResult(MPSC_SL68_RESULT_INFO pck)
	{
		gsManager.isBonusGameResult = false;
		// isBonusGame still holds the value from the previous result, which decides which path
		// handles this packet.
		if (isBonusGame)
		{
			gsManager.isBonusGameResult = true;
			// Clears the win label before bonus results are shown.
			gsManager.winchipUpdater.setLabelLongWithOrigin(0L);
			StartCoroutine(setBonusResultInterval(pck));
		}
		else
		{
			StartCoroutine(setResultInterval(pck));
		}
	}

	private void initRillLine()
	{
		for (int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].initLine(symbolPre, 15);
			rillLines[i].rillMarkEffPre = symbolMarkPre;
		}
	}

	/// <summary>
	/// Reels 0 and 4 change at once; their gate-open animation and sound 13 follow 0.41 s later.
	/// </summary>
	public void changeToGateSymbol()
	{
		rillLines[0].changeToGateSymbol();
		rillLines[4].changeToGateSymbol();
		StartCoroutine(showOpenGateAniInterval());
	}

	private IEnumerator showOpenGateAniInterval()
	{
		yield return new WaitForSeconds(0.41f);
		rillLines[0].showGateOpenAni();
		rillLines[4].showGateOpenAni();
		GalaxySlotManager.sndPlayer.playSound(13);
	}

	/// <summary>
	/// Polls every frame until every line reports isRollEnd, then waits 0.5 s. A win hands over to
	/// the payline display, and no win ends the spin at once.
	/// </summary>
	private IEnumerator checkRollEnd()
	{
		while (true)
		{
			bool isAllLineStop = true;
			foreach (GalaxyRillLine galaxyRillLine in rillLines)
			{
				if (!galaxyRillLine.isRollEnd)
				{
					isAllLineStop = false;
					break;
				}
			}
			if (isAllLineStop)
			{
				break;
			}
			yield return 0;
		}
		yield return new WaitForSeconds(0.5f);
		gsManager.stopBt.SetActive(value: false);
		if (gainMoney > 0)
		{
			GalaxySlotManager.sndPlayer.stopBGM();
			StartCoroutine("showPayLineInterval");
			yield return new WaitForSeconds(2f);
		}
		else
		{
			GalaxySlotManager.sndPlayer.stopBGMContinue();
			gsManager.onSpinEnd();
		}
	}

	private void showMarkInPayLine(int p_payLine)
	{
		int lastMarkedLine = -1;
		if (p_payLine > 14)
		{
			for (int line = 4; line >= 5 - resultInfoPck.bPayLine_Result[p_payLine] + 1; line--)
			{
				if ((resultInfoPck.bMarkedSymbols[line, g_bPayLine[p_payLine - 15, line]] & 0x10) > 0)
				{
					rillLines[line].showMarkWithIndex(g_bPayLine[p_payLine - 15, line], 16);
					lastMarkedLine = line;
				}
			}
			if (lastMarkedLine >= 0)
			{
				rillLines[lastMarkedLine - 1].showMarkWithIndexScaleUp(g_bPayLine[p_payLine - 15, lastMarkedLine - 1], 16);
			}
		}
		else
		{
			for (int i = 0; i < resultInfoPck.bPayLine_Result[p_payLine] - 1; i++)
			{
				if ((resultInfoPck.bMarkedSymbols[i, g_bPayLine[p_payLine, i]] & 1) > 0)
				{
					rillLines[i].showMarkWithIndex(g_bPayLine[p_payLine, i], 1);
					lastMarkedLine = i;
				}
			}
			if (lastMarkedLine >= 0)
			{
				rillLines[lastMarkedLine + 1].showMarkWithIndexScaleUp(g_bPayLine[p_payLine, lastMarkedLine + 1], 1);
			}
		}
		showPayLineNum(p_payLine);
	}

	/// <summary>
	/// Marks are reset and shown once without looping. One frame later spinEndInterval runs by name
	/// so skip can stop it.
	/// </summary>
	private IEnumerator showPayLineInterval()
	{
		hideAllMark();
		showAllMark(p_isLoopAni: false);
		showAllGateBox();
		if (isPlaySymbolSnd[0])
		{
			GalaxySlotManager.sndPlayer.playSound(19);
		}
		if (isPlaySymbolSnd[1])
		{
			GalaxySlotManager.sndPlayer.playSound(20);
		}
		yield return 0;
		StartCoroutine("spinEndInterval", false);
	}

	private void showAllPayLine()
	{
		for (int i = 0; i < paylineAni.Length; i++)
		{
			if (payLineResult[i] > 0)
			{
				paylineAni[i].SetActive(value: true);
				paylineAni[i].SendMessage("showArrAni");
			}
		}
		GalaxySlotManager.sndPlayer.playSound(6);
	}

	public void showShipCross()
	{
		StartCoroutine(shipCrossInterval());
	}

	/// <summary>
	/// Reels 0-2 each show ships one second apart, with sound 17 each time; then the Spine ship is
	/// reset and shown for 2.5 s.
	/// </summary>
	private IEnumerator shipCrossInterval()
	{
		int i = 0;
		while (i < 3)
		{
			GalaxySlotManager.sndPlayer.playSound(17);
			rillLines[i].showSpecialShips();
			yield return new WaitForSeconds(1f);
			i++;
		}
		GalaxySlotManager.sndPlayer.playSound(18);
		specialShip.gameObject.SetActive(value: true);
		specialShip.Reset();
		yield return new WaitForSeconds(2.5f);
		specialShip.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Cancels the running display steps and restarts spinEndInterval with skip set, which drops
	/// the 1.5 s wait and the ship sequence.
	/// </summary>
	public void skip()
	{
		StopCoroutine("checkRollEnd");
		StopCoroutine("showPayLineInterval");
		StopCoroutine("spinEndInterval");
		StartCoroutine("spinEndInterval", true);
	}

	public void rillStop()
	{
		StartCoroutine(rillStopInterval());
	}

	private IEnumerator rillStopInterval()
	{
		int i = 0;
		while (i < rillLines.Length)
		{
			rillLines[i].stopRill();
			yield return new WaitForSeconds(0.1f);
			i++;
		}
	}

	public void hideAllMarkExceptGate()
	{
		for (int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].hideMarkExceptGate();
		}
	}

	public void hideAllMark()
	{
		for (int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].hideMark();
		}
	}

	private void showAllMark(bool p_isLoopAni)
	{
		for (int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].showMark(p_isLoopAni);
		}
	}

	private void showAllGateOpen()
	{
		GalaxySlotManager.sndPlayer.playSound(14);
		for (int i = 1; i < rillLines.Length - 1; i++)
		{
			rillLines[i].showAllGateOpen();
		}
	}

	private void showAllGateBox()
	{
		for (int i = 1; i < rillLines.Length - 1; i++)
		{
			rillLines[i].showGateBox();
		}
	}

	private void hideAllGateBox()
	{
		for (int i = 1; i < rillLines.Length - 1; i++)
		{
			rillLines[i].hideGateBox();
		}
	}

	/// <summary>
	/// Uses the same bottom-first 3x3 order as setBonusResultInterval but passes each symbol minus
	/// one.
	/// </summary>
	public void initSpaceRill()
	{
		byte[] resultSymbols = new byte[9];
		int index = 0;
		for (int i = 1; i < rillLines.Length - 1; i++)
		{
			for (int row = 2; row >= 0; row--)
			{
				resultSymbols[index] = (byte)(resultInfoPck.bSymbols[i, row] - 1);
				index++;
			}
		}
		spaceRill.gameObject.SetActive(value: true);
		spaceRill.initSymbols(resultSymbols);
		QuestManager.Instance.CheckCompleteQuest(125, 1);
	}

	public void spaceRillEnd()
	{
		deleteAllStickyWild();
		GalaxySlotManager.sndPlayer.playSound(14);
		GalaxySlotManager.sndPlayer.stopBGM();
		StartCoroutine("spaceRillEndInterval");
		setCharActive(GalaxyCharCon.CharType.ruzy);
	}

	/// <summary>
	/// Reels 1-3 are first set without animation, with reel 2's middle cell replaced by 100. One
	/// frame later reel 2's top and bottom become 100 with animation. After 1 s reels 0 and 4
	/// animate back to their own results, and the center object is squashed to zero width and
	/// hidden. A win or jackpot then goes to the payline display, otherwise the spin ends.
	/// </summary>
	private IEnumerator spaceRillEndInterval()
	{
		for (int i = 1; i < rillLines.Length - 1; i++)
		{
			byte[] lineData = (byte[])rillLines[i].resultSymbols.Clone();
			if (i == 2)
			{
				lineData[1] = 100;
			}
			rillLines[i].changeSymbolNoneAni(lineData);
		}
		yield return 0;
		byte[] centerData = (byte[])rillLines[2].resultSymbols.Clone();
		centerData[0] = 100;
		centerData[2] = 100;
		rillLines[2].changeSymbolAni(centerData);
		yield return new WaitForSeconds(1f);
		byte[] sideData = rillLines[0].resultSymbols.Clone() as byte[];
		rillLines[0].changeSymbolAni(sideData);
		sideData = (rillLines[4].resultSymbols.Clone() as byte[]);
		rillLines[4].changeSymbolAni(sideData);
		HotweenAnimation.ScaleTo(centerHollObj.transform, new Vector3(0f, 1f, 1f), 0f, 0.2f, EaseType.EaseInQuad);
		yield return new WaitForSeconds(0.21f);
		centerHollObj.SetActive(value: false);
		yield return new WaitForSeconds(1.5f);
		if (gainMoney > 0 || isJackpot)
		{
			StartCoroutine("showPayLineInterval");
		}
		else
		{
			gsManager.onSpinEnd();
		}
	}

	private void hideCenterSymbol()
	{
		rillLines[2].hideCenterSymbol();
	}

	/// <summary>
	/// Shared end of every spin, including skip. charShowUp must run before gainMoney is zeroed,
	/// because it compares the win against the bet.
	/// </summary>
	private IEnumerator spinEndInterval(bool p_isAniSkip)
	{
		gsManager.stopBt.SetActive(value: false);
		GalaxySlotManager.sndPlayer.stopBGMContinue();
		GalaxySlotManager.sndPlayer.playSound(4);
		showAllPayLine();
		if (p_isAniSkip)
		{
			showAllGateBox();
			showAllMark(p_isLoopAni: true);
		}
		else
		{
			yield return new WaitForSeconds(1.5f);
			if (isShipCross)
			{
				hideAllMark();
				hideAllPayline();
				showCrossShipPayLine();
				yield return StartCoroutine(shipCrossInterval());
			}
		}
		charShowUp();
		GalaxySlotManager.sndPlayer.playSound(3);
		// When a big win is pending, no coin effect or label tween is played here; gainMoney is
		// still cleared below.
		if (!N_AchieveManager.Instance.isHasBigWin())
		{
			gsManager.showCointEffect(gainMoney);
			gsManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0f, 0.7f, false);
			gainMoney = 0L;
			yield return new WaitForSeconds(2f);
		}
		gainMoney = 0L;
		if (isShipCross)
		{
			showAllMark(p_isLoopAni: true);
			showAllGateBox();
		}
		// Bonus results skip the looping payline display and the double-up button.
		if (!isBonusGame)
		{
			showPayLinePer();
			// Double-up is offered only outside free spins and jackpots.
			if (gsManager._espin != GalaxySlotManager.eSpin.FreeSpin && !isJackpot)
			{
				objManager.doubleUpBt.GetComponent<N_SpineButton>().setBtIndex(0);
			}
		}
		gsManager.onSpinEnd();
	}

	public void startBonusGame()
	{
		if (isBonusGame)
		{
			StopCoroutine("showPayLinePerInterval");
			StartCoroutine(startBonusGameInterval());
		}
	}

	/// <summary>
	/// Hides the gate boxes, brings in the ray character, shows the gate text, clears paylines,
	/// opens the gates, starts the space reel, and finally shows the center object.
	/// </summary>
	private IEnumerator startBonusGameInterval()
	{
		hideAllGateBox();
		setCharActive(GalaxyCharCon.CharType.ray);
		yield return new WaitForSeconds(0.1f);
		showGalaxyGateText();
		hideAllPayline();
		yield return new WaitForSeconds(0.1f);
		showAllGateOpen();
		yield return new WaitForSeconds(0.4f);
		initSpaceRill();
		yield return new WaitForSeconds(0.3f);
		// Restores the scale that spaceRillEndInterval squashed to zero width.
		centerHollObj.transform.localScale = Vector3.one;
		centerHollObj.SetActive(value: true);
	}

	public void showPayLinePer()
	{
		StopCoroutine("showPayLinePerInterval");
		StartCoroutine("showPayLinePerInterval");
	}

	/// <summary>
	/// Cycles through winning lines every 1.5 s without end. The per-pass yield keeps the loop from
	/// spinning within a single frame when no line won.
	/// </summary>
	private IEnumerator showPayLinePerInterval()
	{
		while (true)
		{
			for (int i = 0; i < paylineAni.Length; i++)
			{
				if (payLineResult[i] > 0)
				{
					showPayLineNum(i);
					yield return new WaitForSeconds(1.5f);
				}
			}
			yield return 0;
		}
	}

	public void showCrossShipPayLine()
	{
		for (int i = 0; i < paylineAni.Length; i++)
		{
			if ((payLineResult[i] & 8) > 0)
			{
				showPayLineNum(i);
			}
		}
	}

	/// <summary>
	/// Each instance goes under paylineTran at zero position and unit scale, gets its index as
	/// payLineId, and starts inactive.
	/// </summary>
	private void initPaylineObjs()
	{
		for (int i = 0; i < paylineAni.Length; i++)
		{
			paylineAni[i] = Object.Instantiate(paylinePre).gameObject;
			paylineAni[i].GetComponent<SkeletonAnimation>().timeScale = 1.3f;
			paylineAni[i].transform.parent = paylineTran;
			paylineAni[i].transform.localPosition = Vector3.zero;
			paylineAni[i].transform.localScale = Vector3.one;
			paylineAni[i].GetComponent<GalaxyPayLine>().payLineId = i;
			paylineAni[i].gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Only active objects get hideSkelObj; they are not deactivated here.
	/// </summary>
	public void hideAllPayline()
	{
		foreach (GameObject payline in paylineAni)
		{
			if (payline.activeSelf)
			{
				payline.SendMessage("hideSkelObj");
			}
		}
	}

	public void showPayLineNum(int p_index)
	{
		hideAllPayline();
		// Started by name so startRoll can cancel a pending display.
		StartCoroutine("showPayLineNumInterval", p_index);
	}

	private IEnumerator showPayLineNumInterval(int p_index)
	{
		// Waits two frames after hideAllPayline before activating the chosen line.
		yield return 0;
		yield return 0;
		paylineAni[p_index].SetActive(value: true);
		paylineAni[p_index].SendMessage("showArrAni");
	}

	/// <summary>
	/// Activating one character sends warpOut to the other entry, 0 or 1, if that one is active.
	/// </summary>
	private void setCharActive(GalaxyCharCon.CharType p_charType)
	{
		if (p_charType == GalaxyCharCon.CharType.ray)
		{
			charArr[(int)p_charType].SetActive(value: true);
			if (charArr[0].activeSelf)
			{
				charArr[0].SendMessage("warpOut");
			}
		}
		else if (p_charType == GalaxyCharCon.CharType.ruzy)
		{
			charArr[(int)p_charType].SetActive(value: true);
			if (charArr[1].activeSelf)
			{
				charArr[1].SendMessage("warpOut");
			}
		}
	}

	/// <summary>
	/// Total bet is bet chip times selected lines. For example, bet 100 on 20 lines gives 2000: a
	/// win of 6000 picks showUp(1), 2500 picks showUp(0), and 1500 shows nothing. The second
	/// character picks 0 for up to two wilds and 1 for three or more.
	/// </summary>
	public void charShowUp()
	{
		if (charArr[0].activeSelf)
		{
			if (gainMoney >= objManager.getBetChip() * objManager.getSelectedLine() * 3)
			{
				charArr[0].GetComponent<GalaxyCharCon>().showUp(1);
			}
			else if (gainMoney >= objManager.getBetChip() * objManager.getSelectedLine())
			{
				charArr[0].GetComponent<GalaxyCharCon>().showUp(0);
			}
		}
		if (charArr[1].activeSelf)
		{
			if (GalaxySpaceRill.WildCnt <= 2)
			{
				charArr[1].GetComponent<GalaxyCharCon>().showUp(0);
			}
			else if (GalaxySpaceRill.WildCnt >= 3)
			{
				charArr[1].GetComponent<GalaxyCharCon>().showUp(1);
			}
		}
	}

	/// <summary>
	/// The text starts at five times its size and is tweened down to 0.98, then to exactly 1.
	/// </summary>
	public void showGalaxyGateText()
	{
		gateTxtTran.gameObject.SetActive(value: true);
		gateTxtTran.localScale = Vector3.one * 5f;
		HotweenAnimation.ScaleTo(gateTxtTran, Vector3.one * 0.98f, 0f, 0.2f, EaseType.EaseInOutElastic);
		HotweenAnimation.ScaleTo(gateTxtTran, Vector3.one, 0.21f, 0.05f, EaseType.EaseInQuad);
	}
}
