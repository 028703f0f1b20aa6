/*
 * Builds received room packets and sends two connect-time requests. CreateHeader takes a packet's
 * two header words, picks a group by HWord and a tag by LWord, and returns a new HS_PK_HEADER
 * subclass whose content can then be read. It returns null when the pair names a tag the client
 * only sends, or a pair it does not know. The two request classes set those same words in their
 * constructors and append their fields to an ArrayList in a fixed order. MPCS_CreateRoomReq writes
 * the whole connect request first and then its own fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;


public class FPPacket_R
{
	/// <summary>
	/// Group word for the connect tags below; CreateHeader matches a tag only inside its own
	/// group's switch, so an LWord under a different HWord is not recognised.
	/// </summary>
	public const int HPD_CONNECT_R = 17;	
	public const int MPCS_R_CONNECT_REQ_TAG = 1;
	public const int MPCS_CREATEROOM_REQ_TAG = 5;
	public const int MPSC_CREATEROOM_RES_TAG = 6;

	public const int HPD_SYS_R = 18;
	public const int MPCS_BLIND_INFO_REQ_TAG = 6145;
	public const int MPSC_BLIND_INFO_RES_TAG = 6146;
	public const int MPCS_GAMESERVER_INFO_REQ_TAG = 6161;
	public const int MPSC_GAMESERVER_INFO_RES_TAG = 6162;

	public const int HPD_PLAY_R = 19;
	public const int MPCS_SITDOWN_REQ_TAG = 49;
	public const int MPSC_BUYIN_INFO_TAG = 52;
	public const int MPCS_ACCOUNT_REQ_TAG = 53;
	public const int MPSC_ACCOUNT_RESERVE_TAG = 54;
	public const int MPSC_ACCOUNT_RES_TAG = 55;
	public const int MPSC_AUTOREBUY_REQ_TAG = 56;
	public const int MPCS_AUTOREBUY_RES_TAG = 57;
	public const int MPCS_AUTO_REBUY_TAG = 58;
	public const int MPSC_STAGE_READY_TAG = 64; // 게임에 참여가능 한가 

	public const int MPSC_GAMESTART_REQ_TAG = 72;	// 카운트다운
	public const int MPCS_GAMESTART_RES_TAG = 73;

	public const int MPSC_R_STATUS_INFO_TAG = 80;				// 룸 상태(정적)
	public const int MPSC_WAITLIST_INFO_TAG = 98;	
	public const int MPCS_TRANSFER_REQ_TAG = 114;
	public const int MPSC_TRANSFER_INFO_TAG = 113;

	public const int HPD_EVENT_R = 20;
	public const int MPSC_BANKRUPT_TAG = 16384;
	public const int MPCS_DEALER_TIP_REQ_TAG = 16385;	
	public const int MPSC_DEALER_TIP_RES_TAG = 16386;
	public const int MPSC_BIGGEST_MVP_TAG = 16387;
	public const int MPSC_HOT_PLAYER_TAG = 16388;

	public FPPacket_R() 
	{
	}
	/// <summary>
	/// Returns null in three cases: an LWord listed with break, an LWord missing from its group's
	/// switch (such as MPCS_R_CONNECT_REQ_TAG or MPCS_TRANSFER_REQ_TAG), or an unknown HWord.
	/// Callers must check for null before reading content. Example: HWord 19 with LWord 113 yields
	/// a new MPSC_TRANSFER_INFO, while 19 with 114 yields null.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord) 
	{
		switch(HWord) 
		{
			case HPD_CONNECT_R:
				switch(LWord) 
				{
				// break leaves only the inner switch, so control reaches the return null after it.
				case MPCS_CREATEROOM_REQ_TAG : break;
				case MPSC_CREATEROOM_RES_TAG : return new MPSC_CREATEROOM_RES();
				}
				return null;
			case HPD_SYS_R:
				switch(LWord) 
				{
				case MPSC_BLIND_INFO_RES_TAG : 			return new MPSC_BLIND_INFO_RES();
				case MPSC_GAMESERVER_INFO_RES_TAG :		return new MPSC_GAMESERVER_INFO_RES();
				}
				return null;
			case HPD_PLAY_R:
				switch(LWord) 
				{
				case MPCS_SITDOWN_REQ_TAG : break;
				case MPSC_BUYIN_INFO_TAG : return new MPSC_BUYIN_INFO();
				case MPCS_ACCOUNT_REQ_TAG : break;
				case MPSC_ACCOUNT_RESERVE_TAG : return new MPSC_ACCOUNT_RESERVE();
				case MPSC_ACCOUNT_RES_TAG : return new MPSC_ACCOUNT_RES();
				case MPSC_AUTOREBUY_REQ_TAG : break;
				case MPCS_AUTOREBUY_RES_TAG : return new MPCS_AUTOREBUY_RES();
				case MPSC_STAGE_READY_TAG : return new MPSC_STAGE_READY();
				case MPSC_GAMESTART_REQ_TAG : break;
				case MPCS_GAMESTART_RES_TAG : return new MPCS_GAMESTART_RES();
				case MPSC_R_STATUS_INFO_TAG : return new MPSC_R_STATUS_INFO();
				case MPSC_WAITLIST_INFO_TAG : return new MPSC_WAITLIST_INFO();
				case MPSC_TRANSFER_INFO_TAG : return new MPSC_TRANSFER_INFO();
				}
				return null;
			case HPD_EVENT_R:
				switch(LWord) 
				{
				case MPSC_BANKRUPT_TAG : return new MPSC_BANKRUPT();
				case MPCS_DEALER_TIP_REQ_TAG : break;
				case MPSC_DEALER_TIP_RES_TAG : return new MPSC_DEALER_TIP_RES();
				case MPSC_BIGGEST_MVP_TAG : return new MPSC_BIGGEST_MVP();
				case MPSC_HOT_PLAYER_TAG : return new MPSC_HOT_PLAYER();
				}
				// Here break also leaves the outer switch, so unmatched event tags fall through to
				// the final return null.
				break;
		}
		return null;
	}
}
public class MPCS_R_ConnectReq : HS_PK_HEADER
{
	public ushort	wClientType		= 0;		// ClinetTypeInfo
	public ushort	wVersionHigh;
	public ushort	wVersionLow;
	public byte		bPlatform		= 0;
	public byte		bLanguage		= 0;

	public ushort	wTableNo		= 0;
	public byte		bConnectType	= 0;		// ConnectType
	public byte		bEvent			= 0;
	public int		nUserNo			= 0;							// 접속 유저 UniqueNo
	public string	szLoginToken	= string.Empty;
	public byte		bAutoSitdownType	= 0;			// 리로드 시 로그인 정보 유지
	public sbyte	cSeat;			// 리로드 시 로그인 정보 유지
	public ushort	wBlindOptionNo	= 0;			// 블라인드/입장제한 메뉴 응답 정보에 들어있음
	
	/// <summary>
	/// The base constructor runs first; these assignments then set the connect group and tag, and a
	/// subclass constructor can overwrite LWord afterwards.
	/// </summary>
	public MPCS_R_ConnectReq() : base()
	{
		HWord = FPPacket_R.HPD_CONNECT_R;
		LWord = FPPacket_R.MPCS_R_CONNECT_REQ_TAG;
	}

	/// <summary>
	/// Write-only request: nothing is parsed, and 0 is returned whatever index is passed.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) 
	{
		return 0;
	}
	/// <summary>
	/// Fields go out in this exact order, with multi-byte values from BitConverter in host byte
	/// order; the login token starts at content offset 16 (2+2+2+1+1+2+1+1+4).
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(wClientType));
		buffer.AddRange(BitConverter.GetBytes(wVersionHigh));
		buffer.AddRange(BitConverter.GetBytes(wVersionLow));
		buffer.Add(bPlatform);
		buffer.Add(bLanguage);

		buffer.AddRange(BitConverter.GetBytes(wTableNo));
		buffer.Add(bConnectType);
		buffer.Add(bEvent);
		buffer.AddRange(BitConverter.GetBytes(nUserNo));
		// Every field written after the token lies past this width, so changing 33 moves
		// bAutoSitdownType, cSeat and wBlindOptionNo.
		WriteASCIIArray(buffer, szLoginToken, 33);		// 16 -> 32 로 확장

		buffer.Add(bAutoSitdownType);
		// The signed seat is cast to one raw byte, so a seat of -1 goes out as 255.
		buffer.Add((byte) cSeat);
		buffer.AddRange(BitConverter.GetBytes(wBlindOptionNo));
	}
}

public class MPCS_CreateRoomReq : MPCS_R_ConnectReq
{
	public int		nMCUserNo			= 0;			// 방장 유저 UniqueNo
	
	public ushort	wTableOptionNo		= 0;			// 블라인드/입장제한 메뉴 응답 정보에 들어있음
	public byte		bOptionType			= 0;			// 방장이 설정한 테이블 옵션 레벨
	public byte		bMaxSeat			= 0;			// 생성방의 최대 인원 수
	
	public MPCS_CreateRoomReq() : base()
	{
		// Only LWord changes; HWord keeps HPD_CONNECT_R from the base constructor.
		LWord = FPPacket_R.MPCS_CREATEROOM_REQ_TAG;
	}

	public override int ReadContent(byte[] buff, int index) 
	{
		return 0;
	}

	/// <summary>
	/// The subclass bytes come after the complete connect request, so the base write must run
	/// first; 8 more bytes follow it (4+2+1+1).
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		base.WriteContent(buffer);								// 1 ~ 5
		buffer.AddRange(BitConverter.GetBytes(nMCUserNo));			// bAutoSitdownType, cSeat 는 의미 없어짐
		buffer.AddRange(BitConverter.GetBytes(wTableOptionNo));
		buffer.Add(bOptionType);
		buffer.Add(bMaxSeat);
	}
}
