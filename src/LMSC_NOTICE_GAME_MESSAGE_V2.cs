/*
 * Parses a notice with two length fields, followed by the message text and then a version string,
 * which becomes a System.Version.
 */
using UnityEngine;
using System.Collections;

public class LMSC_NOTICE_GAME_MESSAGE_V2 : HS_PK_HEADER
{
    public ushort wMsgSize; //메세지 크기
	public ushort wVerSize;	//버전 문자 길이
    public string wszMessage; //알림 메세지
	public System.Version version;
		
    public LMSC_NOTICE_GAME_MESSAGE_V2()
	{
	}
	public override int ReadContent(byte[] buff, int index)
	{
		this.wMsgSize = System.BitConverter.ToUInt16(buff, index); index+=2; //메세지 크기

		this.wVerSize = System.BitConverter.ToUInt16(buff, index); index+=2; //버전 문자 길이
        wszMessage = ReadUTF16Array(buff, index, wMsgSize); index+=wMsgSize;

		string verString = ReadUTF16Array(buff, index, wVerSize);
		// An empty version falls back to 0.0.0, since System.Version rejects an empty string; any
		// other malformed text still throws.
		if(string.IsNullOrEmpty(verString)) verString = "0.0.0";
		version = new System.Version(verString);

		// The index moves by wMsgSize and then wVerSize as received, so those two sizes decide
		// where the packet ends.
		index+=wVerSize;
        return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
