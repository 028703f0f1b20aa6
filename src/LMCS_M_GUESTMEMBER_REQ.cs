/*
 * Serializes a guest sign-in request. Three strings are converted to zero-terminated UTF-8 arrays
 * with no length cap. The body then carries fixed fields, the phone type, the lengths of the three
 * strings, and finally their bytes in the order phone UUID, phone GUID, client version.
 */
using UnityEngine;
using System.Collections;

public class LMCS_M_GUESTMEMBER_REQ : HS_PK_HEADER
{
	public uint dwReqIndex;
	public ushort wMCVersion;
	public byte bPlatform;
	public byte bSiteKey;
	public string szPhoneType;
	public byte cServiceType;
	public uint dwPublicIP;
	public byte bPhoneAuthPopup;
	public string szPhoneUUID;
	public string szPhoneGUID;
	public string szClientVersion;
	
	public LMCS_M_GUESTMEMBER_REQ()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{	
		return 0;
	}

	public override void WriteContent(ArrayList buffer)
	{
		// Replaced on each write, so a caller's wMCVersion is never the value sent.
		wMCVersion = 213; // : Game Version

		byte[] phoneUUID_bytes = System.Text.Encoding.UTF8.GetBytes(szPhoneUUID);
		byte[] phoneUUID = new byte[phoneUUID_bytes.Length + 1];
		System.Buffer.BlockCopy(phoneUUID_bytes, 0, phoneUUID, 0, phoneUUID_bytes.Length);
		phoneUUID[phoneUUID_bytes.Length] = 0x00;

		byte[] phoneGUID_bytes = System.Text.Encoding.UTF8.GetBytes(szPhoneGUID);
		byte[] phoneGUID = new byte[phoneGUID_bytes.Length + 1];
		System.Buffer.BlockCopy(phoneGUID_bytes, 0, phoneGUID, 0, phoneGUID_bytes.Length);
		phoneGUID[phoneGUID_bytes.Length] = 0x00;

		byte[] clientVersion_bytes = System.Text.Encoding.UTF8.GetBytes(szClientVersion);
		byte[] clientVersion = new byte[clientVersion_bytes.Length + 1];
		System.Buffer.BlockCopy(clientVersion_bytes, 0, clientVersion, 0, clientVersion_bytes.Length);
		clientVersion[clientVersion_bytes.Length] = 0x00;

		buffer.AddRange(System.BitConverter.GetBytes(dwReqIndex)); 
		buffer.AddRange(System.BitConverter.GetBytes(wMCVersion)); 
		buffer.Add(bPlatform); 
		buffer.Add(bSiteKey); 
		// The phone type is handed to the base helper with 8 as its size argument.
		WriteASCIIArray(buffer, this.szPhoneType, 8); 
		// The two phone string lengths go out as 16-bit values, while the client version length
		// below is a single byte.
		if (phoneUUID != null) {buffer.AddRange(System.BitConverter.GetBytes((short)phoneUUID.Length));} else {buffer.AddRange(System.BitConverter.GetBytes((short)0));} 
		if (phoneGUID != null) {buffer.AddRange(System.BitConverter.GetBytes((short)phoneGUID.Length));} else {buffer.AddRange(System.BitConverter.GetBytes((short)0));} 
		buffer.Add(cServiceType); 
		if (clientVersion != null) {buffer.Add((byte)clientVersion.Length);} else {buffer.Add((byte)0);} 
		buffer.AddRange(System.BitConverter.GetBytes(dwPublicIP)); 
		buffer.Add(bPhoneAuthPopup);
		// String bytes follow in the same order as their lengths were written.
		buffer.AddRange(phoneUUID); 
		buffer.AddRange(phoneGUID);
		buffer.AddRange(clientVersion); 
	}
}
