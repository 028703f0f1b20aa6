/*
 * Declares the per-game types for a family of slot games. The enums cover each game's action
 * phases, symbol marks, special symbol ids and bonus layouts. Each game also gets a GameBase
 * subclass and a panel data holder. Mark enums use single-bit values, and special symbol enums
 * start at an explicit id and count up from it. Each game class's reference fields start null and
 * its GameInitialize override is empty, so only the panel data classes carry defaults: a zero mark
 * and a bet pair of (20, 50).
 */
using GAME;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

#region Enums

/// <summary>
/// Each mark value is a distinct single bit (1, 2, 4, 8, 16), so several marks can be ORed into one
/// value and tested with a mask.
/// </summary>
public enum ME_SL52_MARK {
	NORMAL=0x01,
	SCATTER=0x02,
	WILD=0x04,
	FRIEND=0x08,
	JACPOT=0x10,
}

/// <summary>
/// Values run from 0 to 3 with END last, so END equals the number of actions before it.
/// </summary>
public enum ME_SL79_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	RE_SPIN,
	END,
}

public enum ME_SL79_MARK {
	NORMAL=0x01,
	WILD=0x02,
	SCATTER=0x04,
	JACKPOT=0x08,
}

public enum ME_SL83_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	BONUS,
	END,
}

/// <summary>
/// JACKPOT takes 0x10 rather than 0x08, so bit 0x08 has no name among this game's marks.
/// </summary>
public enum ME_SL83_MARK {
	NORMAL=0x01,
	WILD=0x02,
	SCATTER=0x04,
	JACKPOT=0x10,
}

/// <summary>
/// Only JACKPOT has an explicit value and the rest count up from it, so SCATTER is 12, WILD_x1 is
/// 13 and WILD_x50 is 21.
/// </summary>
public enum ME_SL83_SPECIAL_SYMBOL {
	JACKPOT=11,
	SCATTER,
	WILD_x1,
	WILD_x2,
	WILD_x3,
	WILD_x5,
	WILD_x8,
	WILD_x10,
	WILD_x15,
	WILD_x30,
	WILD_x50,
}

/// <summary>
/// Starts at 1, so FREE_6 is 6 and FREE_RANDOM is 7, and the default value 0 names no member.
/// </summary>
public enum ME_SL83_FREESPIN_TYPE {
	FREE_1=1,
	FREE_2,
	FREE_3,
	FREE_4,
	FREE_5,
	FREE_6,
	FREE_RANDOM,
}

public enum ME_SL86_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	BONUS,
	END,
}

/// <summary>
/// Six single bits, 0x01 through 0x20, one per mark, so the whole set fits in the low byte.
/// </summary>
public enum ME_SL86_MARK {
	NORMAL=0x01,
	WILD=0x02,
	SCATTER=0x04,
	THUNDER=0x08,
	VARIABLE=0x10,
	JACKPOT=0x20,
}

/// <summary>
/// TITAN is fixed at 5 and JACKPOT at 10, and WILD, THUNDER, SCATTER and EXPAND follow as 11 to 14.
/// </summary>
public enum ME_SL86_SPECIAL_SYMBOL {
	TITAN=5,
	JACKPOT=10,
	WILD,
	THUNDER,
	SCATTER,
	EXPAND,
}

/// <summary>
/// NONE is 0, so the five element types run from 1 to 5.
/// </summary>
public enum ME_SL86_FREESPIN_TYPE {
	NONE=0,
	FREE_Earth,
	FREE_Nature,
	FREE_Water,
	FREE_Ice,
	FREEFREE_Fire,
}

public enum ME_SL87_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	END,
}

public enum ME_SL87_MARK {
	NORMAL=0x01,
	WILD=0x02,
	SCATTER=0x04,
	VARIABLE=0x10,
	JACKPOT=0x20,
}

/// <summary>
/// Counting on from JACKPOT at 10, VALIABLE is 11, WILD is 12 and SCATTER is 13.
/// </summary>
public enum ME_SL87_SPECIAL_SYMBOL {
	JACKPOT=10,
	VALIABLE,
	WILD,
	SCATTER,
}

public enum ME_SL85_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	RE_SPIN,
	BONUS,
	END,
}

/// <summary>
/// Seven single-bit marks, where the three HORSE members take 0x10, 0x20 and 0x40.
/// </summary>
public enum ME_SL85_MARK {
	NORMAL=0x01,
	WILD=0x02,
	SCATTER=0x04,
	JACKPOT=0x08,
	HORSE_Y=0x10,
	HORSE_B=0x20,
	HORSE_R=0x40,
}

/// <summary>
/// Every member has an explicit value from 11 to 13, so no value depends on member order.
/// </summary>
public enum ME_SL85_SPECIAL_SYMBOL {
	JACKPOT=11,
	WILD_N=12,
	WILD_x2=13,
}

public enum ME_SL85_HORSE_TYPE {
	NONE=0,
	GOLDEN,
	RESPIN,
	FREESPIN,
}

public enum ME_SL90_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	RE_SPIN,
	BONUS,
	END,
}

public enum ME_SL90_MARK {
	NORMAL=0x01,
	WILD=0x02,
	BONUS=0x04,
	RESPIN=0x08,
	JACKPOT=0x10,
}

/// <summary>
/// JACKPOT is 10, WILD is 11 and BONUS is 12, counting on from the first.
/// </summary>
public enum ME_SL90_SPECIAL_SYMBOL {
	JACKPOT=10,
	WILD,
	BONUS,
}

public enum ME_SL90_BONUS_TYPE {
	NONE=0,
	FSPIN_BIG,
	FSPIN_Middle,
	FSPIN_Small,
	CHIP,
}

/// <summary>
/// TYPE is 0 and RATIO is 1, consecutive from zero, so the members can serve as indices 0 and 1.
/// </summary>
public enum ME_SL90_BONUS_PACK {
	TYPE=0,
	RATIO,
}

public enum ME_SL74_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	BONUS,
	END,
}

public enum ME_SL74_MARK {
	NORMAL=0x01,
	WILD=0x02,
	VARIABLE=0x04,
	JACKPOT=0x10,
}

public enum ME_SL84_ACTION_TYPE {
	NORMAL=0,
	END,
}

public enum ME_SL84_MARK {
	NORMAL=0x01,
	WILD=0x02,
	JACKPOT=0x04,
}

/// <summary>
/// NONE is 0 and END is 5, so the four signs run from 1 to 4.
/// </summary>
public enum ME_SL84_SIGN {
	NONE=0,
	Crown,
	Perseus,
	Andromeda,
	Pegasus,
	END,
}

/// <summary>
/// WILD starts at 8, so WILD_x1, WILD_x2 and WILD_x3 are 9, 10 and 11.
/// </summary>
public enum ME_SL84_SPECIAL_SYMBOL {
	WILD=8,
	WILD_x1,
	WILD_x2,
	WILD_x3,
}

public enum ME_SL77_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	RE_SPIN,
	BONUS,
	END,
}

public enum ME_SL77_MARK {
	NORMAL=0x01,
	WILD=0x02,
	VARIABLE=0x04,
	JACKPOT=0x08,
}

/// <summary>
/// NONE is 0, so the five outcomes run from 1 to 5, with CHANGE at 5.
/// </summary>
public enum ME_SL77_BALL_RESULT {
	NONE=0,
	STRIKE,
	BALL,
	STRIKE_OUT,
	BASE_ON_BALL,
	CHANGE,
}

public enum ME_SL77_BONUS_TABLE {
	TYPE=0,
	COUNT,
	CHANCE,
}

public enum ME_SL78_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	BONUS,
	END,
}

public enum ME_SL78_MARK {
	NORMAL=0x01,
	WILD=0x02,
	SCATTER=0x04,
	BONUS=0x08,
	JACKPOT=0x10,
}

/// <summary>
/// Counting up from JACKPOT at 11, WILD_x1 is 14 and WILD_1x3 is 17.
/// </summary>
public enum ME_SL78_SPECIAL_SYMBOL {
    JACKPOT = 11,
    BONUS,
    SCATTER,
    WILD_x1,
    WILD_x2,
    WILD_x3,
    WILD_1x3,
}

/// <summary>
/// COUNT is 0 and CHANCE is 1; unlike the SL77 table, this one has no TYPE member.
/// </summary>
public enum ME_SL78_BONUS_TABLE {
    COUNT=0,
    CHANCE,
}

public enum ME_SL80_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	END,
}

public enum ME_SL80_MARK {
	NORMAL=0x01,
	WILD=0x02,
	SCATTER=0x04,
	JACKPOT=0x08,
}

/// <summary>
/// BUFFALO is 10, and JACKPOT, SCATTER and WILD follow as 11, 12 and 13.
/// </summary>
public enum ME_SL80_SPECIAL_SYMBOL {
	BUFFALO=10,
	JACKPOT,
	SCATTER,
	WILD,
}

public enum ME_SL88_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	END,
}

public enum ME_SL88_MARK {
	NORMAL=0x01,
	WILD=0x02,
	FEVER=0x04,
	BLAZING=0x08,
}

/// <summary>
/// Explicit values 9 to 11; FEAVER here and FEVER in the marks belong to separate enums with
/// different numbers.
/// </summary>
public enum ME_SL88_SPECIAL_SYMBOL {
	WILD=9,
	FEAVER=10,
	BLAZING=11,
}

public enum ME_SL82_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	BONUS,
	END,
}

public enum ME_SL82_MARK {
	NORMAL=0x01,
	WILD=0x02,
	SCATTER=0x04,
	BONUS=0x08,
	JACKPOT=0x10,
}

/// <summary>
/// Counting on from JACKPOT at 10, SCATTER is 12 and WILD_4Cell is 15.
/// </summary>
public enum ME_SL82_SPECIAL_SYMBOL {
	JACKPOT=10,
	BONUS,
	SCATTER,
	WILD_x1,
	WILD_x2,
	WILD_4Cell,
}

public enum ME_SL89_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	RE_SPIN,
	BONUS,
	END,
}

public enum ME_SL89_ANIM_TYPE {
	NORMAL=0,
	FEATURE,
	RESULT,
}

public enum ME_SL89_MARK {
	NORMAL=0x01,
	WILD=0x02,
	BONUS=0x04,
	RESPIN=0x08,
}

public enum ME_SL89_SPECIAL_SYMBOL {
	BONUS=10,
	WILD,
}

public enum ME_SL89_RESPIN_TYPE {
	NONE=0,
	THREE_LINE,
	ONE_LINE,
}

public enum ME_SL89_BONUS_TYPE {
	NONE=0,
	CHIP,
	FSPIN,
	SMASH,
	JACKPOT,
}

/// <summary>
/// NONE is 0 and END is 4, so the three steps run from 1 to 3.
/// </summary>
public enum ME_SL89_BONUS_STEP {
	NONE=0,
	FIRST,
	SECOND,
	THIRD,
	END
}

/// <summary>
/// TYPE, VALUE and RATIO are 0, 1 and 2, one member more than the SL90 pack.
/// </summary>
public enum ME_SL89_BONUS_PACK {
	TYPE=0,
	VALUE,
	RATIO	
}

/// <summary>
/// Unlike the other action enums, this one has no END member, and DOUBLE_UP_BONUS takes the value
/// 2.
/// </summary>
public enum ME_SL68_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	DOUBLE_UP_BONUS,
	BONUS,
}

public enum ME_SL68_MARK {
	NORMAL=0x01,
	GALAXY=0x02,
	WILD=0x04,
	SPECIAL_SHIP=0x08,
}

public enum ME_SL70_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	BONUS,
	END,
}

public enum ME_SL70_MARK {
	NORMAL=0x01,
	SCATTER=0x02,
	WILD=0x04,
	TOT=0x08,
	JACPOT=0x10,
}

public enum ME_SL71_ACTION_TYPE {
	NORMAL=0,
	FREE_SPIN,
	BONUS,
	END,
}

public enum ME_SL71_MARK {
	NORMAL=0x01,
	SCATTER=0x02,
	WILD=0x04,
	BONUS=0x08,
}

#endregion Enums

#region sl52

/// <summary>
/// Holds the SL52 game's state, a panel data reference and two int arrays, all null on creation;
/// nothing here allocates them.
/// </summary>
public class ME_SL52 : GameBase
{
	public ME_S52_Resource.ME_S52_GamePanelData _gameData = null;
	public int[]			_ints = null;
	public int[]			_intsLength = null;

	/// <summary>
	/// The override is empty, so initializing this game sets up none of its fields.
	/// </summary>
	public override void GameInitialize ()
	{
	}
}

public class ME_S52_Resource {
	
	/// <summary>
	/// Each instance starts with no mark bits set and a bet pair whose x is 20 and whose y is 50.
	/// </summary>
	public class ME_S52_GamePanelData {
		public uint 		_nMark =0;		//마크
		/// <summary>
		/// Vector2 stores both numbers as floats, and because it is a struct, each panel data holds
		/// its own copy.
		/// </summary>
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
}
#endregion sl52
	
#region sl70

/// <summary>
/// Unlike the other games, the SL70 resource class is nested inside this class, so code outside
/// refers to it as ME_SL70.ME_S70_Resource.
/// </summary>
public class ME_SL70 : GameBase
{
	public ME_S70_Resource.ME_S70_GamePanelData _gameData = null;
	public int[]			_reelValue = null;
	public int[]			_jp_value = null;
	public string			_special_symbol_string = null;

	
	public override void GameInitialize ()
	{
	}
	//==============================================================
	public class ME_S70_Resource {
		public class ME_S70_GamePanelData {
			public uint 		_nMark =0;		//마크
			public int			_specialSymbolCount = 0;		//버팔로(프리스핀) 개수
			public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
		}
	}
}
#endregion sl70

#region sl71

public class ME_SL71 : GameBase
{
	public ME_S71_Resource.ME_S71_GamePanelData _gameData = null;
	public int[]			_ints = null;
	public int[]			_intsLength = null;

	public override void GameInitialize ()
	{
	}
}

public class ME_S71_Resource {
	
	public class ME_S71_GamePanelData {
		public uint 		_nMark =0;		//마크
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
}
#endregion sl71

#region sl74

/// <summary>
/// _jp_value holds ME_S74_Jackpot objects rather than ints, and a new array of them holds null
/// elements until each one is created.
/// </summary>
public class ME_SL74 : GameBase
{
	public ME_S74_Resource.ME_S74_GamePanelData _gameData = null;
	public int[]			_reelValue = null;
	public ME_S74_Resource.ME_S74_Jackpot[]	_jp_value = null;
	
	public override void GameInitialize ()
	{
	}
}

public class ME_S74_Resource {
	
	public class ME_S74_GamePanelData {
		public uint 		_nMark =0;		//마크
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
	
	public class ME_S74_Jackpot {
		public int		_type = 0;		//0:mini		1:middle, 2:grand
		public int		_reel = 0;		//jp value(-1일 경우 win 금액으로)

		/// <summary>
		/// Sets both fields to 0, the same values as their initializers, so a new entry is type 0
		/// with a reel value of 0.
		/// </summary>
		public ME_S74_Jackpot()
		{
			_type = 0;
			_reel = 0;
		}
	}
}
#endregion sl74

#region sl77

/// <summary>
/// Carries five result arrays, the most of any game class here, and all of them stay null until
/// assigned.
/// </summary>
public class ME_SL77 : GameBase
{
	public ME_S77_Resource.ME_S77_GamePanelData _gameData = null;
	public int[]			_ballResult = null;
	public int[]			_nGameResult = null;			
	public int[]			_specialSymbolResult = null;
	/// <summary>
	/// Each row of this jagged array is allocated separately, so rows may differ in length.
	/// </summary>
	public int[][]			_bonusReelResult = null;
	public string			_special_symbol_string = null;		//스핀요청시 리턴값에 BONUS가 있었는지 여부를 알기 위함
	public int[]			_ResultAddWinGold = null;
	

	public override void GameInitialize ()
	{
	}
}

public class ME_S77_Resource {
	
	/// <summary>
	/// Besides the usual mark and bet pair, each instance starts with respin off and both counters
	/// at zero.
	/// </summary>
	public class ME_S77_GamePanelData {
		public uint 		_nMark =0;		//마크
		public bool			_bRespin = false;		//리스핀
		public int			_specialSymbolCount = 0;		//홈런 개수
		public int			_preStruckCount = 0;			//프리스핀 진입전 Strike개수
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
}
#endregion sl77

#region sl78

public class ME_SL78 : GameBase
{
	public ME_S78_Resource.ME_S78_GamePanelData _gameData = null;
    public int[] _reelValue = null;
    public int[] _specialSymbolResult = null;
	public int[] _specialSymbolCountResult = null;
    /// <summary>
    /// Starts at -1 rather than 0, so a fresh instance can be told apart from one that stores 0.
    /// </summary>
    public int _bonusStart = -1;
	public int _bonusGameCount = 0;		//보너스 게임락 확률
	public string _special_symbol_string = null;
	
	public override void GameInitialize ()
	{
	}
}

public class ME_S78_Resource {
	
	public class ME_S78_GamePanelData {
		public uint 		_nMark =0;		//마크
		public bool			_bRespin = false;		//리스핀
		public int			_specialSymbolCount = 0;		//Scatter/Bonus 개수
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
}
#endregion sl78

#region sl79

public class ME_SL79 : GameBase
{
	public ME_S79_Resource.ME_S79_GamePanelData _gameData = null;
	public int[]			_ints = null;
	public int[]			_intsLength = null;
	public int[]			_reTriggerResult = null;

	public override void GameInitialize ()
	{
	}
}

public class ME_S79_Resource {
	
	public class ME_S79_GamePanelData {
		public uint 		_nMark =0;		//마크
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
}
#endregion sl79


#region sl80

public class ME_SL80 : GameBase
{
	public ME_S80_Resource.ME_S80_GamePanelData _gameData = null;
	public int[]			_ints = null;
	public int[]			_intsLength = null;
	public string			_special_symbol_string = null;

	public override void GameInitialize ()
	{
	}
}

public class ME_S80_Resource {
	
	public class ME_S80_GamePanelData {
		public uint 		_nMark =0;		//마크
		public int			_specialSymbolCount = 0;		//버팔로(프리스핀) 개수
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
}
#endregion sl80

#region sl82

public class ME_SL82 : GameBase
{
	public ME_S82_Resource.ME_S82_GamePanelData _gameData = null;
	public int[]			_ints = null;
	public int[]			_intsLength = null;

	public override void GameInitialize ()
	{
	}
}

public class ME_S82_Resource {
	
	public class ME_S82_GamePanelData {
		public uint 		_nMark =0;		//마크
		public int			_specialSymbolCount = 0;		//프리스핀, 보너스 개수
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
}
#endregion sl82

#region sl83

public class ME_SL83 : GameBase
{
	public ME_S83_Resource.ME_S83_GamePanelData _gameData = null;
	public int[]			_ints = null;
	public int[]			_intsLength = null;

	public override void GameInitialize ()
	{
	}
}

public class ME_S83_Resource {
	
	public class ME_S83_GamePanelData {
		public uint 		_nMark =0;		//마크
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
}
#endregion sl83

#region sl85

public class ME_SL85 : GameBase
{
	public ME_S85_Resource.ME_S85_GamePanelData _gameData = null;
	public int[]			_ints = null;
	public int[]			_intsLength = null;

	public override void GameInitialize ()
	{
	}
}

public class ME_S85_Resource {
	
	public class ME_S85_GamePanelData {
		public uint 		_nMark =0;		//마크
		/// <summary>
		/// Five counters, all starting at 0; each new panel data allocates its own array.
		/// </summary>
		public int[]		_iWildN = new int[5]{0, 0, 0, 0, 0};		//WILD N의 counting
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
}
#endregion sl85

#region sl86

public class ME_SL86 : GameBase
{
	public ME_S86_Resource.ME_S86_GamePanelData _gameData = null;
	public int[]			_ints = null;
	public int[]			_intsLength = null;
	public string			_special_symbol_string = null;		//스핀요청시 리턴값에 BONUS가 있었는지 여부를 알기 위함


	public override void GameInitialize ()
	{
	}
}

public class ME_S86_Resource {
	
	public class ME_S86_GamePanelData {
		public uint 		_nMark =0;		//마크
		public int			_specialSymbolCount = 0;		//타이탄 개수
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
}
#endregion sl86


#region sl88

/// <summary>
/// Bonus and jackpot info are flat int arrays here, whereas SL89 and SL90 keep bonus info in a
/// jagged array.
/// </summary>
public class ME_SL88 : GameBase
{
	public ME_S88_Resource.ME_S88_GamePanelData _gameData = null;
	public int[]			_ints = null;
	public int[]			_intsLength = null;
	public int[]			_bonus_value = null;		//BONUS INFO
	public int[]			_jp_value = null;		//JACKPOT 정보

	public override void GameInitialize ()
	{
	}
}

public class ME_S88_Resource {
	
	public class ME_S88_GamePanelData {
		public uint 		_nMark =0;		//마크
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
}
#endregion sl88

#region sl89

public class ME_SL89 : GameBase
{
	public ME_S89_Resource.ME_S89_GamePanelData _gameData = null;
	public int[]			_ints = null;
	public int[]			_intsLength = null;
	/// <summary>
	/// Jagged: each inner int array is allocated on its own and may have its own length.
	/// </summary>
	public int[][]				_bonus_value = null;		//BONUS INFO
	public int[]				_jp_value = null;		//JACKPOT 정보

	public override void GameInitialize ()
	{
	}
}

public class ME_S89_Resource {
	
	public class ME_S89_GamePanelData {
		public uint 		_nMark =0;		//마크
		public int			_specialSymbolCount = 0;		//버팔로(프리스핀) 개수
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용
	}
}
#endregion sl89

#region sl90

/// <summary>
/// Same field layout as ME_SL89, with a jagged bonus array and a flat jackpot array.
/// </summary>
public class ME_SL90 : GameBase
{
	public ME_S90_Resource.ME_S90_GamePanelData _gameData = null;
	public int[]			_ints = null;
	public int[]			_intsLength = null;
	public int[][]				_bonus_value = null;		//BONUS INFO
	public int[]				_jp_value = null;		//JACKPOT 정보

	public override void GameInitialize ()
	{
	}
}

public class ME_S90_Resource {
	
	public class ME_S90_GamePanelData {
		public uint 		_nMark =0;		//마크
		public int			_specialSymbolCount = 0;		//버팔로(프리스핀) 개수
		public Vector2		_tmpBetLines = new Vector2 (20, 50);			//betLines, basePriceMul		스핀 요청시 임시저장용


	}
}
#endregion sl90
