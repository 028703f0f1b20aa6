/*
 * Decodes table, pot, hand, result, move and bonus messages from raw bytes, with each class
 * holding one message body. Every ReadContent starts at the given index, reads fields in a fixed
 * order with BitConverter or single-byte copies, and returns the index just past its body. This
 * lets the caller continue reading from the same buffer. Composite bodies hand each nested record
 * to that record type's ReadContents and carry on from the index it returns. Most WriteContent
 * methods are empty; only MPCS_HO_RESULT_USERSINFO and MPCS_HO_TABLEMOVE_RES append bytes.
 */
using UnityEngine;
using System;
using System.Collections;

//==============================================================
///	<summary>	MPSC_HO_CHIPTABLE_INFO	</summary>
public class MPSC_HO_CHIPTABLE_INFO : HS_PK_HEADER  
{
	public byte				bPotCount;
	public long[]			n64CurPot	= new long[9];
	public long[]			n64PBet		= new long[9];

	public MPSC_HO_CHIPTABLE_INFO()	{ }

	public override int ReadContent( byte[] buff, int index )
	{
		// The body is 145 bytes: the count byte, nine 8-byte current pots, then nine 8-byte bets.
		// The loops read all nine slots whatever bPotCount holds.
		bPotCount = buff[ index ];  index++;

		for ( int n = 0; n < 9; n ++ )
		{
			n64CurPot[n] = BitConverter.ToInt64( buff, index );  index += 8;
		}

		for ( int n = 0; n < 9; n ++ )
		{
			n64PBet[n] = BitConverter.ToInt64( buff, index );  index += 8;
		}

		return index;
	}

	public override void	WriteContent( ArrayList buffer )
	{
	}
};

//==============================================================
///	<summary>	MPSC_HO_HANDS_INFO	</summary>
public class MPSC_HO_HANDS_INFO : HS_PK_HEADER  
{
	public HGS_HO_CARDHAND[]	rCardHand = new HGS_HO_CARDHAND[9];

	public MPSC_HO_HANDS_INFO()	{ }

	public override int ReadContent( byte[] buff, int index )
	{
		// Each of the nine entries is a fresh record whose ReadContents decides its own length.
		// The next record starts at the index it returns, so the records must be read in order.
		for( int n = 0; n < 9; n ++ )
		{
			rCardHand[n] = new HGS_HO_CARDHAND();
			index = rCardHand[n].ReadContents( buff, index );
		}

		return index;
	}

	public override void	WriteContent( ArrayList buffer )
	{
	}
};

//==============================================================
///	<summary>	MPSC_HO_POT_INFO	</summary>
public class MPSC_HO_POT_INFO : HS_PK_HEADER  
{
	public byte					bPotIndex;
	public long					n64PotMoney;
	public long[]				n64ReturnHi = new long[9];

	public MPSC_HO_POT_INFO()	{ }

	public override int ReadContent( byte[] buff, int index )
	{
		// The body is 81 bytes: one pot index byte, the 8-byte pot amount, then nine 8-byte
		// per-slot amounts.
		bPotIndex = buff[ index ];  index ++;

		n64PotMoney = BitConverter.ToInt64( buff, index );  index += 8;

		for( int n = 0; n < 9; n ++ )
		{
			n64ReturnHi[n] = BitConverter.ToInt64( buff, index );  index += 8;
		}

		return index;
	}

	public override void WriteContent( ArrayList buffer )
	{
	}
};

//==============================================================
///	<summary>	MPSC_HO_RESULT_INFO	</summary>
public class MPSC_HO_RESULT_INFO : HS_PK_HEADER  
{
	public long[]			n64Account = new long[9];
	public long[]			n64GainMoney = new long[9];

	public MPSC_HO_RESULT_INFO()	{ }

	public override int ReadContent( byte[] buff, int index )
	{
		// All nine accounts come before all nine gains, 144 bytes in total, so slot n of
		// n64GainMoney is at index + 72 + 8n.
		for(int n = 0; n < 9; n ++ )	
		{
			n64Account[n] = BitConverter.ToInt64( buff, index ); 	index += 8;
		}

		for(int n = 0; n < 9; n ++ )	
		{
			n64GainMoney[n] = BitConverter.ToInt64( buff, index ); 	index += 8;
		}

		return index;
	}

	public override void WriteContent( ArrayList buffer )
	{
	}
};

//=================================================================================
//	결과처리후 전송되는 사용자 정보
//=================================================================================
public class MPCS_HO_RESULT_USERSINFO : HS_PK_HEADER  
{
	public long			n64LevelUpBonusMoney;				// 레벨업보너스 지급받은 머니
	public long			n64AchievementBonusMoney;			// 업적보상으로 얻은 힘난놀이머니
	public long			n64AchievementBonusFP;				// 업적보상으로 얻은 힘난놀이포인트
	public byte[]		bChangedLevel = new byte[9];		// 게임결과 처리 후 변경된 레벨
	public byte[]		bRingWinningRate = new byte[9];		// 반지승리 확률 ( 확률이 %1보다 적을 경우 1로 보낸다 )

	public MPCS_HO_RESULT_USERSINFO()	{ }

	//-------------------------------------------------------------
	public override int ReadContent( byte[] buff, int index )
	{
		// The wire order differs from the field declaration order: the two nine-byte arrays come
		// first, then the three 8-byte amounts, for 42 bytes in all.
		for (int n = 0; n < 9; n++)
		{
			bChangedLevel[n] = buff[index];
			index++;
		}

		for (int n = 0; n < 9; n++)
		{
			bRingWinningRate[n] = buff[index];
			index++;
		}

		n64LevelUpBonusMoney = BitConverter.ToInt64( buff, index );
		index += 8;

		n64AchievementBonusMoney = BitConverter.ToInt64( buff, index );
		index += 8;

		n64AchievementBonusFP = BitConverter.ToInt64(buff, index);
		index += 8;

		return index;
	}

	//-------------------------------------------------------------
	public override void WriteContent( ArrayList buffer )
	{
		// Writes the same 42-byte layout in the same order that ReadContent reads it, so a body
		// produced here decodes back to the same values.
		buffer.AddRange(bChangedLevel);
		buffer.AddRange(bRingWinningRate);
		buffer.AddRange(BitConverter.GetBytes(n64LevelUpBonusMoney));
		buffer.AddRange(BitConverter.GetBytes(n64AchievementBonusMoney));
		buffer.AddRange(BitConverter.GetBytes(n64AchievementBonusFP));
	}
}
 
//=============================================================================
// 현재 테이블상황
public class MPSC_HO_TableInfo : HS_PK_HEADER  
{
	public uint					dwTableNo;
	public uint					dwStageNo;			
	public sbyte				cSeat;				//	wParam == 0x0001
	public byte					bTime;

	public uint					dwTableState;
	public sbyte				cDealerSeat;	
	public sbyte				cCurrentSeat;	
	public byte					bCurrentSeatLock;
	public byte					bWaitList;				// 버그리포트 타이머

	public MS_SeatData[]		rSeatData = new MS_SeatData[9];
	public HGS_HO_PCARD[]		rPCard = new HGS_HO_PCARD[9];
	public HGS_HO_BCARD			rBCard = new HGS_HO_BCARD();

	public long[]				n64CurPot = new long[9];
	public long[]				n64PBet = new long[9];

	public MPSC_HO_TableInfo()	{ }

	public override int ReadContent( byte[] buff, int index )
	{
		// The fixed head is 18 bytes, ending with the lock and wait-list bytes. After it come nine
		// MS_SeatData records, nine HGS_HO_PCARD records and one HGS_HO_BCARD record, each of the
		// length its own reader returns, and finally 144 bytes of pot and bet slots.
		dwTableNo = BitConverter.ToUInt32( buff, index );		index += 4;
		dwStageNo = BitConverter.ToUInt32( buff, index );		index += 4;
		// The seat byte is reinterpreted as signed, so a wire byte 0xFF becomes -1, while 0x00 to
		// 0x7F keep their values.
		cSeat = (sbyte)buff[ index ];							index += 1;
		bTime = buff[ index ];									index += 1;

		dwTableState = BitConverter.ToUInt32( buff, index );	index += 4;
		cDealerSeat = (sbyte)buff[ index ];						index += 1;
		cCurrentSeat = (sbyte)buff[ index ];					index += 1;
		bCurrentSeatLock = buff[ index ];						index += 1;
		bWaitList = buff[ index ];								index += 1;

		for (int n = 0; n < 9; n++)
		{
			rSeatData[n] = new MS_SeatData();
			index = rSeatData[n].ReadContents( buff, index );
		}

		for( int n = 0; n < 9; n ++ )
		{
			rPCard[n] = new HGS_HO_PCARD();
			index = rPCard[n].ReadContents( buff, index );
		}

		// rBCard is created with the object rather than here, so reading twice into the same
		// instance reuses it.
		index = rBCard.ReadContents( buff, index );

		for( int n = 0; n < 9; n ++ )
		{
			n64CurPot[n] = BitConverter.ToInt64( buff, index );  index += 8;
		}

		for( int n = 0; n < 9; n ++ )
		{
			n64PBet[n] = BitConverter.ToInt64( buff, index );  index += 8;
		}

		return index;
	}

	public override void	WriteContent( ArrayList buffer )
	{
	}
};

//=============================================================================
// 현재 테이블상황
public class MPSC_HO_TABLE_INFO : HS_PK_HEADER  
{
	public uint					dwTableNo;
	public uint					dwStageNo;			

	public byte					bBlindStep;			// 블라인드 증가 단계
	public sbyte				cSeat;				//	wParam == 0x0001
	public long					n64DBAccount;		// 자신의 지갑금액 갱신	- for tournament mode
	public byte					bTime;				// - for tournament mode

	public uint					dwTableState;
	public sbyte				cDealerSeat;	
	public sbyte				cCurrentSeat;	
	public byte					bCurrentSeatLock;	// 액션중인 상태/아닌 상태
	public byte					bWaitList;				// 버그리포트 타이머

	public MS_SEAT_INFO[]		rSeatData = new MS_SEAT_INFO[9];		// - for tournament mode
	public HGS_HO_PCARD[]		rPCard = new HGS_HO_PCARD[9];
	public HGS_HO_BCARD			rBCard = new HGS_HO_BCARD();

	public long[]				n64CurPot = new long[9];
	public long[]				n64PBet = new long[9];

	public MPSC_HO_TABLE_INFO()	{ }

	public override int ReadContent( byte[] buff, int index )
	{
		// Same overall order as MPSC_HO_TableInfo, but with a blind-step byte before the seat and
		// an 8-byte account after it, making the fixed head 27 bytes. Seat records are
		// MS_SEAT_INFO instead of MS_SeatData, so every offset past the seat byte differs between
		// the two classes.
		dwTableNo = BitConverter.ToUInt32(buff, index);		index += 4;
		dwStageNo = BitConverter.ToUInt32(buff, index);		index += 4;

		bBlindStep = buff[index];							index += 1;
		cSeat = (sbyte)buff[index];							index += 1;
		n64DBAccount = BitConverter.ToInt64(buff, index);	index += 8;
		bTime = buff[index];								index += 1;

		dwTableState = BitConverter.ToUInt32(buff, index);	index += 4;
		cDealerSeat = (sbyte)buff[index];					index += 1;
		cCurrentSeat = (sbyte)buff[index];					index += 1;
		bCurrentSeatLock = buff[index];						index += 1;
		bWaitList = buff[index];							index += 1;

		for (int n = 0; n < 9; n++)
		{
			rSeatData[n] = new MS_SEAT_INFO();
			index = rSeatData[n].ReadContents( buff, index );
		}

		for( int n = 0; n < 9; n ++ )
		{
			rPCard[n] = new HGS_HO_PCARD();
			index = rPCard[n].ReadContents( buff, index );
		}

		index = rBCard.ReadContents( buff, index );

		for(int n = 0; n < 9; n ++ )
		{
			n64CurPot[n] = BitConverter.ToInt64(buff, index);  index += 8;
		}

		for(int n = 0; n < 9; n ++ )
		{
			n64PBet[n] = BitConverter.ToInt64( buff, index );  index += 8;
		}

		return index;
	}

	public override void WriteContent( ArrayList buffer )
	{
	}
};

// 누적 금액이 환불 되는 포트
public class MPSC_HO_WINNERPOS_INFO : HS_PK_HEADER  
{
	public HGS_HO_WINNERPOS[]		rWinnerPos = new HGS_HO_WINNERPOS[9];

	public MPSC_HO_WINNERPOS_INFO()	{ }

	public override int ReadContent( byte[] buff, int index )
	{
		// Nine records are read back to back, each continuing from the index the previous one
		// returned.
		for( int n = 0; n < 9; n++ )
		{
			rWinnerPos[n] = new HGS_HO_WINNERPOS();
			index = rWinnerPos[n].ReadContents( buff, index );
		}

		return index;
	}

	public override void	WriteContent( ArrayList buffer )
	{
	}
};

//===================================================================================
/// <summary>
/// 서버로 보낼 때, 안보낼 때가 있음.
/// 게임결과시 서버에서 강제로 보냄
/// n64inplayMoney : 추가구매나 리바이 할 수 있는 머니
/// </summary>
public class MPSC_HO_TABLEMOVE_NOTICE : HS_PK_HEADER  
{
	public enum SITSTATE
	{
		eSITOUT		= 1
	};

	public uint			wMoveType;
	public long			n64InplayMoney;

	public MPSC_HO_TABLEMOVE_NOTICE()	{ }

	public override int ReadContent( byte[] buff, int index )
	{
		// The body is 12 bytes: a 4-byte move type, then an 8-byte money amount.
		wMoveType = BitConverter.ToUInt32(buff, index);			index += 4;
		n64InplayMoney = BitConverter.ToInt64(buff, index);		index += 8;

		return index;
	}

	public override void	WriteContent( ArrayList buffer )
	{
	}
};

//===================================================================================
/// <summary>
/// 서버로부터 받을 경우
/// </summary>
public class MPCS_HO_TABLEMOVE_REQ : HS_PK_HEADER  
{
	public MPCS_HO_TABLEMOVE_REQ()	{ }

	public override int ReadContent( byte[] buff, int index )
	{
		// There is no body, so the index is returned unchanged, and WriteContent adds nothing.
		return index;
	}

	public override void	WriteContent( ArrayList buffer )
	{
	}
};

//===================================================================================
/// <summary>
/// 서버로 보낼 때
/// </summary>
public class MPCS_HO_TABLEMOVE_RES : HS_PK_HEADER  
{
	public ushort			wTableNo;

	public MPCS_HO_TABLEMOVE_RES()	{ }

	public override int ReadContent( byte[] buff, int index )
	{
		return index;
	}

	public override void	WriteContent( ArrayList buffer )
	{
		// The table number is written as 2 bytes in host byte order, the same width that
		// MPSC_HO_TABLEMOVE_REQ reads for its own wTableNo.
		buffer.AddRange( BitConverter.GetBytes( wTableNo ) );
	}
};

/// <summary>
/// 서버로부터 받을 경우
/// </summary>
public class MPSC_HO_TABLEMOVE_REQ : HS_PK_HEADER  
{
	public ushort			wTableNo;

	public MPSC_HO_TABLEMOVE_REQ()	{ }

	public override int ReadContent( byte[] buff, int index )
	{
		// The 2-byte table number advances the index by 2.
		wTableNo = BitConverter.ToUInt16( buff, index ); 		index += 2;

		return index;
	}

	public override void	WriteContent( ArrayList buffer )
	{
	}
};

/// <summary>
/// 서버로 보낼 때
/// </summary>
public class MPCS_HO_QUICKFOLD_REQ : HS_PK_HEADER
{
	public MPCS_HO_QUICKFOLD_REQ() {}

	public override int ReadContent( byte[] buff, int index )
	{
		// The body is empty in both directions, so reading consumes nothing and writing appends
		// nothing.
		return index;
	}

	public override void	WriteContent( ArrayList buffer )
	{
	}
};

/// <summary>
/// 보너스 시스템 정보
/// </summary>
public class MPSC_HO_BONUSSYSTEM_INFO : HS_PK_HEADER
{
	public ushort			nWinCountForBonus;			//. 승리 카운트
	public long				n64Point;					//. 보상 포인트

	public MPSC_HO_BONUSSYSTEM_INFO() {}

	public override int ReadContent( byte[] buff, int index )
	{
		// The body is 10 bytes: a 2-byte win count, then an 8-byte point amount.
		nWinCountForBonus = BitConverter.ToUInt16( buff, index );	index += 2;
		n64Point = BitConverter.ToInt64( buff, index );	index += 8;

		return index;
	}

	public override void	WriteContent( ArrayList buffer )
	{
	}
};



/// <summary>
/// 보너스 시스템 정보
/// </summary>
public class MPSC_HO_BONUSSYSTEM_RESULT : HS_PK_HEADER
{
	public long				n64Reward;					//. 보상 보너스머니

	public MPSC_HO_BONUSSYSTEM_RESULT() {}

	public override int ReadContent( byte[] buff, int index )
	{
		// The body is a single 8-byte amount.
		n64Reward = BitConverter.ToInt64( buff, index );	index += 8;

		return index;
	}

	public override void	WriteContent( ArrayList buffer )
	{
	}
};


/// <summary>
/// 벳 애니메이션 정보
/// </summary>
public class MPSC_HO_ACCOUNT_ANI : HS_PK_HEADER
{
	public byte[]				bAccountChanged = new byte[9];

	public MPSC_HO_ACCOUNT_ANI() {}

	public override int ReadContent( byte[] buff, int index )
	{
		// One byte per slot, nine bytes in all, copied without conversion.
		for( int n = 0; n < 9; ++n )
		{
			bAccountChanged[n] = buff[index];	index += 1;
		}
		return index;
	}

	public override void	WriteContent( ArrayList buffer )
	{
	}
};
