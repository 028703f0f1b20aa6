/*
 * Holds account and login records in a three-level inheritance chain. MS_AccountInfo reads and
 * writes the account fields, MS_DBLoginInfo adds login details, and MS_DBLoginInfo2 adds five
 * avatar bytes. Each override calls the base method first, so the base fields always come first in
 * the packet and the derived fields follow from the offset the base returns. Reading takes 39, 182
 * and 187 bytes for the three levels, and the write methods append fields to an ArrayList in the
 * same order as the reads.
 */
using UnityEngine;
using System.Collections;

public class MS_AccountInfo 
{
	public int nAccountSeqNo;
	public long _n64TotalAccount;
	public ushort wTicketCount;
	private long _n64TotalPlayMoney;
	public long n64RakeBack;
	public byte bUserLevel;
	public long n64FP;

    /// <summary>
    /// The property only passes values through to the public _n64TotalAccount field, so assigning
    /// either one has the same effect.
    /// </summary>
    public long n64TotalAccount
    {
		set
        {
			_n64TotalAccount = value;
		}
		get
        {
			return _n64TotalAccount;
		}
	}

	public long n64TotalPlayMoney 
	{
		set 
		{
			_n64TotalPlayMoney = value;
		}
		get 
		{
			return _n64TotalPlayMoney;
		}
	}

    public virtual int ReadContents(byte[] buff, int index)
    {
		nAccountSeqNo                = System.BitConverter.ToInt32(buff, index); index += 4;
		n64TotalAccount              = System.BitConverter.ToInt64(buff, index); index += 8;
		wTicketCount                 = System.BitConverter.ToUInt16(buff, index); index += 2;
		n64TotalPlayMoney            = System.BitConverter.ToInt64(buff, index); index += 8;
		n64RakeBack                  = System.BitConverter.ToInt64(buff, index); index += 8;
		bUserLevel                   = buff[index]; index++;
		n64FP						 = System.BitConverter.ToInt64(buff, index); index += 8;
        
        return index;
    }

    public virtual void WriteContents(System.Collections.ArrayList buffer)
    {
        // Fields are appended in the order ReadContents reads them, each converted with
        // BitConverter and added element by element to the list.
        buffer.AddRange(System.BitConverter.GetBytes(nAccountSeqNo));
        buffer.AddRange(System.BitConverter.GetBytes(n64TotalAccount));
        buffer.AddRange(System.BitConverter.GetBytes(wTicketCount));
        buffer.AddRange(System.BitConverter.GetBytes(n64TotalPlayMoney));
        buffer.AddRange(System.BitConverter.GetBytes(n64RakeBack));
        buffer.AddRange(System.BitConverter.GetBytes((short)bUserLevel));
		buffer.AddRange(System.BitConverter.GetBytes(n64FP));
    }
}

public class MS_DBLoginInfo : MS_AccountInfo
{
	public int					nUserNo;
	public string				szLoginToken				= string.Empty;
	public string				osNickName					= string.Empty;
	public byte 				bSiteKey;
	public byte					bPlatform;
	public byte					bMale;
	public string				szEmail;
	public byte					bEmailAuthorized;
	public string				szCountry					= string.Empty;
	public byte					bUserType;
	public byte					havePremiumTicket;

    public override int ReadContents(byte[] buff, int index)
    {
        // The base account fields are read first, and this method continues from the offset where
        // they end, 39 bytes further on.
        index = base.ReadContents(buff, index);
        // Text fields sit in fixed slots of 33, 33, 64 and 3 bytes, so the offset moves by the
        // slot width whatever the string length.
        szLoginToken = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        nUserNo = System.BitConverter.ToInt32(buff, index); index += 4;
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        bSiteKey = buff[index]; index++;
        bPlatform = buff[index]; index++;
        bMale = buff[index]; index++;
        szEmail = HS_PK_HEADER.ReadASCIIArray(buff, index, 64); index += 64;
        bEmailAuthorized = buff[index]; index++;

        szCountry = HS_PK_HEADER.ReadASCIIArray(buff, index, 3); index += 3;
        bUserType = buff[index]; index++;
        havePremiumTicket = buff[index]; index++;

        return index;
    }

    public override void WriteContents(System.Collections.ArrayList buffer)
    {
        // Calling the base first keeps the account fields ahead of the login fields, which matches
        // the read order.
        base.WriteContents(buffer);
        HS_PK_HEADER.WriteASCIIArray(buffer, szLoginToken, 33);
        buffer.AddRange(System.BitConverter.GetBytes(nUserNo));
        HS_PK_HEADER.WriteASCIIArray(buffer, osNickName, 33);
        buffer.AddRange(System.BitConverter.GetBytes((short)bSiteKey));
        buffer.AddRange(System.BitConverter.GetBytes((short)bPlatform));
        buffer.AddRange(System.BitConverter.GetBytes((short)bMale));
        HS_PK_HEADER.WriteASCIIArray(buffer, szEmail, 64);
        buffer.AddRange(System.BitConverter.GetBytes((short)bEmailAuthorized));
        HS_PK_HEADER.WriteASCIIArray(buffer, szCountry, 3);
        buffer.AddRange(System.BitConverter.GetBytes((short)bUserType));
        buffer.AddRange(System.BitConverter.GetBytes((short)havePremiumTicket));
    }
}


public class MS_DBLoginInfo2 : MS_DBLoginInfo
{
	public sbyte[]				szAvata						= new sbyte[5];

    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);

        // The loop count is fixed at 5, the size of szAvata. Each byte is reinterpreted as signed,
        // so 0x80 becomes -128.
        for (int i = 0; i < 5; ++i)
        {
            szAvata[i] = (sbyte)buff[index]; index++;
        }

        return index;
    }

    public override void WriteContents(System.Collections.ArrayList buffer)
    {
        base.WriteContents(buffer);
        for (int i = 0; i < 5; ++i)
        {
            // Each signed value is cast back to a byte, so -128 is stored as 0x80 again.
            buffer.Add((byte)szAvata[i]);
        }
    }
}
