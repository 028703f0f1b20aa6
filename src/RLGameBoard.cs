/*
 * Drives the roulette table's bet areas by grouping RLBetArea components into seventeen inspector
 * arrays, one per bet kind. The init and chip-walking methods each visit all seventeen arrays in
 * the same fixed order. Awake stamps each group with its type code, and findBetArea maps a bet
 * type and target number back to an area. After a spin, showWinAreas reads a six-slot result
 * array, switches on looping Spine win animations and reports quests, and hideWinAreas winds them
 * down again. Chips in each area's chipDataList are then sent to the dealer or the user, collected
 * per seat, or destroyed by clearAllBetAreas.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Spine.Unity;

public class RLGameBoard : MonoBehaviour {

	// array index->number of target 
	public GameObject[] BetAreaAniObjs;

	/// <summary>
	/// Bet areas per kind, assigned in the inspector. The field an area sits in decides the
	/// bBetType code Awake writes (Straight 0 through Courtesy 16) and which array findBetArea
	/// searches for it.
	/// </summary>
	public RLBetArea[] StraightBetAreas;
	public RLBetArea[] ColumnBetAreas;
	public RLBetArea[] DozenBetAreas;
	public RLBetArea[] High_LowBetAreas;
	public RLBetArea[] Even_OddBetAreas;
	public RLBetArea[] ColorBetAreas;
	public RLBetArea[] Split_ColBetAreas;
	public RLBetArea[] Split_RowBetAreas;
	public RLBetArea[] StreetBetAreas;
	public RLBetArea[] ConnerBetAreas;
	public RLBetArea[] LineBetAreas;
	public RLBetArea[] Split_ZBetAreas;
	public RLBetArea[] Split_DzBetAreas;
	public RLBetArea[] Street_EXBetAreas;
	public RLBetArea[] BasketBetAreas;
	public RLBetArea[] FiveNumberBetAreas;
	public RLBetArea[] CourtesyBetAreas;

	//me win ani objs
	public GameObject[] myWinAnis;

	/// <summary>
	/// Runs in Awake so every area has its type code before any Start method of the scene's objects
	/// runs and before bets are placed.
	/// </summary>
	void Awake()
	{
		initBetAreas ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each byte is used directly as an index into BetAreaAniObjs, so every value must lie inside
	/// that array. The same flag goes to every listed object, and their Spine animations are left
	/// untouched.
	/// </summary>
	public void setActiveBetAreaAnis( byte[] p_targetIdx , bool p_isActive )
	{
		for( int i=0; i < p_targetIdx.Length; i++ )
		{
			BetAreaAniObjs[ p_targetIdx[ i ] ].SetActive( p_isActive );
		}
	}

	/// <summary>
	/// Looks up the area in p_betArr whose target is p_currentArr[p_aniIndex]. If the local seat
	/// has a chip there, slot p_aniIndex of myWinAnis is shown and restarted as a loop named
	/// p_aniName. One index serves both the result array and the animation array, so the two must
	/// line up. Returns whether the animation was shown.
	/// </summary>
	private bool showMyWinAni( RLBetArea[] p_betArr , int p_aniIndex , byte[] p_currentArr , string p_aniName )
	{
		//check is user bet this area?
		if( isHasMyBet( p_betArr , p_currentArr[ p_aniIndex ] ) )
		{
			myWinAnis[ p_aniIndex ].SetActive( true );

			SkeletonAnimation anim = myWinAnis[ p_aniIndex ].GetComponent< SkeletonAnimation >();
			
			anim.AnimationName = p_aniName;
			anim.loop = true;
			// Reset reinitializes the skeleton so the newly set animation name and loop flag take
			// effect.
			anim.Reset();

			return true;
		}
		
		return false;
	}

	//특수번호는 항상 보이자
	private void showStraightPoint( RLBetArea[] p_betArr , int p_aniIndex , byte[] p_currentArr , string p_aniName )
	{
		// Unlike showMyWinAni there is no seat check here. Slot 0 of myWinAnis plays the given
		// animation whether or not the user bet on the number.
		myWinAnis[ p_aniIndex ].SetActive( true );
		
		SkeletonAnimation anim = myWinAnis[ p_aniIndex ].GetComponent< SkeletonAnimation >();
		
		anim.AnimationName = p_aniName;
		anim.loop = true;
		anim.Reset();
	}

	/// <summary>
	/// currentArr needs at least six slots. Slot 0 holds the number: 1 to 49 is used as is, 50 is
	/// the single zero and 51 the double zero. Slots 1 to 5 hold the column, dozen, high/low,
	/// even/odd and color targets, and a slot holding 0 shows nothing for its group. Each match
	/// activates one BetAreaAniObjs entry and loops its name-plus-'_win' animation.
	/// </summary>
	public void showWinAreas( byte[] currentArr )
	{
		RouletteManager.sndPlayer.playSound(SndPlayer.GLOBAL_SND.WIN_BET);
		// Both animation arrays are passed to N_Utils.setObjActiveInArr with -1 before any winner
		// below is switched on.
		N_Utils.setObjActiveInArr( BetAreaAniObjs , -1 );
		Debug.Log(  "showWinAreas " );
		N_Utils.setObjActiveInArr( myWinAnis , -1 );

		bool isMyWinAniShow = false;
		bool retTmp = false;

		//0: straight
		if( currentArr[0] > 0 && currentArr[0] < 50 )
		{
			// StraightBetAreas must contain an area with this target, because isHasMyBet reads its
			// chip list directly. A chip of the local seat on the winning number reports quest
			// 248; the board animation below plays either way.
			if( isHasMyBet( StraightBetAreas , currentArr[0] ) )
			{
				//퀘스트
				QuestManager.Instance.CheckCompleteQuest( 248 , 1 );
			}

			// The number doubles as animation name and array index. For example, result 17 plays
			// '17' on myWinAnis[0] and '17_win' on BetAreaAniObjs[17].
			showStraightPoint( StraightBetAreas , 0 , currentArr , currentArr[0] + "" );
			
			BetAreaAniObjs[ currentArr[0] ].SetActive( true );
			SkeletonAnimation anim = BetAreaAniObjs[ currentArr[0] ].GetComponent< SkeletonAnimation >();
			anim.AnimationName = currentArr[0] + "_win";
			anim.loop = true;
			anim.Reset();
		}
		// 0
		else if( currentArr[0] == 50 )
		{
			// Code 50 is the single zero. The chip lookup still uses 50 as the target number,
			// while the board object is index 0 and its name is '0'.
			if( isHasMyBet( StraightBetAreas , currentArr[0] ) )
			{
				//퀘스트
				QuestManager.Instance.CheckCompleteQuest( 248 , 1 );
			}						
			showStraightPoint( StraightBetAreas , 0 , currentArr , "0" );
			
			BetAreaAniObjs[ 0 ].SetActive( true );
			
			SkeletonAnimation anim = BetAreaAniObjs[ 0 ].GetComponent< SkeletonAnimation >();
			anim.AnimationName = "0_win";
			anim.loop = true;
			anim.Reset();
		}
		// 00
		else if( currentArr[0] == 51 )
		{
			// Code 51 is the double zero: its lookup target is 51 and its board object is index
			// 37.
			if( isHasMyBet( StraightBetAreas , currentArr[0] ) )
			{
				//퀘스트
				QuestManager.Instance.CheckCompleteQuest( 248 , 1 );
			}
						
			showStraightPoint( StraightBetAreas , 0 , currentArr , "00" );
			
			BetAreaAniObjs[ 37 ].SetActive( true );
			
			SkeletonAnimation anim = BetAreaAniObjs[ 37 ].GetComponent< SkeletonAnimation >();
			anim.loop = true;
			anim.AnimationName = "00_win";
			anim.Reset();
		}
		//-----------------------------------
		if( !isMyWinAniShow )
			isMyWinAniShow = retTmp;


		//1: column
		if( currentArr[1] > 0 )
		{
			// Columns match by the inspector-set targetNum, not by array order. ColumnBetAreas[1]
			// lights object 47 ('2to1_1'), [0] lights 48 and [2] lights 49, so swapping entries in
			// the array changes which animation plays.
			if( currentArr[1] == ColumnBetAreas[1].targetNum )
			{
				BetAreaAniObjs[ 47 ].SetActive( true );
				
				SkeletonAnimation anim = BetAreaAniObjs[ 47 ].GetComponent< SkeletonAnimation >();
				anim.AnimationName = "2to1_1_win";
				anim.loop = true;
				anim.Reset();
			}
			else if( currentArr[1] == ColumnBetAreas[0].targetNum )
			{
				BetAreaAniObjs[ 48 ].SetActive( true );
				
				SkeletonAnimation anim = BetAreaAniObjs[ 48 ].GetComponent< SkeletonAnimation >();
				anim.AnimationName = "2to1_2_win";
				anim.loop = true;
				anim.Reset();
			}
			else if( currentArr[1] == ColumnBetAreas[2].targetNum )
			{
				BetAreaAniObjs[ 49 ].SetActive( true );
				
				SkeletonAnimation anim = BetAreaAniObjs[ 49 ].GetComponent< SkeletonAnimation >();
				anim.AnimationName = "2to1_3_win";
				anim.loop = true;
				anim.Reset();
			}
		}
		//-------------------------------------
		if( !isMyWinAniShow )
			isMyWinAniShow = retTmp;

		//2: dozen
		if( currentArr[2] > 0 )
		{
			// Dozens map DozenBetAreas[0], [1] and [2] to objects 38, 43 and 44. The first
			// matching branch wins, so areas sharing a target number would show only one
			// animation.
			if( currentArr[2] == DozenBetAreas[0].targetNum )
			{
				BetAreaAniObjs[ 38 ].SetActive( true );
				
				SkeletonAnimation anim = BetAreaAniObjs[ 38 ].GetComponent< SkeletonAnimation >();
				anim.AnimationName = "1st12_win";
				anim.loop = true;
				anim.Reset();
			}
			else if( currentArr[2] == DozenBetAreas[1].targetNum )
			{
				BetAreaAniObjs[ 43 ].SetActive( true );
				SkeletonAnimation anim = BetAreaAniObjs[ 43 ].GetComponent< SkeletonAnimation >();
				anim.AnimationName = "2nd12_win";
				anim.loop = true;
				anim.Reset();
			}
			else if( currentArr[2] == DozenBetAreas[2].targetNum )
			{
				BetAreaAniObjs[ 44 ].SetActive( true );
				SkeletonAnimation anim = BetAreaAniObjs[ 44 ].GetComponent< SkeletonAnimation >();
				anim.AnimationName = "3rd12_win";
				anim.loop = true;
				anim.Reset();
			}
		}
		//-------------------------------------
		if( !isMyWinAniShow )
			isMyWinAniShow = retTmp;

		//3: high_low( 1~18 & 19~36 )
		if( currentArr[3] > 0 )
		{
			// A quest is reported only when the local seat has chips on the winning side: 245 for
			// the area at index 0 (object 39) and 246 for index 1 (object 46), each at most once
			// per call.
			if( currentArr[3] == High_LowBetAreas[0].targetNum )
			{
				if( isHasMyBet( High_LowBetAreas , currentArr[3] ) )
				{
					//퀘스트
					QuestManager.Instance.CheckCompleteQuest( 245 , 1 );
				}

				BetAreaAniObjs[ 39 ].SetActive( true );
				SkeletonAnimation anim = BetAreaAniObjs[ 39 ].GetComponent< SkeletonAnimation >();
				anim.AnimationName = "1to18_win";
				anim.loop = true;
				anim.Reset();
			}
			else if( currentArr[3] == High_LowBetAreas[1].targetNum )
			{
				if( isHasMyBet( High_LowBetAreas , currentArr[3] ) )
				{
					//퀘스트
					QuestManager.Instance.CheckCompleteQuest( 246 , 1 );
				}

				BetAreaAniObjs[ 46 ].SetActive( true );
				SkeletonAnimation anim = BetAreaAniObjs[ 46 ].GetComponent< SkeletonAnimation >();
				anim.AnimationName = "19to36_win";
				anim.loop = true;
				anim.Reset();
			}
		}
		//-------------------------------------
		if( !isMyWinAniShow )
			isMyWinAniShow = retTmp;

		//4: even or odd
		if( currentArr[4] > 0 )
		{
			// Even/odd has no quest hook: area 0 lights object 40 and area 1 lights object 45.
			if( currentArr[4] == Even_OddBetAreas[0].targetNum )
			{
				BetAreaAniObjs[ 40 ].SetActive( true );
				SkeletonAnimation anim = BetAreaAniObjs[ 40 ].GetComponent< SkeletonAnimation >();
				anim.AnimationName = "even_win";
				anim.loop = true;
				anim.Reset();
			}
			else if( currentArr[4] == Even_OddBetAreas[1].targetNum )
			{
				BetAreaAniObjs[ 45 ].SetActive( true );
				SkeletonAnimation anim = BetAreaAniObjs[ 45 ].GetComponent< SkeletonAnimation >();
				anim.AnimationName = "odd_win";
				anim.loop = true;
				anim.Reset();
			}
		}
		//-------------------------------------
		if( !isMyWinAniShow )
			isMyWinAniShow = retTmp;



		//5: color
		if( currentArr[5] > 0 )
		{
			// Color follows the high/low pattern. Area 0 lights object 41 and reports quest 243 if
			// the player bet there; area 1 lights 42 and reports 244.
			if( currentArr[5] == ColorBetAreas[0].targetNum )
			{
				if( isHasMyBet( ColorBetAreas , currentArr[5] ) )
				{
					//퀘스트
					QuestManager.Instance.CheckCompleteQuest( 243 , 1 );
				}

				BetAreaAniObjs[ 41 ].SetActive( true );
				SkeletonAnimation anim = BetAreaAniObjs[ 41 ].GetComponent< SkeletonAnimation >();
				anim.AnimationName = "red_win";
				anim.loop = true;
				anim.Reset();
			}
			else if( currentArr[5] == ColorBetAreas[1].targetNum )
			{
				if( isHasMyBet( ColorBetAreas , currentArr[5] ) )
				{
					//퀘스트
					QuestManager.Instance.CheckCompleteQuest( 244 , 1 );
				}

				BetAreaAniObjs[ 42 ].SetActive( true );
				SkeletonAnimation anim = BetAreaAniObjs[ 42 ].GetComponent< SkeletonAnimation >();
				anim.AnimationName = "black_win";
				anim.loop = true;
				anim.Reset();
			}
		}
		//-------------------------------------
		if( !isMyWinAniShow )
			isMyWinAniShow = retTmp;



	}

	/// <summary>
	/// Only objects that are still active are wound down. The '_win' suffix is stripped, so
	/// '17_win' returns to '17', looping is turned off and the skeleton reset before the object is
	/// hidden. This leaves it ready for the next showWinAreas call.
	/// </summary>
	public void hideWinAreas()
	{
		//------------ bet area get anims off
		foreach( GameObject obj in BetAreaAniObjs )
		{
			if( obj.activeSelf == true )
			{
				SkeletonAnimation anim = obj.GetComponent< SkeletonAnimation >();
				anim.AnimationName = anim.AnimationName.Replace( "_win" , string.Empty );
				anim.loop = false;
				anim.Reset();

				obj.SetActive( false );
			}
		}

		//------------ my bet get win anims off
		N_Utils.setObjActiveInArr( myWinAnis , -1 );
	}

	//init type values
	private void initBetAreas()
	{
		// findBetArea depends on these codes and this order. A new bet group needs a code here, a
		// branch in findBetArea and a line in each chip-walking method.
		initBetAreaWithType( StraightBetAreas , 0 );
		initBetAreaWithType( ColumnBetAreas , 1 );
		initBetAreaWithType( DozenBetAreas , 2 );
		initBetAreaWithType( High_LowBetAreas , 3 );
		initBetAreaWithType( Even_OddBetAreas , 4 );
		initBetAreaWithType( ColorBetAreas , 5 );
		initBetAreaWithType( Split_ColBetAreas , 6 );
		initBetAreaWithType( Split_RowBetAreas , 7 );
		initBetAreaWithType( StreetBetAreas , 8 );
		initBetAreaWithType( ConnerBetAreas , 9 );
		initBetAreaWithType( LineBetAreas , 10 );
		initBetAreaWithType( Split_ZBetAreas , 11 );
		initBetAreaWithType( Split_DzBetAreas , 12 );
		initBetAreaWithType( Street_EXBetAreas , 13 );
		initBetAreaWithType( BasketBetAreas , 14 );
		initBetAreaWithType( FiveNumberBetAreas , 15 );
		initBetAreaWithType( CourtesyBetAreas , 16 );
	}

	/// <summary>
	/// Overwrites bBetType on every area in the array; an empty array changes nothing.
	/// </summary>
	public void initBetAreaWithType( RLBetArea[] p_betAreaArr , byte p_betType )
	{
		foreach( RLBetArea betArea in p_betAreaArr )
		{
			betArea.bBetType = p_betType;
		}
	}

	/// <summary>
	/// Picks the group by bet type, then returns the first area whose targetNum equals p_targetNum.
	/// Straight is matched by the numeric value 0 rather than by enum name. Returns null when no
	/// branch handles the type or no area in the group carries the target, so callers must check
	/// the result.
	/// </summary>
	public RLBetArea findBetArea( MS_BET_INFO.BET_TYPE p_betType , byte p_targetNum )
	{
		if( ( int )p_betType == 0 )
		{
			return findBetAreaWithTargetNum( StraightBetAreas , p_targetNum );
		}
		else if( p_betType == MS_BET_INFO.BET_TYPE.Column )
		{
			return findBetAreaWithTargetNum( ColumnBetAreas , p_targetNum );
		}
		else if( p_betType == MS_BET_INFO.BET_TYPE.Dozen )
		{
			return findBetAreaWithTargetNum( DozenBetAreas , p_targetNum );
		}
		else if( p_betType == MS_BET_INFO.BET_TYPE.High_Low )
		{
			return findBetAreaWithTargetNum( High_LowBetAreas , p_targetNum );
		}
		else if( p_betType == MS_BET_INFO.BET_TYPE.Even_Odd )
		{
			return findBetAreaWithTargetNum( Even_OddBetAreas , p_targetNum ); 
		}
		else if( p_betType == MS_BET_INFO.BET_TYPE.Color )
		{
			return findBetAreaWithTargetNum( ColorBetAreas , p_targetNum ); 
		}
		else if( p_betType == MS_BET_INFO.BET_TYPE.Split_Col )
		{
			return findBetAreaWithTargetNum( Split_ColBetAreas , p_targetNum ); 
		}
		else if( p_betType == MS_BET_INFO.BET_TYPE.Split_Row )
		{
			return findBetAreaWithTargetNum( Split_RowBetAreas , p_targetNum ); 
		}
		else if( p_betType == MS_BET_INFO.BET_TYPE.Street )												    
		{																									   
			return findBetAreaWithTargetNum( StreetBetAreas , p_targetNum ); 								   
		}																									   
		else if( p_betType == MS_BET_INFO.BET_TYPE.Conner )												    
		{																									   
			return findBetAreaWithTargetNum( ConnerBetAreas , p_targetNum ); 								  
		}																									   
		else if( p_betType == MS_BET_INFO.BET_TYPE.Line )												    
		{																									   
			return findBetAreaWithTargetNum( LineBetAreas , p_targetNum ); 									   
		}																									   
		else if( p_betType == MS_BET_INFO.BET_TYPE.Split_Z )												    
		{																									   
			return findBetAreaWithTargetNum( Split_ZBetAreas , p_targetNum ); 								   
		}																									   
		else if( p_betType == MS_BET_INFO.BET_TYPE.Split_Dz )											    
		{																									   
			return findBetAreaWithTargetNum( Split_DzBetAreas , p_targetNum ); 								   
		}																									   
		else if( p_betType == MS_BET_INFO.BET_TYPE.Street_EX )											    
		{																									   
			return findBetAreaWithTargetNum( Street_EXBetAreas , p_targetNum ); 							 
		}																									   
		else if( p_betType == MS_BET_INFO.BET_TYPE.Basket )												    
		{																									   
			return findBetAreaWithTargetNum( BasketBetAreas , p_targetNum ); 								   
		}																									   
		else if( p_betType == MS_BET_INFO.BET_TYPE.FiveNumber )										    
		{																									   
			return findBetAreaWithTargetNum( FiveNumberBetAreas , p_targetNum ); 							   
		}																									   
		else if( p_betType == MS_BET_INFO.BET_TYPE.Courtesy )											    
		{																									   
			return findBetAreaWithTargetNum( CourtesyBetAreas , p_targetNum ); 								   
		}

		return null;
	}

	/// <summary>
	/// Linear scan in array order. If two areas share a target number, the earlier one is returned;
	/// an empty array or no match gives null.
	/// </summary>
	public RLBetArea findBetAreaWithTargetNum( RLBetArea[] p_betAreaArr , byte p_targetNum )
	{
		foreach( RLBetArea betArea in p_betAreaArr )
		{
			if( betArea.targetNum == p_targetNum )
			{
				return betArea;
			}
		}

		return null;
	}

	//return value : dealer is give money?
	public bool dealerGainMoney()
	{
		// Every group is visited even after an earlier one returned true, because retTmp is
		// computed before the flag is consulted. This moves all losing chips on the board to the
		// dealer. For example, losses on Color and Street both move, and the result is true.
		bool isDealerGainMoney = false;
		bool retTmp = false;

		retTmp = dealerGainMoneyArrs( StraightBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( ColumnBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( DozenBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( High_LowBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( Even_OddBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( ColorBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( Split_ColBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( Split_RowBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( StreetBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( ConnerBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( LineBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( Split_ZBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( Split_DzBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( Street_EXBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( BasketBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( FiveNumberBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;
		retTmp = dealerGainMoneyArrs( CourtesyBetAreas );
		if( !isDealerGainMoney )
			isDealerGainMoney = retTmp;

		return isDealerGainMoney;
	}

	/// <summary>
	/// Calls moveToDealer on each non-null chip not flagged isUserGain and reports whether any was
	/// found. The chips stay in chipDataList; only clearAllBetAreas empties it.
	/// </summary>
	private bool dealerGainMoneyArrs( RLBetArea[] p_betAreaArr )
	{
		bool isDealerGainMoney = false;

		foreach( RLBetArea betArea in p_betAreaArr )
		{
			foreach( RLChipData chipData in betArea.chipDataList )
			{
				if( chipData != null && !chipData.isUserGain )
				{
					isDealerGainMoney = true;
					
					chipData.moveToDealer();					
				}
			}
		}
		return isDealerGainMoney;
	}

	/// <summary>
	/// Calls moveToUser on every non-null chip in every group with no isUserGain test, and leaves
	/// the lists intact.
	/// </summary>
	public void userGainMoney()
	{
		userGainMoneyArrs( StraightBetAreas );
		userGainMoneyArrs( ColumnBetAreas );
		userGainMoneyArrs( DozenBetAreas );
		userGainMoneyArrs( High_LowBetAreas );
		userGainMoneyArrs( Even_OddBetAreas );
		userGainMoneyArrs( ColorBetAreas );
		userGainMoneyArrs( Split_ColBetAreas );
		userGainMoneyArrs( Split_RowBetAreas );
		userGainMoneyArrs( StreetBetAreas );
		userGainMoneyArrs( ConnerBetAreas );
		userGainMoneyArrs( LineBetAreas );
		userGainMoneyArrs( Split_ZBetAreas );
		userGainMoneyArrs( Split_DzBetAreas );
		userGainMoneyArrs( Street_EXBetAreas );
		userGainMoneyArrs( BasketBetAreas );
		userGainMoneyArrs( FiveNumberBetAreas );
		userGainMoneyArrs( CourtesyBetAreas );
	}

	private void userGainMoneyArrs( RLBetArea[] p_betAreaArr )
	{
		foreach( RLBetArea betArea in p_betAreaArr )
		{
			foreach( RLChipData chipData in betArea.chipDataList )
			{
				if( chipData != null )
				{
					chipData.moveToUser();
				}
			}
		}
	}

	//only use user show
	public List< RLChipData  > getUserBetChips( int userSeat )
	{
		// Collects chips whose seatIndex equals userSeat, group by group in the fixed board order.
		// An empty list means that seat has no chips on the board.
		List< RLChipData > retList = new List< RLChipData >();

		insertUserBetChipData( StraightBetAreas , userSeat , retList );
		insertUserBetChipData( ColumnBetAreas , userSeat , retList );
		insertUserBetChipData( DozenBetAreas , userSeat , retList );
		insertUserBetChipData( High_LowBetAreas , userSeat , retList );
		insertUserBetChipData( Even_OddBetAreas , userSeat , retList );
		insertUserBetChipData( ColorBetAreas , userSeat , retList );
		insertUserBetChipData( Split_ColBetAreas , userSeat , retList );
		insertUserBetChipData( Split_RowBetAreas , userSeat , retList );
		insertUserBetChipData( StreetBetAreas , userSeat , retList );
		insertUserBetChipData( ConnerBetAreas , userSeat , retList );
		insertUserBetChipData( LineBetAreas , userSeat , retList );
		insertUserBetChipData( Split_ZBetAreas , userSeat , retList );
		insertUserBetChipData( Split_DzBetAreas , userSeat , retList );
		insertUserBetChipData( Street_EXBetAreas , userSeat , retList );
		insertUserBetChipData( BasketBetAreas , userSeat , retList );
		insertUserBetChipData( FiveNumberBetAreas , userSeat , retList );
		insertUserBetChipData( CourtesyBetAreas , userSeat , retList );

		return retList;
	}

	/// <summary>
	/// Appends to p_list rather than replacing it, so one list can gather chips across several
	/// groups as getUserBetChips does.
	/// </summary>
	public void insertUserBetChipData( RLBetArea[] p_betAreaArr , int userSeat , List< RLChipData > p_list )
	{
		foreach( RLBetArea betArea in p_betAreaArr )
		{
			foreach( RLChipData chipData in betArea.chipDataList )
			{
				if( chipData != null && chipData.seatIndex == userSeat )
				{
					p_list.Add( chipData );
				}
			}
		}
	}

	public void clearAllBetAreas()
	{
		clearAllBetAreaWithArr( StraightBetAreas );
		clearAllBetAreaWithArr( ColumnBetAreas );
		clearAllBetAreaWithArr( DozenBetAreas );
		clearAllBetAreaWithArr( High_LowBetAreas );
		clearAllBetAreaWithArr( Even_OddBetAreas );
		clearAllBetAreaWithArr( ColorBetAreas );
		clearAllBetAreaWithArr( Split_ColBetAreas );
		clearAllBetAreaWithArr( Split_RowBetAreas );
		clearAllBetAreaWithArr( StreetBetAreas );
		clearAllBetAreaWithArr( ConnerBetAreas );
		clearAllBetAreaWithArr( LineBetAreas );
		clearAllBetAreaWithArr( Split_ZBetAreas );
		clearAllBetAreaWithArr( Split_DzBetAreas );
		clearAllBetAreaWithArr( Street_EXBetAreas );
		clearAllBetAreaWithArr( BasketBetAreas );
		clearAllBetAreaWithArr( FiveNumberBetAreas );
		clearAllBetAreaWithArr( CourtesyBetAreas );
	}

	/// <summary>
	/// Destroying the chip objects alone would leave destroyed references in chipDataList, so the
	/// list is cleared right after for the next round. Unity's Destroy takes effect at the end of
	/// the frame, so the chips can stay visible until then.
	/// </summary>
	public void clearAllBetAreaWithArr( RLBetArea[] p_betAreaArr )
	{
		foreach( RLBetArea betArea in p_betAreaArr )
		{
			foreach( RLChipData chipData in betArea.chipDataList )
			{
				if( chipData != null )
				{
					Destroy( chipData.gameObject );
				}
			}
			betArea.chipDataList.Clear();
		}
	}

	//check is user bet this area?
	private bool isHasMyBet( RLBetArea[] p_betAreaArr , byte p_targetNum )
	{
		// The array must contain an area carrying p_targetNum, because its chip list is read
		// straight away. Returns true at the first chip belonging to GlobalData.g_bMySeat.
		RLBetArea betArea = findBetAreaWithTargetNum( p_betAreaArr , p_targetNum );
		
		foreach( RLChipData chipData in betArea.chipDataList )
		{
			if( chipData != null && chipData.seatIndex == GlobalData.g_bMySeat )
			{
				return true;
			}
		}

		return false;
	}
}
