/*
 * Maps game client types, scenes and blind steps to fixed English labels shown to players. Three
 * tables turn an MD_CLIENTTYPE_ID into a name: a multi-line title, a short single-line name and a
 * long name. The scene overload translates a SceneManager.eScene into a client type and reuses the
 * long-name table. Every lookup is a plain switch with no default, so any value it does not list
 * falls through to string.Empty instead of throwing.
 */
using UnityEngine;

public partial class StringPack
{
	/// <summary>
	/// Returns the title form of a game's name, where '\n' marks a line break; for example
	/// MD_CLIENTTYPE_HO yields the two lines TEXAS and HOLD'EM. Short titles such as CLASSIC or
	/// PIRATE carry no break and fill one line. The wording can differ from the other tables, so
	/// renaming a game means editing each method separately.
	/// </summary>
	public static string GetGameLVName( MD_CLIENTTYPE_ID gameType)
	{
		switch( gameType )
		{
		// 홀덤
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HO:
			return "TEXAS\nHOLD'EM";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_QHO:
			return "QUICK\nHOLD'EM";
			// 바카라
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BC:
			return "SOCIAL\nBACCARAT";
			// 시크보
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SICBO:
			return "SOCIAL\nSIC BO";
			// 룰렛
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ROULETTE:
			return "SOCIAL\nROULETTE";
			// 블랙잭
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BJ:
			return "SOCIAL\nBLACKJACK";

			// 슬롯미니게임
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_CLASSIC_SLOT:
			// These first four slot types use the same single word here as in GetGameName; only
			// GetGameNameLong adds SLOT to them.
			return "CLASSIC";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HERO_SLOT:
			return "HERO";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SOCIAL_SLOT:
			return "VEGAS";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ZOOPANG_SLOT:
			return "PANGPANG";
		// The full name is spread over two lines here, whereas GetGameName keeps only ELEMENTAL.
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL65:
			return "ELEMENTAL\nQUEENS";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL66:
			return "PIRATE";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL67:
			return "WILD WEST";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL68:
			return "GALAXY GATE";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL69:
			return "CANDY BREAK";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL70:
			return "TRICK OR\nTREAT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL71:
			return "BEAUTY &\nBEAST";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL72:
			return "TREASURE\nOF MAYA";
			
			// 빙고
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BG:
			return "SOCIAL\nBINGO";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL73:
			return "DREAMING\nFREEZY";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL74:
			return "GOLDEN\nDRAGON";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL75:
			return "WHEEL OF\nJACKPOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL76:
			return "JOURNEY TO\nTHE WEST";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL77:
			return "SLUGGER";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL78:
			return "JACK AND\nBEANSTALK";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL79:
			return "SEA STORY";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL80:
			return "WILD AFRICA";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL81:
			return "PANDA WORLD";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL82:
			return "ALICE";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL83:
			return "FENG SHEN\nBANG";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL84:
			return "COSMIC WILD";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL85:
			return "DERBY\nSTALLION";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL86:
			return "THUNDER OF\nZEUS";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL87:
			return "KITTY\nSTACK";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL88:
			return "BLAZING\nHIT";

		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_VP:
			return "VIDEO\nPOKER";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL89:
			// This label is in mixed case, unlike the upper-case labels around it, and all three
			// tables return it with the same wording.
			return "Madness of\nSollevia";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL90:
			// The only three-line title: GOD, OF and FORTUNE each get their own line.
			return "GOD\nOF\nFORTUNE";	
		
		}
		// Reached for any client type not listed above; callers get an empty label rather than an
		// exception.
		return string.Empty;
	}
	
	/// <summary>
	/// Returns a compact one-line name with no '\n', for places where only a short label fits. Most
	/// entries are the title text with the break replaced by a space, but some are shortened or
	/// reworded, as the cases below show.
	/// </summary>
	public static string GetGameName( MD_CLIENTTYPE_ID gameType)
	{
		switch( gameType )
		{
			// 홀덤
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HO:
			return "HOLD'EM";
		// Quick hold'em is abbreviated to Q HOLD'EM here, while the other two tables spell out
		// QUICK.
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_QHO:
			return "Q HOLD'EM";
			// 바카라
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BC:
			return "BACCARAT";
			// 시크보
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SICBO:
			return "SIC BO";
			// 룰렛
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ROULETTE:
			return "ROULETTE";
			// 블랙잭
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BJ:
			return "BLACKJACK";
			
			// 슬롯미니게임
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_CLASSIC_SLOT:
			return "CLASSIC";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HERO_SLOT:
			return "HERO";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SOCIAL_SLOT:
			return "VEGAS";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ZOOPANG_SLOT:
			return "PANGPANG";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL65:
			// Keeps only the first word of the ELEMENTAL QUEENS title.
			return "ELEMENTAL";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL66:
			return "PIRATE";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL67:
			return "WILD WEST";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL68:
			return "GALAXY GATE";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL69:
			return "CANDY BREAK";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL70:
			return "TRICK OR TREAT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL71:
			return "BEAUTY & BEAST";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL72:
			return "TREASURE OF MAYA";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BG:
			return "SOCIAL BINGO";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL73:
			return "DREAMING FREEZY";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL74:
			return "GOLDEN DRAGON";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL75:
			return "WHEEL OF JACKPOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL76:
			return "JOURNEY TO THE WEST";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL77:
			return "SLUGGER";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL78:
			return "JACK AND BEANSTALK";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL79:
			return "SEA STORY";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL80:
			return "WILD AFRICA";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL81:
			return "PANDA WORLD";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL82:
			return "ALICE";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL83:
			return "FENG SHEN BANG";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL84:
			return "COSMIC WILD";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL85:
			// SL85 and SL86 use DERBY SLOT and ZEUS SLOT here instead of the DERBY STALLION and
			// THUNDER OF ZEUS titles, and GetGameNameLong returns the same two strings.
			return "DERBY SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL86:
			return "ZEUS SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL87:
			return "KITTY STACK";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL88:
			return "BLAZING HIT";

		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_VP:
			return "VIDEO POKER";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL89:
			return "Madness of Sollevia";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL90:
			return "GOD OF FORTUNE";	
		}
		// Same empty-string fallback as GetGameLVName for any unlisted type.
		return string.Empty;
	}

	/// <summary>
	/// Returns the fullest one-line name, often the short name followed by SLOT for slot games.
	/// Callers starting from a scene rather than a client type go through the eScene overload,
	/// which ends up here.
	/// </summary>
	public static string GetGameNameLong( MD_CLIENTTYPE_ID gameType)
	{
		switch( gameType )
		{
			// 홀덤
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HO:
			// Table games read differently from GetGameName only for hold'em: HOLD'EM gains POKER
			// and Q HOLD'EM becomes QUICK HOLD'EM, while baccarat, sic bo, roulette and blackjack
			// match.
			return "HOLD'EM POKER";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_QHO:
			return "QUICK HOLD'EM";
			// 바카라
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BC:
			return "BACCARAT";
			// 시크보
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SICBO:
			return "SIC BO";
			// 룰렛
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ROULETTE:
			return "ROULETTE";
			// 블랙잭
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BJ:
			return "BLACKJACK";


			
			// 슬롯미니게임
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_CLASSIC_SLOT:
			return "CLASSIC SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HERO_SLOT:
			return "HERO SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SOCIAL_SLOT:
			return "VEGAS SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ZOOPANG_SLOT:
			return "PANGPANG SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL65:
			return "ELEMENTAL QUEENS SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL66:
			return "PIRATE SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL67:
			return "WILD WEST SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL68:
			// GALAXYGATE and CANDYBREAK are joined into one word here, while the other two tables
			// write GALAXY GATE and CANDY BREAK.
			return "GALAXYGATE SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL69:
			return "CANDYBREAK SLOT";

		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL70:
			return "TRICK OR TREAT SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL71:
			// The ampersand of BEAUTY & BEAST is spelled out as AND THE in this table only.
			return "BEAUTY AND THE BEAST SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL72:
			return "TREASURE OF MAYA SLOT";

			
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BG:
			return "SOCIAL BINGO";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL73:
			return "DREAMING FREEZY SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL74:
			return "GOLDEN DRAGON SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL75:
			return "WHEEL OF JACKPOT SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL76:
			return "JOURNEY TO THE WEST SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL77:
			return "SLUGGER SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL78:
			return "JACK AND BEANSTALK SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL79:
			return "SEA STORY SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL80:
			return "WILD AFRICA SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL81:
			// PANDA SLOT drops WORLD from the name used in the other two tables.
			return "PANDA SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL82:
			return "ALICE SLOT";
		// From MD_CLIENTTYPE_SL83 through SL88 no SLOT suffix is added; these return exactly the
		// GetGameName strings.
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL83:
			return "FENG SHEN BANG";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL84:
			return "COSMIC WILD";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL85:
			return "DERBY SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL86:
			return "ZEUS SLOT";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL87:
			return "KITTY STACK";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL88:
			return "BLAZING HIT";

		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_VP:
			return "VIDEO POKER";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL89:
			return "Madness of Sollevia";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL90:
			return "GOD OF FORTUNE";	
		}
		return string.Empty;
	}

	/// <summary>
	/// Each listed scene is translated to its client type and passed to the MD_CLIENTTYPE_ID
	/// overload, so the text comes from that table alone. The calls are not recursive, because
	/// overload resolution picks the other method from the argument type. For example
	/// SceneManager.eScene.HGame becomes MD_CLIENTTYPE_HO and returns HOLD'EM POKER.
	/// </summary>
	public static string GetGameNameLong( SceneManager.eScene scene)
	{
		switch( scene )
		{
		case SceneManager.eScene.BCGame:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BC);
		case SceneManager.eScene.HGame:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HO);
		// SLGame maps to MD_CLIENTTYPE_HERO_SLOT, giving HERO SLOT.
		case SceneManager.eScene.SLGame:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HERO_SLOT);
		case SceneManager.eScene.ClassicSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_CLASSIC_SLOT);
		case SceneManager.eScene.SocialSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SOCIAL_SLOT);
		case SceneManager.eScene.Sicbo:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SICBO);
		case SceneManager.eScene.Roulette:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ROULETTE);
		case SceneManager.eScene.pangSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ZOOPANG_SLOT);
		case SceneManager.eScene.eqSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL65);
		case SceneManager.eScene.blackjack:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BJ);
		case SceneManager.eScene.pirateSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL66);
		case SceneManager.eScene.wwSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL67);
		case SceneManager.eScene.galaxySlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL68);
		case SceneManager.eScene.CandyBreakSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL69);
		case SceneManager.eScene.TrickOrTreatSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL70);
		case SceneManager.eScene.BeautyAndBeastSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL71);
		case SceneManager.eScene.TreasureOfMayaSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL72);
		
		
		case SceneManager.eScene.Bingo:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BG);
		case SceneManager.eScene.DreamingFreezySlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL73);
		case SceneManager.eScene.GoldenDragonSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL74);
		case SceneManager.eScene.WheelOfJackpotSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL75);
		case SceneManager.eScene.JourneyToTheWestSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL76);
		case SceneManager.eScene.SluggerSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL77);
		case SceneManager.eScene.JackAndBeanstalkSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL78);
		case SceneManager.eScene.SeaStorySlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL79);
		case SceneManager.eScene.WildAfricaSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL80);
		case SceneManager.eScene.PandaSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL81);
		// No scene case produces MD_CLIENTTYPE_QHO, MD_CLIENTTYPE_SL82 or MD_CLIENTTYPE_VP, so
		// those long names are reached only by passing the client type directly.
		case SceneManager.eScene.FengShenBangSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL83);
		case SceneManager.eScene.CosmicSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL84);
		case SceneManager.eScene.DerbySlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL85);
		case SceneManager.eScene.ZeusSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL86);
		case SceneManager.eScene.KittiesSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL87);
		case SceneManager.eScene.BlazingSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL88);
		case SceneManager.eScene.MadnessOfSolleviaSlot:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL89);
		case SceneManager.eScene.GodOfFortune:
			return GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL90);
		}
		// Any scene not listed above returns string.Empty, the same fallback the client-type
		// tables use.
		return string.Empty;
	}

	/// <summary>
	/// Converts a blind step byte to a tier name: 0 BEGINNER, 1 REGULAR, 2 ADVANCED, 3 SUPERIOR.
	/// Only 0 through 3 are named; any byte from 4 to 255 falls through to the empty string.
	/// </summary>
	public static string GetBlindName(byte blindStep)
	{
		switch( blindStep )
		{
		case 0:
			return "BEGINNER";
		case 1:
			return "REGULAR";
		case 2:
			return "ADVANCED";
		case 3:
			return "SUPERIOR";
		}
		return string.Empty;
	}
}
