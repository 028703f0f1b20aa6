/*
 * Receive-only stage notice: a 4-byte stage number, a signed dealer seat byte and a 4-byte seated
 * mark, giving 9 packed bytes.
 */
using System;
using System.Collections;

public class MPSC_STAGE_INFO : HS_PK_HEADER
{
    public uint dwStageNo;	//	! 스테이지 번호(홀족보 번호)
    public sbyte cDealerSeat;   // 딜러 위치(배팅 순서 구하기 위해)
    public uint dwSeatedMark;   // 착석 표시

    public MPSC_STAGE_INFO() {}

    public override int ReadContent(byte[] buff, int index)
    {
        dwStageNo = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);
        cDealerSeat = (sbyte)buff[index];
        index += sizeof(byte);

        // This value sits at index + 5, straight after the dealer byte, with no padding.
        dwSeatedMark = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
