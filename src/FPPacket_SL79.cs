/*
 * Decodes a fixed-size spin result from a byte buffer, and encodes a fixed-size select request
 * into a byte list. Both are HS_PK_HEADER subclasses. The result's ReadContent moves one running
 * offset through the buffer in a fixed order and returns the offset just past its last field. The
 * request's WriteContent appends bytes, and its ReadContent consumes nothing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MPSC_SL79_RESULT_INFO : HS_PK_HEADER
{
	public int nSocialIndex;
	
	public byte bSpinMode;
	
	public byte[,] bSymbols = new byte[ 5, 3 ];
	public byte[] bPayLine_Result = new byte[ 50 ];
	public byte[,] bMarkedSymbols = new byte[ 5, 3 ];
	public byte[,] bTensionSymbols = new byte[ 5, 3 ];
	public byte[] bTensionLine = new byte[5];
	
	public ushort[] wPowPerLine = new ushort[ 50 ];
	public byte bFreeSpin_Count;
	public byte bReSpin_Count;
	public long n64GainMoney;
	public uint dwTableActionID;

	public MPSC_SL79_RESULT_INFO ()
	{
	}

	/// <summary>
	/// Reads 219 bytes in total: 4 + 1 + 15 + 50 + 15, then 100 for the 50 ushorts, then 15 + 5 + 1
	/// + 1 + 8 + 4. The wire order differs from the field declaration order, since wPowPerLine
	/// follows bMarkedSymbols directly. Any change must follow the read order here, not the field
	/// list.
	/// </summary>
	public override int ReadContent (byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += sizeof(int);				
		
		bSpinMode = buff[index];
		index += sizeof(byte);
		
		// Each 5 by 3 grid is filled with the first index outer and the second inner, so byte k of
		// a 15-byte block lands at [k/3, k%3].
		for( int i = 0; i < 5; ++i )
		{
			for( int j = 0; j < 3; ++j )
			{
				bSymbols[i,j] = buff[index];
				index += sizeof(byte);				
			}
		}
		
		for( int i = 0; i < 50; ++i )
		{
			bPayLine_Result[i] = buff[index];
			index += sizeof(byte);				
		}

		for( int i = 0; i < 5; ++i )
		{
			for( int j = 0; j < 3; ++j )
			{
				bMarkedSymbols[i,j] = buff[index];
				index += sizeof(byte);				
			}
		}
		
		for( int i = 0; i < 50; ++i )
		{
			wPowPerLine[i] = BitConverter.ToUInt16(buff, index);
			index += sizeof(ushort);				
		}
		
		for( int i = 0; i < 5; ++i )
		{
			for( int j = 0; j < 3; ++j )
			{
				bTensionSymbols[i,j] = buff[index];
				index += sizeof(byte);				
			}
		}

		for( int i = 0; i < 5; ++i )
		{
			bTensionLine[i] = buff[index];
			index += sizeof(byte);				
		}		
		
		bFreeSpin_Count = buff[index];
		index += sizeof(byte);				
		
		bReSpin_Count = buff[index];
		index += sizeof(byte);
		
		n64GainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(long);				
		
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);
		return index;
	}

	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPCS_SL79_SELECT_REQ : HS_PK_HEADER
{
	public byte bActionType;
	public uint dwBetMoney;
	public uint dwTableActionID;
	
	public MPCS_SL79_SELECT_REQ()
	{
	}
	
	public override int ReadContent (byte[] buff, int index)
	{
		// Returns the offset unchanged because this request is only written, never decoded.
		return index;
	}
	
	/// <summary>
	/// Emits 9 bytes: one raw byte, then two 4-byte values in BitConverter's host byte order.
	/// </summary>
	public override void WriteContent (ArrayList buffer)
	{
		buffer.Add(bActionType);
		buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}
