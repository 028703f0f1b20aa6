/*
 * Serializes a sign-in request built from profile strings into a flat byte list. Each string is
 * first turned into a zero-terminated byte array, capped where a limit applies: UTF-8 for most,
 * UTF-16 for the three name fields. The body then holds fixed integers, one length byte per string
 * interleaved with a few flag bytes, and two 16-bit lengths for the phone strings. The string
 * bytes come last, in the same order as their lengths. A reader can only split the string block
 * correctly if each length matches the bytes that follow.
 */
using UnityEngine;
using System.Collections;

public class LMCS_M_FACEBOOKMEMBER_SET_REQ : HS_PK_HEADER
{
	public uint dwReqIndex;
	public ushort wMCVersion;
	public int nTimeZone;
	public byte cSVCType;
	public byte bPlatform;
	public uint dwPublicIP;
	public short wPhoneUUID;
	public short wPhoneDID;
	public string szLoginUniqueID;
	public string szUser;
	public string szFirstName;
	public string szLastName;
	public string szLink;
	public string szGender;
	public string szEmail;
	public string szLocale;
	public string szClientVersion;
	public string szBusinessToken;
	public string szPhoneUUID;
	public string szPhoneDID;

	public LMCS_M_FACEBOOKMEMBER_SET_REQ()
	{

	}

	public override int ReadContent(byte[] buff, int index)
	{	
		return 0;
	}

	public override void WriteContent(ArrayList buffer)
	{
		// Overwritten on every write, so any value a caller assigns to wMCVersion beforehand is
		// replaced.
		wMCVersion = 213; // : Game Version

		int strLen = 0;
		// UTF-8 bytes are capped at 64 including the terminator: a 10-byte ID gives an 11-byte
		// array, and an 80-byte ID is cut to 63 bytes plus the zero. An empty ID yields a single
		// zero byte.
		byte[] loginUniqueID_bytes = System.Text.Encoding.UTF8.GetBytes(szLoginUniqueID);
		strLen = System.Math.Min(64, loginUniqueID_bytes.Length + 1);
		byte[] loginUniqueID = new byte[strLen];
		System.Buffer.BlockCopy(loginUniqueID_bytes, 0, loginUniqueID, 0, strLen - 1);
		loginUniqueID[strLen - 1] = 0x00;

		byte[] user_bytes;
		byte[] user;
		// Name strings use UTF-16 little-endian (Encoding.Unicode) with a two-byte terminator; a
		// null or empty name gives just the two zero bytes.
		if (!string.IsNullOrEmpty(szUser)) {
			user_bytes = System.Text.Encoding.Unicode.GetBytes(szUser);
			strLen = szUser.Length; // Length in chars
			// Drops one character per pass until the encoded text fits in 62 bytes. For a
			// 40-character name (80 bytes) the passes stop at 31 characters, 62 bytes, so the
			// final array is 64 bytes. The first pass re-encodes the full string because strLen is
			// decremented after Substring uses it.
			while (user_bytes.Length > 62) { 
				user_bytes = System.Text.Encoding.Unicode.GetBytes(szUser.Substring(0, strLen--));
			}
			// The two extra bytes are set to zero explicitly, forming the UTF-16 terminator after
			// the copied text.
			user = new byte[user_bytes.Length + 2];
			System.Buffer.BlockCopy(user_bytes, 0, user, 0, user_bytes.Length);
			user[user_bytes.Length + 1] = 0x00;
			user[user_bytes.Length + 0] = 0x00;
		}
		else {user = new byte[2]; user[0] = 0x00; user[1] = 0x00;}

		byte[] firstName_bytes;
		byte[] firstName;
		// Same 62-byte cap and two-byte terminator as the user name.
		if (!string.IsNullOrEmpty(szFirstName)) {
			firstName_bytes = System.Text.Encoding.Unicode.GetBytes(szFirstName);
			strLen = szFirstName.Length; // Length in chars
			while (firstName_bytes.Length > 62) { 
				firstName_bytes = System.Text.Encoding.Unicode.GetBytes(szFirstName.Substring(0, strLen--));
			}
			firstName = new byte[firstName_bytes.Length + 2];
			System.Buffer.BlockCopy(firstName_bytes, 0, firstName, 0, firstName_bytes.Length);
			firstName[firstName_bytes.Length + 1] = 0x00;
			firstName[firstName_bytes.Length + 0] = 0x00;
		}
		else {firstName = new byte[2]; firstName[0] = 0x00; firstName[1] = 0x00;}

		byte[] lastName_bytes;
		byte[] lastName;
		// Same cap and terminator rule again for the last name.
		if (!string.IsNullOrEmpty(szLastName)) {
			lastName_bytes = System.Text.Encoding.Unicode.GetBytes(szLastName);
			strLen = szLastName.Length; // Length in chars
			while (lastName_bytes.Length > 62) { 
				lastName_bytes = System.Text.Encoding.Unicode.GetBytes(szLastName.Substring(0, strLen--));
			}
			lastName = new byte[lastName_bytes.Length + 2];
			System.Buffer.BlockCopy(lastName_bytes, 0, lastName, 0, lastName_bytes.Length);
			lastName[lastName_bytes.Length + 1] = 0x00;
			lastName[lastName_bytes.Length + 0] = 0x00;
		}
		else {lastName = new byte[2]; lastName[0] = 0x00; lastName[1] = 0x00;}
		
		byte[] link_bytes;
		byte[] link;
		// The link has no cap: its full UTF-8 length plus one terminator byte is sent.
		if (!string.IsNullOrEmpty(szLink)) {
			link_bytes = System.Text.Encoding.UTF8.GetBytes(szLink);
			strLen = link_bytes.Length + 1;
			link = new byte[strLen];
			System.Buffer.BlockCopy(link_bytes, 0, link, 0, strLen - 1);
			link[strLen - 1] = 0x00;
		}
		else {link = new byte[1]; link[0] = 0x00;}

		byte[] gender_bytes;
		byte[] gender;
		if (!string.IsNullOrEmpty(szGender)) {
			gender_bytes = System.Text.Encoding.UTF8.GetBytes(szGender);
			// Gender is capped at 10 bytes including the terminator, so at most 9 text bytes
			// survive.
			strLen = System.Math.Min(10, gender_bytes.Length + 1);
			gender = new byte[strLen];
			System.Buffer.BlockCopy(gender_bytes, 0, gender, 0, strLen - 1);
			gender[strLen - 1] = 0x00;
		}
		else {gender = new byte[1]; gender[0] = 0x00;}
		
		byte[] email;
		if (!string.IsNullOrEmpty(szEmail)) {
			byte[] email_bytes = System.Text.Encoding.UTF8.GetBytes(szEmail);
			// Email is capped at 128 bytes including the terminator; a 200-byte address is cut to
			// its first 127 bytes.
			strLen = System.Math.Min(128, email_bytes.Length + 1);
			email = new byte[strLen];
			System.Buffer.BlockCopy(email_bytes, 0, email, 0, strLen - 1);
			email[strLen - 1] = 0x00;
		}
		else {email = new byte[1]; email[0] = 0x00;}

		byte[] locale;
		if (!string.IsNullOrEmpty(szLocale)) {
			byte[] locale_bytes = System.Text.Encoding.UTF8.GetBytes(szLocale);
			// Locale is capped at 6 bytes, leaving 5 text bytes before the zero.
			strLen = System.Math.Min(6, locale_bytes.Length + 1);
			locale = new byte[strLen];
			System.Buffer.BlockCopy(locale_bytes, 0, locale, 0, strLen - 1);
			locale[strLen - 1] = 0x00;
		}
		else {locale = new byte[1]; locale[0] = 0x00;}

		// Client version and business token have no empty check; an empty string gives a one-byte
		// array holding only the zero. Their caps are 32 and 64 bytes including the terminator.
		byte[] clientVersion_bytes = System.Text.Encoding.UTF8.GetBytes(szClientVersion);
		strLen = System.Math.Min(32, clientVersion_bytes.Length + 1);
		byte[] clientVersion = new byte[strLen];
		System.Buffer.BlockCopy(clientVersion_bytes, 0, clientVersion, 0, strLen - 1);
		clientVersion[strLen - 1] = 0x00;

		byte[] businessToken_bytes = System.Text.Encoding.UTF8.GetBytes(szBusinessToken);
		strLen = System.Math.Min(64, businessToken_bytes.Length + 1);
		byte[] businessToken = new byte[strLen];
		System.Buffer.BlockCopy(businessToken_bytes, 0, businessToken, 0, strLen - 1);
		businessToken[strLen - 1] = 0x00;

		// The body opens with a 4-byte request index, then a 2-byte version, both in host byte
		// order.
		buffer.AddRange(System.BitConverter.GetBytes(dwReqIndex)); 
		buffer.AddRange(System.BitConverter.GetBytes(wMCVersion)); 

		// Each string length goes out as a single byte, in the same order the string bytes are
		// appended later; seven lengths precede nTimeZone.
		if (loginUniqueID != null) {buffer.Add((byte)loginUniqueID.Length);} else {buffer.Add((byte)0);} 
		if (user != null) {buffer.Add((byte)user.Length);} else {buffer.Add((byte)0);} 
		if (firstName != null) {buffer.Add((byte)firstName.Length);} else {buffer.Add((byte)0);} 
		if (lastName != null) {buffer.Add((byte)lastName.Length);} else {buffer.Add((byte)0);} 
		if (link != null) {buffer.Add((byte)link.Length);} else {buffer.Add((byte)0);} 
		if (gender != null) {buffer.Add((byte)gender.Length);} else {buffer.Add((byte)0);} 
		if (email != null) {buffer.Add((byte)email.Length);} else {buffer.Add((byte)0);} 

		// The time zone sits between the seventh and eighth length bytes; moving it would shift
		// every later field.
		buffer.AddRange(System.BitConverter.GetBytes(nTimeZone)); 

		// Lengths and flag bytes alternate here: locale length, service type, client version
		// length, platform, business token length.
		if (locale != null) {buffer.Add((byte)locale.Length);} else {buffer.Add((byte)0);} 
		buffer.Add(cSVCType); 
		if (clientVersion != null) {buffer.Add((byte)clientVersion.Length);} else {buffer.Add((byte)0);} 
		buffer.Add(bPlatform); 
		if (businessToken != null) {buffer.Add((byte)businessToken.Length);} else {buffer.Add((byte)0);} 

		// The public address goes out as a 4-byte unsigned value in host byte order.
		buffer.AddRange(System.BitConverter.GetBytes(dwPublicIP)); 

		// The phone identifiers are uncapped and zero-terminated, and their lengths are written as
		// 16-bit values rather than single bytes.
		byte[] phoneUUID_bytes = System.Text.Encoding.UTF8.GetBytes(szPhoneUUID);
		byte[] phoneUUID = new byte[phoneUUID_bytes.Length + 1];
		System.Buffer.BlockCopy(phoneUUID_bytes, 0, phoneUUID, 0, phoneUUID_bytes.Length);
		phoneUUID[phoneUUID_bytes.Length] = 0x00;

		byte[] phoneDID_bytes = System.Text.Encoding.UTF8.GetBytes(szPhoneDID);
		byte[] phoneDID = new byte[phoneDID_bytes.Length + 1];
		System.Buffer.BlockCopy(phoneDID_bytes, 0, phoneDID, 0, phoneDID_bytes.Length);
		phoneDID[phoneDID_bytes.Length] = 0x00;

		// These two lengths come after dwPublicIP and before any string bytes.
		if (phoneUUID != null) {buffer.AddRange(System.BitConverter.GetBytes((short)phoneUUID.Length));} else {buffer.AddRange(System.BitConverter.GetBytes((short)0));} 
		if (phoneDID != null) {buffer.AddRange(System.BitConverter.GetBytes((short)phoneDID.Length));} else {buffer.AddRange(System.BitConverter.GetBytes((short)0));} 

		// String bytes follow in the exact order of their length bytes above, so a reader can
		// slice them using those lengths.
		if (loginUniqueID != null) {buffer.AddRange(loginUniqueID);} 
		if (user != null) {buffer.AddRange(user);} 
		if (firstName != null) {buffer.AddRange(firstName);} 
		if (lastName != null) {buffer.AddRange(lastName);} 
		if (link != null) {buffer.AddRange(link);} 
		if (gender != null) {buffer.AddRange(gender);} 
		if (email != null) {buffer.AddRange(email);} 
		if (locale != null) {buffer.AddRange(locale);} 
		if (clientVersion != null) {buffer.AddRange(clientVersion);} 
		if (businessToken != null) {buffer.AddRange(businessToken);} 

		// The phone strings close the body, matching the order of their two 16-bit lengths.
		buffer.AddRange(phoneUUID);
		buffer.AddRange(phoneDID);
	}
}
