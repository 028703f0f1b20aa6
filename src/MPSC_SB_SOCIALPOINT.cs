/*
 * Reads social scoring messages whose per-seat boards parse themselves. Each board is created
 * fresh, reads from the shared index and returns where the next field begins, so the total length
 * depends on those board types.
 */
using UnityEngine;
using System.Collections;
using System;
//소셜 배팅 결과
public class MPSC_SB_SOCIALPOINT : HS_PK_HEADER {
    public long n64TotialSocialPoint;//소셜 전체 점수
    public HGS_SB_SOCIALBOARD[] rSocialBoard = new HGS_SB_SOCIALBOARD[(int)SB_RULE.SEAT_MAX];

    public MPSC_SB_SOCIALPOINT() { }

    public override int ReadContent(byte[] buff, int index)
    {
        // An eight-byte total comes before the SEAT_MAX boards.
        n64TotialSocialPoint = BitConverter.ToInt64(buff, index);
        index += sizeof(long);
        for (int d = 0; d < (int)SB_RULE.SEAT_MAX; d++)
        {
            rSocialBoard[d] = new HGS_SB_SOCIALBOARD();
            index = rSocialBoard[d].ReadContents(buff, index);
        }
        return index;
    }

	public override void WriteContent(ArrayList buffer)
    {
    }
};
/// <summary>
/// The social result's payment, built by FPPacketSB.CreateHeader for MPSC_SB_SOCIALREWARD_TAG.
/// </summary>
public class MPSC_SB_SOCIALREWARD : HS_PK_HEADER {
    public HGS_SB_SOCIAL_RESULTBOARD[] rSRBoard = new HGS_SB_SOCIAL_RESULTBOARD[(int)SB_RULE.SEAT_MAX];
    public MPSC_SB_SOCIALREWARD() { }

    /// <summary>
    /// Unlike the point message above, this one has no leading total, so the boards start right at
    /// the given index.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        for (int d = 0; d < (int)SB_RULE.SEAT_MAX; d++)
        {
            rSRBoard[d] = new HGS_SB_SOCIAL_RESULTBOARD();
            index = rSRBoard[d].ReadContents(buff, index);
        }
        return index;
    }

	public override void WriteContent(ArrayList buffer)
    {
    }
};
