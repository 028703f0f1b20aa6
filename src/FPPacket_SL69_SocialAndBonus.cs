/*
 * Decodes SL69 social and bonus packets sent by the server, and encodes the client's bonus
 * requests; every class derives from HS_PK_HEADER. Each decoder reads fixed-width fields from a
 * byte array starting at a given offset. It returns the offset just past the last byte it read, so
 * reads can be chained, and its WriteContent appends nothing. Request classes work the other way
 * round: ReadContent returns the offset unchanged, and WriteContent appends their fields to an
 * ArrayList in wire order.
 */
using System;

public class MPSC_SL69_SOCIAL_INFO : HS_PK_HEADER
{
	public int nSocialIndex;	// 이번사회이벤트게임에서 발생시킨 이벤트게임index 없으면 0리턴
	public long n64TablePoint;
	public long[] n64UserPoint = new long[12];

	public MPSC_SL69_SOCIAL_INFO()
	{

	}

	public override int ReadContent (byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += 8;
		// Twelve 8-byte points follow the 12-byte head, so the whole body spans 4 + 8 + 96 = 108
		// bytes from the starting index.
		for(int i=0; i<12; i++) {
			n64UserPoint[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}
		return index;
	}

	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}

}

public class MPSC_SL69_POINT_PAYMENT : HS_PK_HEADER
{
	public int nSocialIndex;
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[12];
	
	public MPSC_SL69_POINT_PAYMENT()
	{
	}
	
	public override int ReadContent (byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		for(int i = 0; i < 12; i++)
		{
			// Each slot gets a new record here because the array starts out holding 12 nulls. The
			// nested reader returns the offset where the next record begins.
			rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
			index = rSResultBoard[i].ReadContents(buff, index);
		}
		return index;
	}
	
	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
	
}
public class MPCS_SL69_BONUS_INFO_REQ : HS_PK_HEADER
{
	
	public MPCS_SL69_BONUS_INFO_REQ ()
	{
		
	}
	
	/* Client Packet Function */
	public override int ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public	class MPSC_SL69_BONUS_INFO : HS_PK_HEADER
{
	public	byte [,] bSymbols = new byte[5, 12];
	
	
	public	MPSC_SL69_BONUS_INFO ()
	{
		
	}
	
	public	override int ReadContent (byte[] buff, int index)
	{
		// This is a row-major read of 60 single bytes: bSymbols[i, j] comes from index + i*12 + j,
		// so [1, 0] is read at offset 12.
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 12; j++) {
				this.bSymbols [i, j] = buff [index];
				index++;
			}
		}
		return index;
	}
	
	public	override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPCS_SL69_BONUS_PICK_REQ : HS_PK_HEADER
{
	
	public byte bRow;
	public byte bColumn;
	public uint dwTableActionID;
	public MPCS_SL69_BONUS_PICK_REQ ()
	{
		
	}
	
	/* Client Packet Function */
	public override int ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	public override void WriteContent (System.Collections.ArrayList buffer)
	{
		
		// Six bytes in all: the row byte, the column byte, then the 4-byte action ID in
		// BitConverter's native byte order.
		buffer.Add(bRow);
		buffer.Add(bColumn);
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}

public class MPCS_SL69_BONUS_RESULT_REQ : HS_PK_HEADER
{
	public uint dwTableActionID;
	
	public MPCS_SL69_BONUS_RESULT_REQ ()
	{
		
	}
	
	/* Client Packet Function */
	public override int ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	public override void WriteContent (System.Collections.ArrayList buffer)
	{
		// The body is just the 4-byte action ID.
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}
