/*
 * Packet classes for the SL86 social, point-timer, payment and bonus messages, all deriving from
 * HS_PK_HEADER. Each server-to-client type decodes a byte buffer in ReadContent from the offset it
 * is given and returns the offset just past its last byte. Nested records such as result boards
 * and bonus info receive that running offset through their own ReadContents, so the caller can
 * chain reads. The single client-to-server request writes one selection byte and reads nothing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Runtime.InteropServices;

public class MPSC_SL86_SOCIAL_INFO : HS_PK_HEADER
{
    public int nSocialIndex;           //소셜 테이블 인덱스
	public long n64TablePoint;           //테이블 포인트
	public long[] n64UserPoint = new long[6];   //각 유저의 포인트

    public MPSC_SL86_SOCIAL_INFO()
    {
    }

    ///MPSC_SL86_SOCIAL_INFO========================
    public override int ReadContent( byte[] buff, int index )
    {
        // Consumes 60 bytes: a 4-byte social index, an 8-byte table point and six 8-byte user
        // points, so a read starting at offset 10 returns 70; the user-point array is allocated
        // once and overwritten in place on each call.
        nSocialIndex = BitConverter.ToInt32( buff, index );
        index += System.Runtime.InteropServices.Marshal.SizeOf( nSocialIndex );
        n64TablePoint = BitConverter.ToInt64(buff, index);
        index += sizeof(long);
        for (int i = 0; i < 6; i++)
        {
            n64UserPoint[i] = BitConverter.ToInt64( buff, index );
            index += sizeof( long );
        }
        return index ;
    }

    public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL86_SOCIAL_INFO========================
}

public class MPSC_SL86_POINT_TIME : HS_PK_HEADER
{
	public int nSocialIndex;        //소셜 테이블 인덱스
	public ushort wTime;              //제한시간(초)
    
	public MPSC_SL86_POINT_TIME()
	{
	}
	
	///MPSC_SL86_POINT_TIME========================
	public override int ReadContent( byte[] buff, int index )
	{		
		// Consumes 6 bytes: a 4-byte index, then a 2-byte unsigned time, so wTime can range from 0
		// to 65535.
		nSocialIndex = BitConverter.ToInt32( buff, index );
		index += System.Runtime.InteropServices.Marshal.SizeOf( nSocialIndex );
        wTime = BitConverter.ToUInt16(buff, index);
        index += sizeof(ushort);
	
        return index ;
    }

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL86_POINT_TIME========================
}

public class MPSC_SL86_POINT_PAYMENT : HS_PK_HEADER
{
	public int nSocialIndex;        //소셜 테이블 인덱스
	
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[6];    //소셜테이블별 결과 정보
    
	public MPSC_SL86_POINT_PAYMENT()
	{
	}
	
	///Social_Result========================
	public override int ReadContent( byte[] buff, int index )
	{		
	    // The index is followed by six result boards back to back; each board is a new object
	    // whose ReadContents returns where the next one starts, so the total length depends on
	    // that record's layout.
	    nSocialIndex = BitConverter.ToInt32 (buff, index );
	    index += System.Runtime.InteropServices.Marshal.SizeOf( nSocialIndex );
        
		for (int i = 0; i < 6; i++)
		{			
            rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
			index = rSResultBoard[i].ReadContents(buff, index);
		}
        
		return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///Social_Result========================
}

public class MPSC_SL86_BONUS_CHECK : HS_PK_HEADER
{
    /// <summary>
    /// Created once with the packet and reused by every ReadContent call rather than replaced,
    /// unlike the result boards above, which are reallocated on each read.
    /// </summary>
    public MS_SL86_BONUS_INFO bonusInfo = new MS_SL86_BONUS_INFO();

    public MPSC_SL86_BONUS_CHECK()
    {
    }

    ///Bonus_Check========================
    public override int ReadContent(byte[] buff, int index)
    {
        // All decoding is delegated, so the bytes consumed are whatever
        // MS_SL86_BONUS_INFO.ReadContents reads.
        index = bonusInfo.ReadContents(buff, index);

        return index;
    }

    public override void WriteContent( System.Collections.ArrayList buffer )
    {
    }
    ///Bonus_Check========================
}

public class MPCS_SL86_BONUS_INFO_REQ : HS_PK_HEADER
{
    public byte bSelectType;

    public MPCS_SL86_BONUS_INFO_REQ()
    {
    }

    /// <summary>
    /// Request-only packet: nothing is parsed, and the offset comes back unchanged.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        // The whole payload is this one byte; Add stores it as a single boxed element of the
        // ArrayList.
        buffer.Add(bSelectType);
    }
}

public class MPSC_SL86_BONUS_INFO : HS_PK_HEADER
{
    public MS_SL86_BONUS_INFO bonusInfo = new MS_SL86_BONUS_INFO();

    public MPSC_SL86_BONUS_INFO()
    {
    }

    ///Bonus_Info========================
    public override int ReadContent(byte[] buff, int index)
    {
        index = bonusInfo.ReadContents(buff, index);

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
    }
    ///Bonus_Info========================
}
