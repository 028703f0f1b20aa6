/*
 * Reads values from byte buffers with a length check. Each numeric reader logs an error and
 * returns 0 when index + size runs past the buffer; otherwise it defers to System.BitConverter,
 * which uses the machine's byte order. The string readers run the same check only when isLastAtt
 * is false, only log on overrun, and always go on to HS_PK_HEADER.
 */
using System;
using UnityEngine;

public class N_BitConverter
{
	public static byte ToInt8(byte[] buff, int index)
	{
		if( isLengthOver(buff, index, 1) ) return 0;
		return buff[index];
	}

	public static ushort ToUInt16(byte[] buff, int index)
	{
		if( isLengthOver(buff, index, 2) ) return 0;
		return BitConverter.ToUInt16(buff, index);
	}

	public static uint ToUInt32(byte[] buff, int index)
	{
		if( isLengthOver(buff, index, 4) ) return 0;
		return BitConverter.ToUInt32(buff, index);
	}

	public static long ToInt64(byte[] buff, int index)
	{
		if( isLengthOver(buff, index, 8) ) return 0;
		return BitConverter.ToInt64(buff, index);
	}

	/// <summary>
	/// Returns the byte reinterpreted as signed, so 200 reads as -56.
	/// </summary>
	public static sbyte ToUInt8(byte[] buff, int index)
	{
		if( isLengthOver(buff, index, 1) ) return 0;
		return (sbyte)buff[index];
	}

	public static short ToInt16(byte[] buff, int index)
	{
		if( isLengthOver(buff, index, 2) ) return 0;
		return BitConverter.ToInt16(buff, index);
	}

	public static int ToInt32(byte[] buff, int index)
	{
		if( isLengthOver(buff, index, 4) ) return 0;
		return BitConverter.ToInt32(buff, index);
	}

	public static float ToSingle(byte[] buff, int index)
	{
		if( isLengthOver(buff, index, 4) ) return 0;
		return BitConverter.ToSingle(buff, index);
	}

	public static string ReadASCIIArray(byte[] buffer, int index, int maxlength, bool isLastAtt=false)
	{
		// Passing isLastAtt true skips the length check.
		if(false==isLastAtt)
		{
			isLengthOver(buffer, index, maxlength);
		}
		return HS_PK_HEADER.ReadASCIIArray(buffer, index, maxlength);
	}

	public static string ReadUTF8Array(byte[] buffer, int index, int maxlength, bool isLastAtt=false)
	{
		if(false==isLastAtt)
		{
			isLengthOver(buffer, index, maxlength);
		}
		return HS_PK_HEADER.ReadUTF8Array(buffer, index, maxlength);
	}

	public static string ReadUTF16Array(byte[] buffer, int index, int maxlength, bool isLastAtt=false)
	{
		if(false==isLastAtt)
		{
			isLengthOver(buffer, index, maxlength);
		}
		return HS_PK_HEADER.ReadUTF16Array(buffer, index, maxlength);
	}
	
	/// <summary>
	/// True when the read would pass the end. Example: length 10, index 8, size 4 gives 12 &gt; 10,
	/// so it is over; index 6 gives exactly 10 and passes.
	/// </summary>
	public static bool isLengthOver(byte[] buff, int index, int size)
	{
		if( buff.Length < index + size ) 
		{
			Debug.LogError("N_BitConverter Error OutOfIndex ");
			return true;
		}
		return false;
	}
}
