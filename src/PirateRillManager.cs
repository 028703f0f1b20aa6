/*
 * Coordinates the reels for one spin. startRoll sets each line spinning with staggered timing.
 * setResult unpacks the result packet into per-line symbols and marks and hands them to the lines.
 * checkRollEnd then waits for every line's isRollEnd before choosing between the payline sequence
 * and an immediate spin end. The payline path runs showPayLineInterval and then spinEndInterval,
 * both started by name so skip can stop them, while isRollStarted rejects a result that arrives
 * while another is still being handled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class PirateRillManager : MonoBehaviour {
	public Transform[] symbolPre;
	public Transform[] symbolMarkPre;

	
	public PirateRillLine[] rillLines;
	PirateManager pirateManager;
	PirateObjManager pirateObjManager;
	/// <summary>
	/// gainMoney, markValue, wildCnt and freeSpinCnt are filled by setResultInterval and read by
	/// the end-of-spin coroutines.
	/// </summary>
	long gainMoney=0;
	int markValue;
	byte[] payLineResult=null;
	int wildCnt=0;
	int freeSpinCnt=0;
	MPSC_SL66_RESULT_INFO resultInfoPck;
	void Start () {
		if(!N_Utils.is4x3Resolution())
		{
			
		}
		initRillLine();
		pirateManager = FindObjectOfType<PirateManager>();
		pirateObjManager = FindObjectOfType<PirateObjManager>();

	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	public bool isRollStarted=false;
	public Transform bossParentTran;
	public void startRoll()
	{
		PirateManager.sndPlayer.playSound(16);
		
		for(int i=0; i<rillLines.Length; i++)
		{
			rillLines[i].hideMark();	
		}
		for(int i=0; i<rillLines.Length; i++)
		{
			// Reel i waits 0.04*i s and spins 1.0+0.1*i s, so the reels stop left to right;
			// PirateRillLine.spinLine shows how the timing adds up.
			rillLines[i].spinDelayTime = 0.04f*i;
			rillLines[i].spinTime = 1.0f + 0.1f*i;
			rillLines[i].spinLine();
		}
	}
	IEnumerator setResultInterval(MPSC_SL66_RESULT_INFO pck)
	{
		wildCnt=0;freeSpinCnt=0;
		yield return new WaitForSeconds(0.21f);
		
		
		// A result that arrives while checkRollEnd has isRollStarted set is reported in a popup
		// and dropped.
		if(isRollStarted)
		{
			//ERROR!!!!
			PopupManager.Instance.CreatePopup_Ok("ERROR : Receive Result In rolling",null,false);
			yield break;
		}
		resultInfoPck = pck;
		gainMoney = pck.n64GainMoney;
		for (int i=0; i<3; i++)
		{//y
			for(int j=0; j<3; j++)
			{//x
				Debug.Log(" mark  " + i + " "+ j+ " "+ pck.bMarkedSymbols[i,j]);
				Debug.Log(" symbol  " + pck.bSymbols[i,j] + "  "+ pck.bSymbols[i,j]);
			}
		}
		for (int i=0; i<13; i++)
		{
			Debug.Log(" bPayLine_Result  " + pck.bPayLine_Result[i] );
		}
		
		// The array is freshly created, so every line gets a thrill time of 0 and its thrill box
		// stays hidden.
		float[] thrillTime = new float[5];
		
		
		markValue=0;
		// The packet's first index selects the line and the second the row. Symbols 11–13 count
		// toward wildCnt, 10 counts toward freeSpinCnt, and every mark value is summed into
		// markValue.
		for(int i=0; i<rillLines.Length; i++)
		{
			
			byte[] resultData = new byte[3];
			byte[] markData = new byte[3];
			for(int j=0; j<resultData.Length; j++)
			{
				resultData[j] = pck.bSymbols[i ,j];
				if(resultData[j] == 11 || resultData[j] == 12 || resultData[j] == 13)
				{
					wildCnt++;
				}
				if(resultData[j] == 10)
				{
					freeSpinCnt++;
				}
				markData[j] = pck.bMarkedSymbols[i,j];
				markValue += (int)markData[j];
			}
			
			
			rillLines[i].setResult(resultData , markData , thrillTime[i]);
			
		}
		
		payLineResult = pck.bPayLine_Result;
		StartCoroutine(checkRollEnd());
		pirateManager.stopBt.SetActive(true);
	}
	
	public void setResult(MPSC_SL66_RESULT_INFO pck)
	{
		StartCoroutine(setResultInterval(pck));
	}
	
	void initRillLine()
	{
		for(int i=0; i<rillLines.Length; i++)
		{
			// Each line gets a ring of 15 symbol objects.
			rillLines[i].initLine(symbolPre , 15);
			rillLines[i].rillMarkEffPre = symbolMarkPre;
			
		}
	}
	
	/// <summary>
	/// Polls once per frame until every line reports isRollEnd, then waits 0.5 s. A win or any mark
	/// starts the payline sequence; otherwise the spin ends at once without skip.
	/// </summary>
	IEnumerator checkRollEnd()
	{
		
		isRollStarted = true;
		
		
		while(true)
		{
			bool isAllLineStop = true;
			
			foreach(PirateRillLine slr in rillLines)
			{
				if(slr.isRollEnd == false)
				{
					isAllLineStop = false;
					break;
				}
			}
			
			if(isAllLineStop == true)
			{
				break;
			}
			yield return 0;
		}
		yield return new WaitForSeconds(0.5f);
		pirateManager.stopBt.SetActive(false);
		
		if(gainMoney >0 || markValue>0)
		{
			pirateObjManager.setSpinBt((int)PirateObjManager.BT_TYPE.SKIP);
			// Started by name so skip can stop it.
			StartCoroutine("showPayLineInterval");
			yield return new WaitForSeconds(2.0f);
			
		}
		else
		{
			isRollStarted=false;
			pirateManager.onSpinEnd(false);
		}
		
		// In the win path this runs after the 2 s wait, while the payline sequence continues.
		isRollStarted = false;
		
		
		
		
		
		
		
	}
	/// <summary>
	/// Shows marks and boxes and plays the free-spin and wild sounds. After 1.8 s it fires bullets
	/// from the rows marked 1, then hands off to spinEndInterval without skip.
	/// </summary>
	IEnumerator showPayLineInterval()
	{
		hideAllMark();
		showAllMark();
		showAllBox();
		
		if(freeSpinCnt>0)
		{
			PirateManager.sndPlayer.playSound(11);
		}
		if(wildCnt>0)
		{
			PirateManager.sndPlayer.playSound(21);
		}
		yield return new WaitForSeconds(1.8f);
		
		shotAllBullet();
		
		if(wildCnt>0)
		{
			QuestManager.Instance.CheckCompleteQuest(109, 1);
		}
		long tGainMoney = gainMoney;
		StartCoroutine("spinEndInterval", false);
	}
	
	void showAllMark()
	{
		for(int i=0; i<rillLines.Length; i++)
		{
			rillLines[i].showMark();
		}
	}
	void shotAllBullet()
	{
		for(int i=0; i<rillLines.Length; i++)
		{
			rillLines[i].shotBullet();
		}
	}
	void showAllBox()
	{
		for(int i=0; i<rillLines.Length; i++)
		{
			rillLines[i].showBox();
		}
	}
	public void skip()
	{
		// When the payline sequence has already handed off to spinEndInterval, that run is
		// stopped before the skipped one starts.
		StopCoroutine("showPayLineInterval");
		StopCoroutine("spinEndInterval");
		StartCoroutine("spinEndInterval", true);
	}
	public void rillStop()
	{
		for(int i=0; i<rillLines.Length; i++)
		{
			rillLines[i].stopRill();
		}
	}
	public void hideAllMark()
	{
		for(int i=0; i<rillLines.Length; i++)
		{
			rillLines[i].hideMark();
		}
		
	}
	/// <summary>
	/// Common spin end; p_isAniSkip is true only when started from skip. The unskipped run fires
	/// bullets again and waits 0.9 s, while the skipped run makes the wild quest check that
	/// showPayLineInterval makes on the other path. Damage reaches the boss only on a win with
	/// positive damage and a living boss. The coin effect and win label run only when
	/// N_AchieveManager reports no big win.
	/// </summary>
	IEnumerator spinEndInterval(bool p_isAniSkip)
	{
		for(int i=0; i<rillLines.Length; i++)
		{
			rillLines[i].hideMark();
		}
		pirateObjManager.setSpinBt((int)PirateObjManager.BT_TYPE.END);
		pirateManager.stopBt.SetActive(false);
		
		
		showAllBox();
		for(int i=0; i<rillLines.Length; i++)
		{
			rillLines[i].showAllWildNumMark(!p_isAniSkip);
		}
		
		
		long tGainMoney = gainMoney;
		
		
		if(wildCnt>0 && p_isAniSkip)
		{
			QuestManager.Instance.CheckCompleteQuest(109, 1);
		}
		
		if(p_isAniSkip)
		{
			
		}
		else
		{
			shotAllBullet();
			yield return new WaitForSeconds(0.9f);
		}
		
		if(tGainMoney>0)
		{
			long myDamage = pirateManager.getMyDamage();
			if(myDamage > 0 && pirateObjManager.bossHP >0)
			{
				pirateManager.addPointMyDamage();
				
				pirateObjManager.setBossHP(pirateObjManager.bossHP-myDamage ,0 ,p_isAniSkip);
			}
		}
		
		if(N_AchieveManager.Instance.isHasBigWin() == false)
		{
			pirateManager.showCointEffect(gainMoney);
			pirateManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0 , 0.7f, false);
			gainMoney = 0;
			yield return new WaitForSeconds(2.0f);
		}
		gainMoney =0;
		
		
		// A defeated boss adds a 3 s pause before the spin ends.
		if(pirateObjManager.bossHP <= 0)
		{
			yield return new WaitForSeconds(3.0f);
		}
		
		// The double-up button is offered only outside free spins and auto spin.
		if(pirateManager._espin != PirateManager.eSpin.FreeSpin && !pirateManager.isAutoSpin)
		{
			pirateObjManager.doubleUpBt.gameObject.SetActive(true);
		}
		isRollStarted = false;
		pirateManager.onSpinEnd(p_isAniSkip);
	}
	
	
	/// <summary>
	/// Reparents the bullet under the boss's parent at z -200 plus its zDepth, and spawns a shot
	/// effect at the same spot that is destroyed after 1.5 s. It then sends the bullet toward the
	/// boss.
	/// </summary>
	public void bulletMoveToBoss(PirateBullet p_bullet)
	{
		p_bullet.transform.parent = bossParentTran.parent;
		Vector3 pos = new Vector3(p_bullet.transform.localPosition.x , p_bullet.transform.localPosition.y, -200f+p_bullet.zDepth);
		p_bullet.transform.localPosition = pos;
		Transform effTran = (Transform)Instantiate(shotEff);
		effTran.parent = bossParentTran.parent; 
		effTran.localPosition = pos;
		Destroy(effTran.gameObject , 1.5f);
		p_bullet.shotBullet(bossParentTran);
	}
	public Transform shotEff;
}
