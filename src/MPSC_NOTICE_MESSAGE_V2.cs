/*
 * Receive-only notice holding two UTF-16 strings: a message and a version. They are preceded by
 * two 2-byte sizes given in bytes rather than characters.
 */
using System;
using System.Collections;

public class MPSC_NOTICE_MESSAGE_V2 : HS_PK_HEADER
{ 
	public UInt16 wMsgSize;
    public UInt16 wVerSize;
	public string wszMessage;
    public Version version;
    
	public MPSC_NOTICE_MESSAGE_V2() { }

	public override int ReadContent(byte[] buff, int index)
	{
		wMsgSize = BitConverter.ToUInt16(buff, index);
		index += sizeof(UInt16);
        wVerSize = BitConverter.ToUInt16(buff, index);
        index += sizeof(UInt16);
		// wMsgSize counts bytes, so a 5-character message arrives as 10. The index moves by that
		// byte count.
		wszMessage = ReadUTF16Array(buff, index, wMsgSize);
        index += wMsgSize;

        string strVer = ReadUTF16Array(buff, index, wVerSize);
        // An empty version string is replaced with "0.0.0", because the Version constructor throws
        // on an empty string.
        if (String.IsNullOrEmpty(strVer))
            strVer = "0.0.0";
        version = new Version(strVer);
        index += wVerSize;
		
		return index;
	}
    public override void WriteContent(ArrayList buffer) { }
}
