/*
 * Runs a bonus wheel with eight stop slots. initSymbols places the starting symbols, then starts a
 * round loop. Each round, makeSymbolInterval sends a select request to the game server and spawns
 * random passing symbols. It keeps doing so until setResult or setBonusResult has delivered
 * symbols and the spin time is used up, then drops the eight result symbols into their slots. A
 * round ends by rolling the symbols out and starting the next one, until setBonusResult marks the
 * final round, after which the center is hidden. spaceRillOut clears and hides the wheel. rotSpd,
 * rotValue and WildCnt are static, so every instance shares them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GalaxySpaceRill : MonoBehaviour {

	public Transform[] symbols;
	
	private Transform myTransform;
	public GalaxyRillManager rillManager;
	[HideInInspector]
	public GalaxySlotManager gsManager;
	
	public GameObject rillLineObj;
	private MPSC_SL68_BONUS_RESULT_INFO resultPck;

	private byte[] resultSymbols = new byte[]{0,1,2,3,4,5,6,7,8};
	private byte[] resultMark;

	private int[] degreeIndexMap2 = new int[]{
		7,0,1,6,-1,2,5,4,3
	};

	/// <summary>
	/// Maps each of nine input positions to a ring slot. Position 4 maps to 8, the passing-symbol
	/// target, and is skipped wherever this map is used.
	/// </summary>
	private int[] degreeIndexMap = new int[]{
		0,7,6,1,8,5,2,3,4
	};

	public static float rotSpd = 300;
	public static float rotValue = 0.5f;
	
	/// <summary>
	/// Stop angles for ring slots 0 to 7. Entry 8, 361, is the target given to starting and random
	/// symbols.
	/// </summary>
	public static float[] rillStopPosDegrees = new float[]
	{
		0.0f,
		51.71f,
		103.42f,
		141.71f,
		180.0f,
		231.71f,
		283.42f,
		321.71f,
		361f
	};
	private float rillTime = 5.0f;
	private bool isBonusEnd;
	public bool isStopRanMake;

	public static int WildCnt = 0;
	private int beforeWildCnt;

	// Use this for initialization
	void Start () {
		rillManager = FindObjectOfType(typeof(GalaxyRillManager)) as GalaxyRillManager;
		gsManager = FindObjectOfType(typeof(GalaxySlotManager)) as GalaxySlotManager;	

		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void initSymbols(byte[] p_symbolIds)
	{
		isBonusEnd = false;
		// rillTime is only set here, so only the first round spins for at least three seconds.
		// Later rounds end as soon as a result is set.
		rillTime = 3f;
		StartCoroutine(rollInterval(p_symbolIds));
	}

	IEnumerator rollInterval(byte[] p_symbolIds)
	{
		rillManager.changeToGateSymbol ();

		rotSpd = 300;
		rotValue = 0.5f;
		yield return new WaitForSeconds (0.2f);
		rillLineObj.SetActive(false);
		
		// Position 4 and input id 9 get no starting symbol. Position 1, for example, starts in
		// slot 7, at 321.71 degrees.
		for(int i=0; i<p_symbolIds.Length; i++)
		{
			if(i != 4)
			{
				if (p_symbolIds[i] == 9)
					continue;
				
				Transform tObj = (Transform)Instantiate(symbols[p_symbolIds[i]]);
				tObj.parent = myTransform;
				tObj.localPosition = Vector3.zero;
				
				GalaxySpaceSymbol spaceSymbol = tObj.GetComponent<GalaxySpaceSymbol>();
				spaceSymbol.initSpaceSymbol(rillStopPosDegrees[degreeIndexMap[i]]);
				spaceSymbol.targetRot = rillStopPosDegrees[8];
			}
		}

		yield return new WaitForSeconds(1.5f);
		
		// Sets the placed starting symbols moving before the first round of random symbols.
		BroadcastMessage("symbolRoll");

		makeSymbols ();
	}

	private void makeSymbols()
	{
		StartCoroutine ("makeSymbolInterval" , 0.2f);
	}

	public void setResult(MPSC_SL68_BONUS_RESULT_INFO pck)
	{
		resultPck = pck;
		resultSymbols = pck.bSymbols;
		resultMark = pck.bMarkedSymbols;
		// Uses the packet arrays as given, already in ring-slot order, unlike setBonusResult.
		isStopRanMake = true; 
	}

	public void setBonusResult(byte[] p_data, byte[] p_markData)
	{
		byte[] dummyData = new byte[8];
		byte[] dummyMarkData = new byte[8];
		// Reorders the input into ring slots: position 1 lands in slot 7, and position 3 in slot
		// 1. Setting isBonusEnd makes this round end by hiding the center instead of starting
		// another.
		for (int i=0; i<p_data.Length; i++) {
			if (i == 4)
				continue;
			dummyData[degreeIndexMap[i]] = p_data[i];
			dummyMarkData[degreeIndexMap[i]] = p_markData[i];
		}
		resultSymbols = dummyData;
		resultMark = dummyMarkData;
		isStopRanMake = true;
		isBonusEnd = true;
	}

	IEnumerator increaseRotvalue(float p_value)
	{
		// Only ever called with 1 here. rotValue then climbs 0.7 per second, from 0.5 to just over
		// 1, in about 0.7 seconds.
		float p_increaseSpd = 0.7f * p_value;
		if (p_value > 0) {
			while (rotValue <= 1f) {
				yield return 0;
				rotValue += Time.deltaTime * p_increaseSpd;
			}
		} else {
			while (rotValue >= 0.5f) {
				yield return 0;
				rotValue += Time.deltaTime * p_increaseSpd;
			}
		}
	}

	IEnumerator makeSymbolInterval(float p_delay=0)
	{
		isStopRanMake = false;
		gsManager.startSpinTimeToast ();
		// Sent at the start of every round. The loop below keeps spinning until setResult or
		// setBonusResult sets isStopRanMake.
		NetworkManager.SendPacketToGame (new MPCS_SL68_SELECT_REQ () { HWord = 0x104C, LWord = 0x0B, dwTableActionID = gsManager.dwTableActionID, bActionType = 3 });
		float waitTime = 0.2f;
		float totalWaitTime = 0f;

		GalaxySlotManager.sndPlayer.playSound (15);
		yield return new WaitForSeconds (p_delay);
		// Stopped and started by name, so the stop can cancel an earlier speed-up that is still
		// running.
		StopCoroutine ("increaseRotvalue");
		StartCoroutine ("increaseRotvalue", 1f);
		while (!isStopRanMake || rillTime > 0) {
			// Random index 9 is replaced by 10, so prefab 9 never appears among the passing
			// symbols.
			int ranValue = UnityEngine.Random.Range (0, symbols.Length);
			//Wild free
			if (ranValue == 9) {
				ranValue = 10;
			}

			Transform tObj = (Transform)Instantiate (symbols [ranValue]);
			tObj.parent = myTransform;
			tObj.localPosition = Vector3.zero;
			GalaxySpaceSymbol spaceSymbol = tObj.GetComponent<GalaxySpaceSymbol> ();
			spaceSymbol.targetRot = rillStopPosDegrees [8];
			spaceSymbol.symbolRoll ();
			// Spawn spacing shrinks as rotValue rises: 0.2 + 0.2 × (1 − 0.5) = 0.3 seconds at the
			// start, and 0.2 seconds once rotValue reaches 1.
			totalWaitTime = waitTime + waitTime * (1f - rotValue); 
			yield return new WaitForSeconds (totalWaitTime);
			rillTime -= totalWaitTime;
		}

		beforeWildCnt = WildCnt;
		WildCnt = 0;


		for(int i=7; i>=0; i--)
		{
			// Result ids are one-based, so id 11 uses prefab 10, which counts as a wild. Slots
			// fill from 7 down to 0, 0.22 seconds apart.
			Transform tObj = (Transform)Instantiate(symbols[resultSymbols[i]-1]);
			tObj.parent = myTransform;
			tObj.localPosition = Vector3.zero;
			
			GalaxySpaceSymbol spaceSymbol = tObj.GetComponent<GalaxySpaceSymbol>();
			spaceSymbol.symbolMark = resultMark[i];
			spaceSymbol.targetRot = rillStopPosDegrees[i];
			spaceSymbol.symbolIndex = i;
			spaceSymbol.symbolId = resultSymbols[i]-1;
			spaceSymbol.symbolRoll();
			
			if(spaceSymbol.symbolId == 10)
			{
				WildCnt ++;
			}

			yield return new WaitForSeconds(waitTime + 0.02f);
		}
		yield return new WaitForSeconds (0.5f);
		yield return new WaitForSeconds (1.5f);

		if (isBonusEnd) {
			isBonusEnd = false;
			rillManager.centerHollObj.SendMessage ("hideCenterHoll");
		} else {
			BroadcastMessage ("showStickyWild");
			// The character appears only when the wild count differs from the previous round's and
			// is above zero.
			if (beforeWildCnt != WildCnt && WildCnt > 0) {
				GalaxySlotManager.sndPlayer.playOneSound (16, 0f);
				rillManager.charShowUp ();
			}
			yield return new WaitForSeconds (2.0f);
		
			BroadcastMessage ("symbolRollOut");
	
			makeSymbols ();
			QuestManager.Instance.CheckCompleteQuest (126, 1);
		}
	}

	public void spaceRillOut()
	{
		// Restores the line object hidden in rollInterval, removes every spawned symbol, then
		// hides the wheel.
		rillLineObj.SetActive (true);
		rillManager.hideAllMarkExceptGate ();
		N_Utils.removeAllChild(myTransform);
		gameObject.SetActive (false);
	}
}
