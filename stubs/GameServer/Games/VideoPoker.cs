// Stand-in of the game's game server: video poker's table (game type 15), as VideoPokerManager's handlers read it.
using System;
using System.Collections.Generic;
using System.Linq;
using V = FPPacketVP;
using F = FPPacket;

namespace GameServer.Games
{
    // The player in seat 1 (seat 0 is the dealer's), the other seats empty. On entry the seat, the
    // table info and the stand-by; a round: the bet (chip times hands, taken from the chips), five
    // cards from a shuffled deck, the player's holds, then each hand's five cards (the held ones,
    // the others drawn from its own deck) with no hand named and nothing won, and the stage's end.
    // Nothing is won, so the double-up (table state 3) is never offered.
    public sealed class VideoPoker : TableGame
    {
        public override int[] GameTypes => new[] { 15 };

        const int Cards = FPDefineVP.VP_TABLE_CARD_SIZE;
        // The table's states as the client reads them: 3 would offer the double-up, 4 play it.
        const uint Standby = 1, Dealt = 2;
        // The four bet chips are the table's minimum bet times these; the hands are the client's own (1, 3, 5, 10).
        static readonly long[] ChipTimes = { 1, 2, 5, 10 };

        long[] m_Chips;
        byte[] m_Cards = new byte[Cards];
        List<byte> m_Deck;
        int m_Hands;

        public override void OnEnter(Link link)
        {
            int step = Step(link);
            m_Chips = ChipTimes.Select(t => t * MinBet(link)).ToArray();
            Account a = link.Account;
            MySeat = 1;
            link.Send(F.HPD_PLAY, F.MPSC_SEAT_DOWN3_TAG, b => Seat(b.U8(MySeat), a), "seat " + MySeat);
            // All the chips into play; no bet step asks for a level.
            link.Send(V.HPD_VP, V.MPSC_VP_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).U8(MySeat).I64(0).I64(a.Chips).U8(step);
                foreach (long c in m_Chips) b.I64(c);
                b.I64(MinBet(link)).I64(m_Chips.Last());
                for (int i = 0; i < 3 * (int)SL_RULE.CHIP_MAX; i++) b.U32(0);
                for (int i = 0; i < FPDefineVP.VP_MAX_SEAT; i++) Seat(b, i == MySeat ? a : null).U8(0);
                b.I32(1).U16(600).U16(600).I64(0);
            }, "step " + step + ", chips " + string.Join("/", m_Chips));
            link.Send(V.HPD_VP, V.MPSC_VP_STANDBY_TAG, b => b.U32(Standby), "stand-by");
        }

        public override bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != V.HPD_VP) return false;
            Account a = link.Account;
            switch (p.LWord)
            {
                case V.MPCS_VP_BET_TAG:
                {
                    var q = p.Read(r => new MPCS_VP_BET { bBetChipIndex = r.U8(), bPlayModeHand = r.U8() });
                    m_Hands = Math.Max(1, (int)q.bPlayModeHand);
                    long bet = m_Chips[Math.Clamp((int)q.bBetChipIndex, 0, m_Chips.Length - 1)] * m_Hands;
                    Take(link, bet);
                    p.Note = " " + m_Hands + " hands, bet " + bet + ", chips " + a.Chips;
                    // The client shows card c as sprite c + 1 (VideoPokerManager.changeCardSpr): 0..51.
                    m_Deck = Deck().Select(c => (byte)(c - 1)).ToList();
                    m_Cards = m_Deck.Take(Cards).ToArray();
                    // No card is held for the player.
                    link.Send(V.HPD_VP, V.MPSC_VP_DEAL_TAG, b => b.Raw(m_Cards).Raw(new byte[Cards]).U8(0).U32(Dealt).I64(a.Chips), "cards " + string.Join(",", m_Cards));
                    return true;
                }
                case V.MPCS_VP_HOLD_AND_DRAW_TAG:
                {
                    var q = p.Read(r => new MPCS_VP_HOLD_AND_DRAW { bHoldSelect = Enumerable.Range(0, Cards).Select(i => r.U8()).ToArray() });
                    p.Note = " holds " + string.Join("", q.bHoldSelect) + (m_Deck == null ? " (no hand dealt)" : "");
                    if (m_Deck == null) return true;
                    // Each hand keeps the held cards and draws the others from the rest of its own deck.
                    byte[][] hands = Enumerable.Range(0, m_Hands).Select(h =>
                    {
                        var rest = new Queue<byte>(m_Deck.Skip(Cards).OrderBy(c => Random.Shared.Next()));
                        return Enumerable.Range(0, Cards).Select(i => q.bHoldSelect[i] == 1 ? m_Cards[i] : rest.Dequeue()).ToArray();
                    }).ToArray();
                    link.Send(V.HPD_VP, V.MPSC_VP_RESULT_TAG, b =>
                    {
                        b.I64(0).U8(m_Hands).U32(Standby).I64(a.Chips);
                        foreach (byte[] h in hands) b.Raw(h).Raw(new byte[Cards]).U8((int)MPSC_VP_RESULT.E_HAND_TYPE.INVALID_HAND).I64(0);
                    }, string.Join(" ", hands.Select(h => "[" + string.Join(",", h) + "]")) + ", won 0");
                    link.Send(F.HPD_PLAY, F.MPSC_STAGE_CLEAR_TAG, null, "stage end");
                    m_Deck = null;
                    return true;
                }
            }
            return false;
        }
    }
}
