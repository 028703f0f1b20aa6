/*
 * Constants and buffer readers for a table game, in which state, target and flag values are bit
 * masks while button codes are plain integers. Each reader takes a buffer and a start offset and
 * returns the offset after its fields. PCard, Select and StageData are plain holders with no
 * reader.
 */
using System;
public class FPDefineSB
{
    public const int SB_MAX_SEAT = 6;
    public const int SB_MAX_PCARD = 3;
    public const int SB_CARD_DECK = 6;
    public const int SB_CHECK_SHUFFLE = 6;
    public const int SB_MAX_LOG = 15;
    public const int SB_TIMEOUT_COUNT = 11;
    public const int SB_BET_DELAY_TIME = 3;
    public const int SB_MAX_BET_TABLE = 5;

    public const int SB_STATE_NONE = 0;
    /// <summary>
    /// States are distinct bits, so they can be combined and tested with AND.
    /// </summary>
    public const int SB_STATE_START_TIME = 1;
    public const int SB_STATE_BET_TIME = 2;
    public const int SB_STATE_DICE = 4;
    public const int SB_STATE_END = 8;

    /// <summary>
    /// Button codes run from 1 to 7 as plain integers, not bits, so compare them with == rather
    /// than masking.
    /// </summary>
    public const int SB_BTN_BET1 = 1;
    public const int SB_BTN_BET2 = 2;
    public const int SB_BTN_BET3 = 3;
    public const int SB_BTN_BET4 = 4;
    public const int SB_BTN_BET5 = 5;
    public const int SB_BTN_REBET = 6;
    public const int SB_BTN_TIMEOUT = 7;

    /// <summary>
    /// Targets are distinct bits from 0x01 to 0x20, so several can share one mask.
    /// </summary>
    public const int SB_TARGET_NONE = 0x00;
    public const int SB_TARGET_TIE = 0x01;
    public const int SB_TARGET_BANKER = 0x02;
    public const int SB_TARGET_PLAYER = 0x04;
    public const int SB_TARGET_BANKER_PAIR = 0x08;
    public const int SB_TARGET_PLAYER_PAIR = 0x10;
    public const int SB_TARGET_SAMECARD = 0x20;

    public const int SB_4CARD_ANI_TIME = 15;
    public const int SB_5CARD_ANI_TIME = 17;
    public const int SB_6CARD_ANI_TIME = 19;
    public const int SB_SHUFFLE_ANI_TIME = 5;
    public const int SB_BET_TIME = 15;

    /// <summary>
    /// 2 + 4 = 6, the OR of the two bits, so state &amp; SBG_STATE_PLAYING is nonzero in either
    /// state.
    /// </summary>
    public const int SBG_STATE_PLAYING = (SB_STATE_BET_TIME + SB_STATE_DICE);

    public const int SB_FLAGS_NONE = (0x00);
    public const int SB_FLAGS_ALLIN = (0x01);
    public const int SB_FLAGS_SELECT = (0x02);
    public const int SB_FLAGS_CONNECT = (0x04);

    public const int MD_RSB_HI_VERSION = 1;
    public const int MD_RSB_LO_VERSION = 207;
}
public class HGS_SB_DiceHistory
{
    public byte[] bDice = new byte[FPDefineSB.SB_MAX_PCARD];

    public HGS_SB_DiceHistory()
    {
    }
    /// <summary>
    /// Copies exactly 3 bytes and returns index + 3.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        for (int i = 0; i < FPDefineSB.SB_MAX_PCARD; ++i)
        {
            bDice[i] = buff[index];
            index += 1;
        }

        return index;
    }
}
public class HGS_SB_PCard
{
    public byte bCount;
    public byte[] bCard = new byte[FPDefineSB.SB_MAX_PCARD];

    public HGS_SB_PCard()
    {
    }
}
public class HGS_SB_Select
{
    public uint dwBtnFlags;

    public HGS_SB_Select()
    {
    }
}

public class HGS_SB_SOCIALBOARD
{
    public byte bRank = 0;
    public int nUserNo = 0;
    public long n64SocialPoint = 0;
    public string osNickName = string.Empty;

    public HGS_SB_SOCIALBOARD()
    {
    }
    /// <summary>
    /// Reads 46 bytes in this order: rank (1), user number (4), a fixed 33-byte nickname field,
    /// then point (8). The nickname comes before the point in the buffer even though its field is
    /// declared after it, and index moves by 33 whatever text is read. The method is virtual, so a
    /// subclass can read extra fields after these.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
    {
        bRank = buff[index];
        index += 1;
        nUserNo = BitConverter.ToInt32(buff, index);
        index += 4;
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);
        index += 33;
        n64SocialPoint = BitConverter.ToInt64(buff, index);
        index += 8;

        return index;
    }
}
public class HGS_SB_SOCIAL_RESULTBOARD
{
    public byte bRank = 0;
    public int nUserNo = 0;
    public long n64SocialPoint = 0;
    public long n64Reward = 0;
    public string osNickName = string.Empty;

    public HGS_SB_SOCIAL_RESULTBOARD()
    {
    }
    /// <summary>
    /// Uses the same 46-byte prefix as HGS_SB_SOCIALBOARD, then an 8-byte reward, 54 bytes in all.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
    {
        bRank = buff[index];
        index += 1;
        nUserNo = BitConverter.ToInt32(buff, index);
        index += 4;
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);
        index += 33;
        n64SocialPoint = BitConverter.ToInt64(buff, index);
        index += 8;
        n64Reward = BitConverter.ToInt64(buff, index);
        index += 8;

        return index;
    }
}
public class SB_StageData
{
    public byte bState = FPDefineSB.SB_STATE_NONE;
    public uint dwTableState = 0;
    public long n64StartAccount;
    public long n64PayTotal;
    public long n64Rake;
    /// <summary>
    /// Fixed at 35 slots, independent of the constants above.
    /// </summary>
    public byte[] bWinBetPlace = new byte[35];

    public SB_StageData()
    {
    }
}
