/*
 * Binary message classes for one slot game, each deriving from HS_PK_HEADER and overriding
 * ReadContent and WriteContent. The MPSC_ types decode fields from a byte buffer in a fixed order.
 * Each starts at the given index and returns the index just past the last byte it consumed, so a
 * caller can chain reads over one buffer. The MPCS_ types append their fields to an ArrayList in
 * order, and their ReadContent returns the index unchanged. Multi-byte values go through
 * System.BitConverter in the host's byte order, and nested records such as MS_SOCIAL_RESULTBOARD
 * and MS_SL83_BONUS_INFO consume their own bytes and hand back the new index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MPSC_SL83_RESULT_INFO	: HS_PK_HEADER
{
	public int			nSocialIndex = 0;
	/// <summary>
	/// A 5 by 3 symbol grid filled with the first index outer, so the first three bytes read land
	/// in [0,0], [0,1] and [0,2], and the next three start at [1,0].
	/// </summary>
	public byte[,]		bSymbols;
	public byte			bSpinMode		= 0;
	/// <summary>
	/// Holds exactly the 11 bytes ReadContent copies; the loop bound there is a literal 11, so
	/// resizing this array needs a matching change in the loop.
	/// </summary>
	public byte[]		bSymbol_Result	= new byte[11];

	public byte[,]		bMarkedSymbols;
	public byte[,]		bTensionSymbols;
	public byte[]		bTensionLine;	
	public byte			bBonusCount		= 0;
	public byte			bFreeSpin_Count	= 0;
	public byte			bFreeSpin_type;

	public long			n64GainMoney = 0;
	public uint			dwTableActionID = 0;
	
	public MPSC_SL83_RESULT_INFO()
	{
		bSymbols	= new byte[5, 3];
		bMarkedSymbols = new byte[5, 3];
		bTensionSymbols = new byte[5, 3];
		bTensionLine = new byte[5];

	}
	
	/// <summary>
	/// Wire layout is int social index, spin mode, 15 symbol bytes, 11 result bytes, 15 marked, 15
	/// tension, 5 tension-line bytes, three count/type bytes, a long and a uint. That is 81 bytes
	/// in all, so a call at index 0 returns 81. A shorter buffer makes the array indexing or
	/// BitConverter throw part way through.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		// GetBytes(x).Length is just the size of the type, 4 for an int, so index moves past the
		// value just read; later lines use the same idiom with 8 for long and 2 for ushort.
		nSocialIndex = System.BitConverter.ToInt32(buff, index); index += System.BitConverter.GetBytes(nSocialIndex).Length;
		bSpinMode = buff[index++];

		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				bSymbols[i, j] = buff[index++];
			}
		}

		for (int i = 0; i < 11; i++)
		{
			bSymbol_Result[i] = buff[index++];
		}

		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				bMarkedSymbols[i, j] = buff[index++];
			}
		}

		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				bTensionSymbols[i, j] = buff[index++];
			}
		}

		for (int i = 0; i < 5; i++)
		{
			bTensionLine[i] = buff[index++];
		}

		bBonusCount	   = buff[index++];
		bFreeSpin_Count	   = buff[index++];
		bFreeSpin_type	   = buff[index++];

		n64GainMoney = System.BitConverter.ToInt64(buff, index);	index += System.BitConverter.GetBytes(n64GainMoney).Length;
		dwTableActionID = System.BitConverter.ToUInt32(buff, index);	index += System.BitConverter.GetBytes(dwTableActionID).Length;
		
		return index;
	}
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
		
	}
	
}

public class MPCS_SL83_SELECT_REQ : HS_PK_HEADER
{
	public byte		bActionType = 0;
	public byte		bFreeSpinSet = 0;
	public uint		dwBetMoney = 0;
	public uint		dwTableActionID = 0;
	
	public MPCS_SL83_SELECT_REQ()
	{
	}
	
	public override int 	ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Appends 10 items: the two single bytes as boxed byte elements, then the 4-byte bet and
	/// action ID via AddRange, so every element added is one byte.
	/// </summary>
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
		buffer.Add(bActionType);
		buffer.Add(bFreeSpinSet);
		
		buffer.AddRange(System.BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
	}
}

public class MPSC_SL83_SOCIAL_INFO : HS_PK_HEADER
{
	public int			nSocialIndex;
	public long			n64TablePoint;
	public long[]		n64UserPoint;
	
	public MPSC_SL83_SOCIAL_INFO ()
	{
		nSocialIndex = 0;
		n64TablePoint = 0;
		n64UserPoint = new long[6];
	}
	
	/// <summary>
	/// Reads 4 + 8 + 6×8 = 60 bytes; the six user points fill the array created in the constructor,
	/// which is not reallocated here.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
			
		nSocialIndex = System.BitConverter.ToInt32(buff, index);		index += System.BitConverter.GetBytes(nSocialIndex).Length;
		n64TablePoint = System.BitConverter.ToInt64(buff, index);	index += System.BitConverter.GetBytes(n64TablePoint).Length;
		
		for (int i = 0; i < 6; i++)
		{
			n64UserPoint[i] = System.BitConverter.ToInt64(buff, index);	index += System.BitConverter.GetBytes(n64UserPoint[i]).Length;
		}

		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
		
	}
}

public class MPSC_SL83_POINT_TIME : HS_PK_HEADER
{
	public int			nSocialIndex;
	public ushort		wTime;
	
	public MPSC_SL83_POINT_TIME ()
	{
	}
	
	/// <summary>
	/// Six bytes: a 4-byte int, then a 2-byte ushort.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		nSocialIndex = System.BitConverter.ToInt32(buff, index);		index += System.BitConverter.GetBytes(nSocialIndex).Length;
		wTime 		 = System.BitConverter.ToUInt16(buff, index);	index += System.BitConverter.GetBytes(wTime).Length;
		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL83_POINT_PAYMENT : HS_PK_HEADER
{
	public int					nSocialIndex;
	public MS_SOCIAL_RESULTBOARD[]	rSResultBoard; 
	
	public MPSC_SL83_POINT_PAYMENT ()
	{
		rSResultBoard = new MS_SOCIAL_RESULTBOARD[6];
	}
	
	public override int 	ReadContent (byte[] buff, int index)
	{
		nSocialIndex = System.BitConverter.ToInt32(buff, index);		index += System.BitConverter.GetBytes(nSocialIndex).Length;
		
		// Each board is a new object whose ReadContents returns where the next one starts, so the
		// six boards sit back to back and their total size depends on that type.
		for (int i = 0; i < 6; i++)
		{
			rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
			index = rSResultBoard[i].ReadContents(buff, index);
		}
	
		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
	}
}





//BonusGame
public class MPCS_SL83_BONUS_INFO_REQ : HS_PK_HEADER
{
	public byte		bFreeSpinType;
	public byte		bRetry;
	
	public MPCS_SL83_BONUS_INFO_REQ ()
	{
	}
	
	public override int 	ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Two bytes, free-spin type then retry flag, in that order.
	/// </summary>
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
		buffer.Add(bFreeSpinType);
		buffer.Add(bRetry);
	}
}


public class MPSC_SL83_BONUS_CHECK : HS_PK_HEADER
{
	public MS_SL83_BONUS_INFO		bonusInfo;
	
	public MPSC_SL83_BONUS_CHECK ()
	{
		// Created once here; every ReadContent call reads into this same instance.
		bonusInfo = new MS_SL83_BONUS_INFO();
	}
	
	public override int 	ReadContent (byte[] buff, int index)
	{
		index = bonusInfo.ReadContents(buff, index);
		return index;
	}

	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
	}	
}


public class MPSC_SL83_BONUS_RESULT : HS_PK_HEADER
{
	public MS_SL83_BONUS_INFO		bonusInfo;

	public MPSC_SL83_BONUS_RESULT ()
	{
		bonusInfo = new MS_SL83_BONUS_INFO();
	}
	
	/// <summary>
	/// Same body as MPSC_SL83_BONUS_CHECK: the whole payload is one MS_SL83_BONUS_INFO.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		index = bonusInfo.ReadContents(buff, index);
		return index;
	}

	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
	}	
}
