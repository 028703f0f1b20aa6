/*
 * Declares shared enums and callback delegates for login, lobby, store and game selection, plus a
 * struct pairing a profile URL with a ranking response. Most enums start at 0, so a default value
 * is their first member.
 */
using System;
using UnityEngine;

public enum ME_Transfer {
	ER_NO=0,
	ER_NO_TABLE,
	ER_NO_GS,
}

public enum ME_UserType {
	eUT_Ordinary=0,
	eUT_ProPlayer,
	eUT_Manager,
}

public enum MY_DEVELOPER {
	NONE=0,
	DEVELOPER,
	REAL,
	MARKET,
	DEV_OUTSIDE,
	DEV_QA,
}

public enum NAME_DOWNLOAD {
	REAL=0,
	JASON,
	NEO,
	PONTOS,
	MEMORIKI,
}

public delegate void N_APICallBack(string p_data);
public delegate void N_APICallBackVoid();
public delegate void ObjectCallBack();
public delegate void OnCBEvent();
public delegate void PicDownloadCallBack(Texture2D p_texture, int p_userNo);

public enum SEASONS_LOBBY {
	NORMAL=0,
	WINTER,
}

public enum SlotRillType {
	EQSlot=0,
}

public enum TutorialItem {
	SLOT_OR_BOARD=0,
	SLOT_MASK,
	BOARD_MASK,
}

public enum eBCGameStatus {
	None=0,
	StartTime,
	BetTime,
	CardDeal,
	End,
}

public enum eBCResultCardNumbers {
	None=0,
	Four,
	Five,
	Six,
}

public enum eBCSitStatus {
	None=0,
	Observe,
	Sit,
}

public enum eBonusType {
	NONE=0,
	JOIN,
	DAILY,
}

public enum eGameSelect {
	/// <summary>
	/// Numbering starts at 1, so Slots is 3 and an unset value of 0 matches no member.
	/// </summary>
	Holdem=1,
	Baccarat,
	Slots,
	Sicbo,
}

public enum eLoginState {
	Er_no=0,
	No_id,
	Ps_short,
}

public enum eSLGameStatus {
	Ready=0,
	Spin,
	Result,
	Bonus,
	End,
	Delay,
}

public enum eSceneType {
	LOGIN=0,
	LOBBY,
	GAME,
}

public enum eStoreType {
	None=0,
	Slot,
	GOOGLE,
}

public struct profileUrl {
	public string url;
	public LMSC_BUDDYRANKING_RES pck;
}

/// <summary>
/// The three flags sit in bits 24, 25 and 26, which leaves the lower 24 bits of the same int for
/// other data.
/// </summary>
[Flags]
public enum tk2dTileFlags {
	None=0,
	FlipX=0x01000000,
	FlipY=0x02000000,
	Rot90=0x04000000,
}
