/*
 * Extends the shared seat and social-board records with a trailing jackpot-count byte, and decodes
 * a fixed-size result of cards, selections, hand and win.
 */
using System;
using System.Collections;

public class MS_VP_SEAT_DATA : MS_SeatData {
    public byte bJackpotCount;
    public MS_VP_SEAT_DATA () {}
    /// <summary>
    /// Declared with new, not override, so a call through an MS_SeatData reference runs the base
    /// reader and skips the extra byte.
    /// </summary>
    public new int	ReadContents(byte[] buff, int index) {
        index = base.ReadContents (buff, index);
        bJackpotCount = buff[index]; index += MS_PK_HEADER.SIZE_BYTE;
        return	index;
    }
}

public class VP_SOCIALBOARD : MS_SOCIALBOARD2 {
    public byte bJackpotCount;
    public VP_SOCIALBOARD () {}
    /// <summary>
    /// Same hiding as MS_VP_SEAT_DATA: the jackpot byte is read only when the variable's type is
    /// VP_SOCIALBOARD.
    /// </summary>
    public new int	ReadContents(byte[] buff, int index) {
        index = base.ReadContents (buff, index);
        bJackpotCount = buff[index]; index += MS_PK_HEADER.SIZE_BYTE;
        return	index;
    }
}

public class VP_RESULT {
    public byte[] bResultCards = new byte[5];
    public byte[] bHandSCardsSelect = new byte[5];
    public byte	  bHands;
    public long	  n64Win;

    public VP_RESULT () {}

    /// <summary>
    /// From index 0, the cards fill bytes 0 to 4, the selections 5 to 9, bHands is byte 10, and
    /// n64Win is read from byte 11.
    /// </summary>
    public int	ReadContents(byte[] buff, int index) {
        for(int i = 0; i < 5; ++i) {
            bResultCards[i]			= buff[index++];
        }
        for(int i = 0; i < 5; ++i) {
            bHandSCardsSelect[i]	= buff[index++];
        }
        bHands		= buff[index++];
        n64Win		= BitConverter.ToInt64(buff, index); index += MS_PK_HEADER.SIZE_LONG;
        return	index;
    }
    public void WriteContent(ArrayList buffer) { }
}
