/*
 * Shows a constellation of up to nine star points and colours each one as players claim it, then
 * plays the transition to the next constellation. SetInfo or ReSetInfo take the sign packet, pick
 * the constellation animation and instantiate its star-point prefab, whose children become the
 * star positions. SetStarAnimation compares each incoming star value with arrStarPointInfo and
 * launches pooled light effects for changed stars. Once every star is claimed, it sets the social
 * manager's payment flag. ChangeConstellation only proceeds after every star's effect has ended.
 * It then runs EndConstellation, which waits out any spin, plays the highlight and transition,
 * reports quest progress, reloads fresh sign info and resumes play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CosmicWildConstellationManager : MonoBehaviour {
	[SerializeField] private Spine.Unity.SkeletonAnimation skaConstellation;
	[SerializeField] private Transform[] InsStarPoint;

	private int nSocialIndex;
	private int nConstellationID;
	private Transform trsSkyStarPoint;
	[SerializeField] private Transform[] trsReelStarPoint;
 
	/// <summary>
	/// Per-star state by star index. nStarPos holds the last value applied (0 unassigned, 1 to 6 a
	/// colour, 7 "out"), and isAnimationEnd marks a finished effect.
	/// </summary>
	private CosmicStarAniParameter[] arrStarPointInfo;
	/// <summary>
	/// Star indices claimed by the local player in this constellation; the count drives the quest
	/// reports in EndConstellation.
	/// </summary>
	private List<int> liNMyStarPointInfo = new List<int>();
	private List<Transform> liTrsConstellationPoint = new List<Transform>();
	private bool isInit;
	public int GetSocialIndex{get{return nSocialIndex;}}
	private CosmicWildRillManager RillManager = null;
	private CosmicWildSlotManager SlotManager = null;
	private CosmicWildSocialManager SocialManager = null;
	public int nConstellationMaxStar;
	[SerializeField] private GameObject objStarLightEffect;
	private readonly string rStrDisable = "disable";
	private readonly string rStrBlue = "blue";
	private readonly string rStrGreen = "green";
	private readonly string rStrpink = "pink";
	private readonly string rStrRed = "red";
	private readonly string rStrViolet = "violet";
	private readonly string rStrYellow = "yellow";
	private readonly string rStrOut = "out";

	private List<CosmicStarLightEffect> liCosmicLightEff = new List<CosmicStarLightEffect>();

	void Awake()
	{
		UserManager = UnityEngine.Object.FindObjectOfType<CosmicWildUserManager>();
		RillManager = UnityEngine.Object.FindObjectOfType<CosmicWildRillManager>();
		SlotManager = UnityEngine.Object.FindObjectOfType<CosmicWildSlotManager>();
		SocialManager = UnityEngine.Object.FindObjectOfType<CosmicWildSocialManager>();
		skaHighlightBg.gameObject.SetActive(false);

		// Nine slots, the number InsStar resets; nConstellationMaxStar bounds the other loops over
		// it.
		arrStarPointInfo = new CosmicStarAniParameter[9];
	}

	public void SetInfo(MPSC_SL84_SIGN_INFO _packet)
	{
		// Only the first packet applies. Later changes go through ReSetInfo, which also clears the
		// local player's star list.
		if(isInit)
		{
			return;
		}

		nSocialIndex= _packet.nSocialIndex;
		nConstellationID = _packet.bSingType;
		nConstellationMaxStar = _packet.bMaxSignGauge;
		SetInitMoonSky();
		isInit = true;
	}

	public void ReSetInfo(MPSC_SL84_SIGN_INFO _packet)
	{
		nSocialIndex= _packet.nSocialIndex;
		nConstellationID = _packet.bSingType;
		nConstellationMaxStar = _packet.bMaxSignGauge;
		liNMyStarPointInfo.Clear();
		SetInitMoonSky();
	}

	public void SetInitMoonSky()
	{
		// The constellation ID doubles as the animation name, so ID 3 plays "3". On a 4:3 screen
		// it is scaled to 1.2.
		skaConstellation.AnimationName = nConstellationID.ToString();
		skaConstellation.Reset();
		skaConstellation.gameObject.transform.localScale = new Vector3(1,1,1);
		if(N_Utils.is4x3Resolution())
		{
			skaConstellation.transform.localScale = new Vector3(1.2f,1.2f,1);
		}
		InsStar();
	}

	private void InsStar()
	{
		if(trsSkyStarPoint != null)
		{
			Destroy(trsSkyStarPoint.gameObject);
		}
		// The prefab index is the ID minus one, so ID 1 uses InsStarPoint[0]. Any earlier instance
		// is destroyed first so only one set of points exists.
		trsSkyStarPoint = UnityEngine.Object.Instantiate(InsStarPoint[nConstellationID-1].gameObject).transform;
		trsSkyStarPoint.SetParent(this.transform);

		// Elements are structs, so fields are written through the array index; copying an element
		// to a local first would leave the array unchanged.
		for(int i=0; i<9; i++)
		{
			arrStarPointInfo[i].nStarPos = 0;
			arrStarPointInfo[i].isAnimationEnd = false;
		}
		liTrsConstellationPoint.Clear();
		for(int i=0; i<trsSkyStarPoint.GetChildCount(); i++)
		{
			liTrsConstellationPoint.Add(trsSkyStarPoint.GetChild(i).transform);
		}
		if(N_Utils.is4x3Resolution())
		{
			trsSkyStarPoint.transform.localScale = new Vector3(1.2f,1.2f,1);
		}
	}
	
	public void SetStarAnimation(MPSC_SL84_SOCIAL_INFO _StarInfo)
	{
		Debug.LogWarning("_StarInfo == " + _StarInfo.StarSign.bAssign[0] + " , " + _StarInfo.StarSign.bAssign[1]
			+ ", "+_StarInfo.StarSign.bAssign[2] + ", "+_StarInfo.StarSign.bAssign[3] + ", "+_StarInfo.StarSign.bAssign[4]
			+ ", "+_StarInfo.StarSign.bAssign[5] + ", "+_StarInfo.StarSign.bAssign[6] + ", "+_StarInfo.StarSign.bAssign[7]);

		// Per star, in order: skip unassigned; skip a finished star unless the old or new value is
		// 7; skip an unchanged value; on a change to or from 7, restart without the own-player
		// effect; otherwise apply the new colour. Reaching the last branch implies isAnimationEnd
		// is already false.
		for(int i=0; i<nConstellationMaxStar; i++)
		{			
			if(_StarInfo.StarSign.bAssign[i] == 0)
			{
				continue;
			}
			else if(arrStarPointInfo[i].isAnimationEnd
				&& _StarInfo.StarSign.bAssign[i] != 7
				&& arrStarPointInfo[i].nStarPos != 7)
			{
				continue;
			}
			else if(arrStarPointInfo[i].nStarPos == _StarInfo.StarSign.bAssign[i])
			{
				continue;
			}
			else if(arrStarPointInfo[i].nStarPos != _StarInfo.StarSign.bAssign[i]
				&& _StarInfo.StarSign.bAssign[i] == 7)
			{
				arrStarPointInfo[i].isAnimationEnd = false;
				arrStarPointInfo[i].nStarPos = _StarInfo.StarSign.bAssign[i];
				InsStarAnimation(_StarInfo.StarSign.bAssign[i], i,false);
			}
			else if(arrStarPointInfo[i].nStarPos != _StarInfo.StarSign.bAssign[i]
				&& arrStarPointInfo[i].nStarPos == 7)
			{
				arrStarPointInfo[i].isAnimationEnd = false;
				arrStarPointInfo[i].nStarPos = _StarInfo.StarSign.bAssign[i];
				InsStarAnimation(_StarInfo.StarSign.bAssign[i], i,false);
			}
			else
			{
				bool isNyEffect = false;
				// A value equal to the local seat plus one marks the local player's own star; for
				// example, seat 2 owns value 3.
				if(_StarInfo.StarSign.bAssign[i] == GlobalData.g_bMySeat+1)
				{
					isNyEffect = true;
				}
				else
				{
					isNyEffect = false;
				}
				arrStarPointInfo[i].nStarPos = _StarInfo.StarSign.bAssign[i];
				InsStarAnimation(_StarInfo.StarSign.bAssign[i],i, isNyEffect);
			}
		}
		// With every star up to the maximum claimed, payment checking is switched on.
		if(CheckAbleStarChange())
		{
			SocialManager.CheckPayment = true;
		}
	}

	/// <summary>
	/// Maps the value to a colour animation (1 green, 2 pink, 3 blue, 4 red, 5 violet, 6 yellow, 7
	/// out, else disable) and starts a light effect towards the star's point. Value 7 starts from
	/// reel star point 3, and other values start from the profile at value minus one, e.g. value 4
	/// from userProfiles[3]. The last float drops 0.05 per star index: 1.8 for star 0, 1.4 for star
	/// 8.
	/// </summary>
	private void InsStarAnimation(int _nSocialIndex, int _nStarIndex, bool _isNyEffect)
	{
		string strStartColor = string.Empty;

		switch(_nSocialIndex)
		{
		case 0:
			strStartColor = rStrDisable;
			break;
		case 1: 
			strStartColor = rStrGreen;
			break;
		case 2:
			strStartColor = rStrpink;
			break;
		case 3:
			strStartColor = rStrBlue;
			break;
		case 4:
			strStartColor = rStrRed;
			break;
		case 5:
			strStartColor = rStrViolet;
			break;
		case 6:
			strStartColor = rStrYellow;
			break;
		case 7:
			strStartColor = rStrOut;
			break;
		default:
			strStartColor = rStrDisable;
			break;
		}
		if(_nSocialIndex == 7)
		{
			GetLightEff().Set(trsReelStarPoint[3], liTrsConstellationPoint[_nStarIndex], this,_nStarIndex,
			                  strStartColor,_isNyEffect,1.8f-0.05f*_nStarIndex,false);
		}
		else if(_isNyEffect)
		{
			GetLightEff().Set(UserManager.userProfiles[_nSocialIndex-1].transform, liTrsConstellationPoint[_nStarIndex], this,_nStarIndex,
			                  strStartColor,_isNyEffect,1.8f-0.05f*_nStarIndex,false);
			liNMyStarPointInfo.Add(_nStarIndex);
		}
		else
		{
			GetLightEff().Set(UserManager.userProfiles[_nSocialIndex-1].transform, liTrsConstellationPoint[_nStarIndex], this,_nStarIndex,
			                  strStartColor,_isNyEffect,1.8f-0.05f*_nStarIndex,false);
		}
	}
	/// <summary>
	/// Switches the star's own Spine animation to the colour, looping, and flags it finished. It is
	/// the only shown code that sets isAnimationEnd to true, which CheckAbleConstellationChange
	/// requires.
	/// </summary>
	public void ChangeStarColor(int _nStarPos, string _strStartColor)
	{
		Spine.Unity.SkeletonAnimation skaTemp = liTrsConstellationPoint[_nStarPos].GetComponent<Spine.Unity.SkeletonAnimation>();
		skaTemp.loop = true;
		skaTemp.AnimationName = _strStartColor;
		skaTemp.Reset();
		
		arrStarPointInfo[_nStarPos].isAnimationEnd = true;
	}

	private bool isChangeOn;
	public bool isSpinOn;
	[SerializeField] private Spine.Unity.SkeletonAnimation skaHighlightBg;
	private int nCurrentConstellationID;
	public void ChangeConstellation()
	{
		if(!CheckAbleConstellationChange())
		{
			return;
		}
		Debug.LogWarning("ChangeConstellation - 1");
		// isChangeOn blocks a second run until EndConstellation clears it near its end.
		if(isChangeOn)
		{
			return;
		}
		isChangeOn = true;

		Debug.LogWarning("ChangeConstellation - 2");
		CosmicWildSlotManager.sndPlayer.playSound(15);
		StartCoroutine("EndConstellation");
	}
	private System.Collections.IEnumerator EndConstellation()
	{
		Debug.LogWarning("ChangeConstellation - 3");
		// Waits frame by frame while isSpinOn, so the transition never overlaps a spin.
		while(isSpinOn)
		{
			yield return new WaitForEndOfFrame();
		}

		Debug.LogWarning("ChangeConstellation - 4");
		if(trsSkyStarPoint != null)
		{
			Destroy(trsSkyStarPoint.gameObject);
		}
		string strConstellaionAniName = string.Empty;

		// Picks the transition animation for IDs 1 to 4. Any other ID leaves the name empty and
		// nCurrentConstellationID at its previous value.
		if(nConstellationID == 4)
		{
			strConstellaionAniName = "4_1";
			nCurrentConstellationID = 4;
		}
		else if(nConstellationID == 1)
		{
			strConstellaionAniName = "1-2";
			nCurrentConstellationID = 1;
		}
		else if(nConstellationID == 2)
		{
			strConstellaionAniName = "2_3";
			nCurrentConstellationID = 2;
		}
		else if(nConstellationID == 3)
		{
			strConstellaionAniName = "3_4";
			nCurrentConstellationID = 3;
		}

		// The highlight background shows for three seconds before the transition plays.
		skaHighlightBg.AnimationName = nCurrentConstellationID.ToString();
		skaHighlightBg.gameObject.SetActive(true);
		skaHighlightBg.Reset();
		yield return new WaitForSeconds(3.0f);

		Debug.LogWarning("!!!!!!!!!!!!!!!!!!!! = EndConstellationEndConstellationEndConstellationEndConstellation ========================================" + nConstellationID + " , " + nCurrentConstellationID.ToString());
		CosmicWildSlotManager.sndPlayer.playSound(16);
		skaHighlightBg.gameObject.SetActive(false);

		skaConstellation.AnimationName = strConstellaionAniName;
		skaConstellation.loop = false;
		skaConstellation.Reset();

		// Reports are cumulative: one own star reports 498, two add 499, and three or more add
		// 500.
		if(liNMyStarPointInfo.Count == 1)
		{
			QuestManager.Instance.CheckCompleteQuest(498, 1);
		}
		else if(liNMyStarPointInfo.Count == 2)
		{
			QuestManager.Instance.CheckCompleteQuest(498, 1);
			QuestManager.Instance.CheckCompleteQuest(499, 1);
		}
		else if(liNMyStarPointInfo.Count >= 3)
		{
			QuestManager.Instance.CheckCompleteQuest(498, 1);
			QuestManager.Instance.CheckCompleteQuest(499, 1);
			QuestManager.Instance.CheckCompleteQuest(500, 1);
		}
		
		CosmicWildUserManager _UserManager = UnityEngine.Object.FindObjectOfType<CosmicWildUserManager>();
		_UserManager.showSocialResult(SocialManager.GetPointPayment());
		
		yield return new WaitForSeconds(1.5f);

		SocialManager.ChangeConstellationEnd();
		// Reloads from the social manager's new sign info. Unlike SetInfo, ReSetInfo always runs,
		// clearing the local star list and rebuilding the star points.
		ReSetInfo( SocialManager.GetSignInfo(false));
		
		SlotManager.gameStatus = eSLGameStatus.End;
		SocialManager.CheckPayment = false;
		isChangeOn = false;

		MPSC_SL84_SOCIAL_INFO PopSocialInfo = null;

		// A queued social packet, if any, goes to the slot manager; the spin button is reset
		// either way.
		PopSocialInfo = SocialManager.PopSocialInfo();

		if(PopSocialInfo != null)
		{
			Debug.LogWarning("PopSocialInfo TO End");

			SlotManager.StartCheckSocial(PopSocialInfo);
			
			UnityEngine.Object.FindObjectOfType<CosmicWildSlotObjManager>().setSpinBt(0);
		}
		else
		{
			UnityEngine.Object.FindObjectOfType<CosmicWildSlotObjManager>().setSpinBt(0);
		}

		// Auto-spin resumes only after the whole transition has finished.
		if(SlotManager._espin == CosmicWildSlotManager.eSpin.SpinMode_Auto)
		{
			SlotManager.checkAutoSpin ();
		}



	}
	/// <summary>
	/// True when every star up to the maximum has a non-zero value; with a maximum of 0 it returns
	/// true.
	/// </summary>
	private bool CheckAbleStarChange()
	{
		bool isAbleStarChange = true;

		for(int i=0; i<nConstellationMaxStar; i++)
		{
			if(arrStarPointInfo[i].nStarPos == 0)
			{
				isAbleStarChange = false;
				break;
			}
		}
		return isAbleStarChange;
	}
	/// <summary>
	/// True only when every star up to the maximum has finished its effect.
	/// </summary>
	public bool CheckAbleConstellationChange()
	{
		bool isAbleConstellationChange = true;
		
		for(int i=0; i<nConstellationMaxStar; i++)
		{
			if(!arrStarPointInfo[i].isAnimationEnd)
			{
				Debug.LogWarning("CheckAbleConstellationChange - false =" + i);
				
				isAbleConstellationChange = false;
				break;
			}
		}
		return isAbleConstellationChange;
	}
	/// <summary>
	/// Reuses the first pooled effect whose isAble is false. When all are marked isAble, a new one
	/// is instantiated and appended.
	/// </summary>
	private CosmicStarLightEffect GetLightEff()
	{
		for(int i=0; i<liCosmicLightEff.Count; i++)
		{
			if(liCosmicLightEff[i].isAble)
			{
				continue;
			}
			else
			{
				return liCosmicLightEff[i];
			}
		}
		liCosmicLightEff.Add(UnityEngine.Object.Instantiate(objStarLightEffect).GetComponent<CosmicStarLightEffect>());
		return liCosmicLightEff[liCosmicLightEff.Count -1];
	}
	private CosmicWildUserManager UserManager;
	public struct CosmicStarAniParameter
	{
		public int nStarPos;
		public bool isAnimationEnd;
	}
}
