/*
 * Chat-block notice: a 4-byte block type followed by a 1-byte set flag, for 5 bytes in total. It
 * is receive-only, so WriteContent adds nothing.
 */
using System;
using System.Collections;

public class MPSC_CHAT_BLOCK : HS_PK_HEADER
{
    public enum BlockType
    {
        eCB_PLAYER		= 0x00000001,       //! 일반 플레이어
	    eCB_FINALTABLE	= 0x00000002,    //! 토니 파이널
	    eCB_ALLIN		= 0x00000004,      //! 핸드 미완료(올인중)이면 날림.	
    }    

    /// <summary>
    /// Read as a 4-byte uint despite the b prefix. The BlockType values are single bits, so each
    /// one can be tested with a mask.
    /// </summary>
    public uint bBlockType;       
    public byte bIsSet;
    public MPSC_CHAT_BLOCK() { }

    public override int ReadContent(byte[] buff, int index)
    {
        bBlockType = BitConverter.ToUInt32(buff, index);
        index += sizeof(uint);

        bIsSet = buff[index];
        index += sizeof(byte);            

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
