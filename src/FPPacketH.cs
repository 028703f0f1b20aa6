/*
 * Turns a pair of command words into an empty packet object of the matching class, and defines the
 * byte layout of four such message bodies. Each factory switches first on the high word, which
 * picks a message family, and then on the low word, which picks the message. Any pair a factory
 * does not list yields null. The created object is then filled by ReadContent from a received
 * buffer or serialized by WriteContent into an ArrayList. ReadContent returns the offset just past
 * the bytes it consumed.
 */
using UnityEngine;
using System;
using System.Collections;

//====================================================================
//	헤드업 패킷 생성 정책 	
//	: [            HWord            ] [            LWord          ]
//	: [요청 - CS (C = Client S=Server)] [ 각 게임마다 정의 : 0x100 ]
//  예 )  [ HO_CS = 0x 2001 ] [ MS_DEALINGCARD = 0x0100 ]
//	cmdID		S : Server,		C : Client
//====================================================================

//=============================================================
//						Headup Poker
//=============================================================
class FPPacketHO_T
{
	/// <summary>
	/// High word of the family handled by the first factory; only the two low words below are
	/// recognized under it.
	/// </summary>
	public const int		HPD_THO								= 0x3065;
	public const int		MPSC_HO_TOURNAMENT_OPTION_TAG		= 0x0201;		// 서버->클라,	HO_RQHO_TOURNAMENT_ADDITIONALINFO
	public const int		MPSC_HO_ANTE_INFO_TAG				= 0x0202;		// 서버->클라,	HO_RQHO_ANTE_INFO

	/// <summary>
	/// Returns a new, unfilled object for the pair, or null when either word is unknown. For
	/// example, (0x3065, 0x0202) gives MPSC_HO_AnteInfo, while (0x3065, 0x0103) gives null, so
	/// callers must check the result before reading into it.
	/// </summary>
	static public HS_PK_HEADER CreateHeader( int HWord, int LWord )
	{
		switch( HWord )
		{
		case HPD_THO:	// Headup Poker Receive/Request
			switch( LWord )
			{
			case MPSC_HO_TOURNAMENT_OPTION_TAG:	return new MPSC_HO_TournamentOption();
			case MPSC_HO_ANTE_INFO_TAG:			return new MPSC_HO_AnteInfo();
			}
			// An unmatched low word leaves the inner switch and falls through to the null return.
			break;
		}

		return null;
	}
};

//=============================================================
//  클라이언트 RES 헤드업패킷
//=============================================================
public class FPPacketHO_R
{
	public const int		MD_RHO_HI_VERSION				= 1;			// ver 1.207 sencond
	public const int		MD_RHO_LO_VERSION				= 207;			// ver 1.207 sencond
	public const int		MD_RQHO_HI_VERSION				= 1;			// ver 1.207 sencond
	public const int		MD_RQHO_LO_VERSION				= 207;			// ver 1.207 sencond

	public const int		HPD_RHO							= 0x2001;
	public const int		HPD_RQHO						= 0x2002;

	public const int		MPCS_HO_CLIENTOPTION_INFO_TAG	= 0X0103;
	public const int		MPSC_HO_WAITFORBB_TAG			= 0X0115;

	static public HS_PK_HEADER	CreateHeader( int HWord, int LWord )
	{
		switch( HWord )
		{
		// Both high words share one low-word table, so 0x2001 and 0x2002 with the same low word
		// create the same class.
		case HPD_RHO:		// Headup Poker Receive
		case HPD_RQHO:		// Headup Poker Request
			switch( LWord )
			{
			case MPCS_HO_CLIENTOPTION_INFO_TAG:	return new MPCS_HO_CLIENTOPTION_INFO();
			case MPSC_HO_WAITFORBB_TAG:			return new MPSC_HO_WAITFORBB();
			}
			break;
		}

		return null;
	}
};

//=============================================================================
//	0X0103 :  MPCS_HO_CLIENTOPTION_INFO
//============================================================================= 
public class MPCS_HO_CLIENTOPTION_INFO : HS_PK_HEADER	
{
	public byte	bUseAutoRebuy;
	public byte bRebuyPercent;

	public MPCS_HO_CLIENTOPTION_INFO()					
	{
	}

	//--------------------------------------------------------------
	public override int ReadContent( byte[] buff, int index )
	{
		return 0;
	}

	//--------------------------------------------------------------
	public override void WriteContent( ArrayList buffer )
	{
		// Each Add appends one boxed byte as a single ArrayList element, so the body is two
		// elements long with bUseAutoRebuy first.
		buffer.Add(bUseAutoRebuy);
		buffer.Add(bRebuyPercent);
	}
};

//=============================================================================
//	0X0115 :  MPSC_HO_WAITFORBB
//	: BB에서만 첫판 ante없이 진행하는 관전이 노출되며 해당 관전이 체크되었는지..
//============================================================================= 
public class MPSC_HO_WAITFORBB : HS_PK_HEADER	
{
	public byte	bShow;
	public byte bCheck;
	public MPSC_HO_WAITFORBB()			
	{
	}

	//--------------------------------------------------------------
	public override int ReadContent( byte[] buff, int index )
	{
		// The body is two single bytes, bShow then bCheck, so the returned index is the input plus
		// 2.
		bShow = buff[ index ]; index ++;
		bCheck= buff[ index ]; index ++;
		return index;
	}

	//--------------------------------------------------------------
	public override void WriteContent( ArrayList buffer )
	{
	}
};

//=============================================================================
// 0X0201
// : HO_RQHO_TOURNAMENT_ADDITIONALINFO	(서버->클라)
//============================================================================= 
public class MPSC_HO_TournamentOption : HS_PK_HEADER
{
	public byte	bCurrentState;
// status에 따른 값 (1:Waiting | 2:Ready | 3:Late Registrations | 4:Running | 5:Final Table | 6:Closed | 7:Suspended | 8:Sound Mode | 9:Opt Out)
	public uint	dwRemainOrPassedTime;
// waiting:시작시간차이(초), late reg:지진시작으로부터지난시간(블라인드, 초), running:시작으로부터 지난시간
// final table:0, opted out:0, closed:정산시간이후지난시간(초), sound:지난시간(초)
	public byte	bMaxLevel;			// 최고 level
	public long	lRequireRebuyMoney;	// rebuy하기위해필요한금액
	public long	lRebuyChips;		// rebuy후충전될칩량
	public long	lRequireAddonMoney;	// addon에필요한금액
	public long lAddonChips;		// add-on 후충전될칩량

	public MPSC_HO_TournamentOption()
	{ 
	}

	//-----------------------------------------------
	public override int ReadContent( byte[] buff, int index )
	{
		// The body is 22 bytes: one state byte, a 4-byte time, one level byte and four 4-byte
		// amounts, each read by BitConverter in the host byte order.
		bCurrentState = buff[index];		index++;
		dwRemainOrPassedTime = BitConverter.ToUInt32(buff, index);	index += 4;
		bMaxLevel = buff[index]; index++;
		// The required money is widened to long before the multiply by 1000, so the largest wire
		// value 4,294,967,295 becomes 4,294,967,295,000 without wrapping, and a wire value of 5
		// gives 5000. The chip counts are not scaled.
		lRequireRebuyMoney = ( (long)BitConverter.ToUInt32(buff, index) ) * 1000;	index += 4;
		lRebuyChips = BitConverter.ToUInt32(buff, index);		index += 4;
		lRequireAddonMoney = ( (long)BitConverter.ToUInt32(buff, index) ) * 1000;	index += 4;
		lAddonChips = BitConverter.ToUInt32(buff, index);		index += 4;
		return index;
	}

	//-----------------------------------------------
	public override void WriteContent( ArrayList buffer )
	{
	}
};

//============================================================================= 
public class MPSC_HO_AnteInfo : HS_PK_HEADER
{
	public uint[]	dwFlags = new uint[9];
	public long[]	n64Ante=new long[9];
	public long[]	n64Account = new long[9];

	public MPSC_HO_AnteInfo()
	{}

	//-----------------------------------------------
	public override int ReadContent( byte[] buff, int index )
	{
		// The body is laid out array by array, not slot by slot: nine 4-byte flags, then nine
		// 8-byte antes, then nine 8-byte accounts, 180 bytes in all. Slot n of n64Ante therefore
		// sits at index + 36 + 8n.
		for (int n=0;n<9;n++) {
			dwFlags[n] = BitConverter.ToUInt32(buff, index);	index += 4;
		}
		for (int n=0;n<9;n++) {
			n64Ante[n] = BitConverter.ToInt64(buff, index);		index += 8;
		}
		for (int n=0;n<9;n++) {
			n64Account[n] = BitConverter.ToInt64(buff, index);	index += 8;
		}
		return index;
	}

	//-----------------------------------------------
	public override void WriteContent( ArrayList buffer )
	{
	}
};
