using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

public class MPBT_MSG : HS_PK_HEADER
{
    public byte bType;	// + byte 1 ////bType;  //! 정보의 종류
	public sbyte cSeat;		// + char 1/////cSeat;  //! 말하는 사람
	public byte bSiteKey;		// + byte 1 ///bSiteKey;//! 사이트 구분 키
	public byte bPlatform;	// + byte 1 /////bPlatform;//! Web(01:iPhone/02:Android/03:Window/04:Mac)
	public ushort wAddedNullLength;// + 2 ///dwAddedNullLength;//! NULL을 포함한 길이. ID
	public string pMsg = string.Empty;		// ! 채팅 문자열.

	public enum Type
	{
		eB_CHAT					= 0x00000001,	//채팅
		eB_INFORMATION			= 0x00000002,	// 정보
		eB_ALERT				= 0x00000003,	//공지
		eB_CHAT_MANAGER			= 0x00000004,	//채팅명령(운영자)
		eB_CHAT_VIEWER			= 0x00000005,	//채팅명령(관전자)
		eB_CHAT_PLAYER			= 0x00000006,	//채팅명령(플레이어)
	}

    public MPBT_MSG() {}

    public override int ReadContent(byte[] buff, int index)
    {
        bType = buff[index];				//!< 정보의 종류
        index += sizeof(byte);
        cSeat = (sbyte)buff[index];			//!< 말하는 사람
        index += sizeof(byte);
        bSiteKey = buff[index];			//!< 사이트 구분 키
        index += sizeof(byte);
        bPlatform = buff[index];			//!< Web(01:iPhone/02:Android/03:Window/04:Mac)
        index += sizeof(byte);
        wAddedNullLength = BitConverter.ToUInt16(buff, index);		//!< NULL을 포함한 길이. ID
        index += sizeof(UInt16);
        // The length counts UTF-16 characters including the null, so the byte size is twice that.
        pMsg = ReadUTF16Array(buff, index, wAddedNullLength * 2);
		index += wAddedNullLength * 2;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bType);
        buffer.Add((byte)cSeat);
        buffer.Add(bSiteKey);
        buffer.Add(bPlatform);
        
        // Counts UTF-16 code units plus one for the null, as the reader expects.
        wAddedNullLength = (ushort)(pMsg.Length + 1);

        buffer.AddRange(BitConverter.GetBytes(wAddedNullLength));
        // With maxlength 2n - 1, the padding comes to exactly two zero bytes. Example: "hi" gives
        // n = 3, 4 text bytes and (5 - 4) * 2 = 2 padding bytes, 6 in total, which matches the
        // reader's n * 2.
        WriteUTF16Array(buffer, pMsg, (wAddedNullLength * 2) - 1);
    }
}
