// Stand-in of the game's game server: baccarat's table (game type 51): the bets taken, the cards dealt from a shuffled deck, the winner counted from them, nothing paid.
using System;
using System.Linq;
using B = FPPacketBC;

namespace GameServer.Games
{
    public sealed class Baccarat : TableGame
    {
        public override int[] GameTypes => new[] { 51 };

        const int BetSeconds = 15;
        // The user's bets this round and last round (for a rebet), by place (player, banker, tie, player pair, banker pair).
        long[] m_Bets = new long[5], m_Last = new long[5];

        // The table's option (stakes, chips, bet time) and its state: no stage yet, every seat empty.
        public override void OnEnter(Link link)
        {
            link.Send(B.HPD_BC, B.MPSC_BC_TABLE_OPTION_TAG, b =>
            {
                b.U8(12).U8(51).U8(0).I64(MinBet(link)).I64(MaxBet(link));
                foreach (long c in Chips(link)) b.I64(c);
                b.U16(0).U32(0).U8(BetSeconds).U8(3);
            }, "bets " + MinBet(link) + " to " + MaxBet(link));
            link.Send(B.HPD_BC, B.MPSC_BC_TABLE_INFO2_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I32(0).U32(Stage).U8(Math.Clamp((int)link.Connect.wBlindOptionNo, 1, 4)).U8(0xFF)
                 .I64(link.Account.Chips).I64(0).U16(0).U8(0).U32(0);
                Seats(b, link.Account, 12).Raw(0x80, 0x80, 0x80, 0x80, 0x80, 0x80).Raw(new byte[12 * 5 * 8]).Raw(new byte[12]).U8(0xFF).Raw(new byte[64]);
            }, "chips " + link.Account.Chips);
        }

        public override bool OnRequest(Link link, Packet p)
        {
            if (IsSitDown(p))
            {
                SitDown(link, p, true);
                Open(link);
            }
            else if (p.HWord == B.HPD_BC && p.LWord == B.MPCS_BC_SELECT_RES_TAG)
            {
                var q = p.Read(r => new MPCS_BC_SELECT_RES { dwTableActionID = r.U32(), wMoneyType = r.U16(), wBetTarget = r.U16(), wBetAmount = r.U16() });
                if ((q.wMoneyType & 256) != 0)
                {
                    p.Note = " (betting over)";
                    Deal(link);
                }
                else Bet(link, p, q);
            }
            else if (IsStageEnd(p))
            {
                ReadStageEnd(p);
                m_Last = m_Bets;
                m_Bets = new long[5];
                Open(link);
            }
            else return false;
            return true;
        }

        // A stage: betting time (state 2), the seat's rebet amounts, the timer.
        void Open(Link link)
        {
            OpenStage(link);
            State(link, 1);
            State(link, 2);
            link.Send(B.HPD_BC, B.MPSC_BC_SELECT_REQ_TAG, b => { b.U8(MySeat).U32(ActionId); foreach (long v in m_Last) b.I64(v); }, "bet time, action " + ActionId);
            Timer(link, 1, BetSeconds);
        }

        // A bet: chips of one kind (1, 2, 4, 8, 16: the table's five chips) on one place (1, 2, 4,
        // 8, 16), or the last round's bets again (64), or this round's doubled (128).
        void Bet(Link link, Packet p, MPCS_BC_SELECT_RES q)
        {
            long[] before = (long[])m_Bets.Clone();
            if (q.wMoneyType == 64) m_Bets = m_Bets.Zip(m_Last, (a, b) => a + b).ToArray();
            else if (q.wMoneyType == 128) m_Bets = m_Bets.Select(v => 2 * v).ToArray();
            else m_Bets[Bit(q.wBetTarget)] += q.wBetAmount * Chips(link)[Bit(q.wMoneyType)];
            long taken = m_Bets.Sum() - before.Sum();
            Take(link, taken);
            p.Note = " took " + taken + ", chips " + link.Account.Chips;
            if (q.wMoneyType == 64 || q.wMoneyType == 128)
                link.Send(B.HPD_BC, B.MPSC_BC_OTHERREBET_INFO_TAG, b => { b.U8(MySeat); foreach (long v in AsRead(m_Bets)) b.I64(v); b.I64(link.Account.Chips); });
            else
                link.Send(B.HPD_BC, B.MPSC_BC_OTHERBETTING_INFO_TAG, b => b.U8(MySeat).U16(q.wMoneyType).U16(q.wBetTarget).U16(q.wBetAmount).I64(link.Account.Chips));
        }

        // A seat's bets in the order BCGameManager reads them from a result or a rebet: tie, banker, player, banker pair, player pair.
        static long[] AsRead(long[] b) => new[] { b[2], b[1], b[0], b[4], b[3] };

        static int Bit(int v) => Math.Clamp(System.Numerics.BitOperations.Log2((uint)Math.Max(v, 1)), 0, 4);

        // Betting closed: the bets as taken, the cards (a third card or none, 0x80, at random), the
        // result from them as BC5Result counts a hand (tie 1, banker 2, player 4, as the history reads
        // them; a pair in the first two cards adds 16 for the player's, 8 for the banker's), nothing
        // won (the seat's balance, as BCGameManager sets it, its chips), and the stage's end.
        void Deal(Link link)
        {
            link.Send(B.HPD_BC, B.MPSC_BC_SELECT_RESULT_TAG, b =>
            {
                for (int s = 0; s < 12; s++) foreach (long v in AsRead(m_Bets)) b.I64(s == MySeat ? v : 0);
                for (int s = 0; s < 12; s++) b.I64(s == MySeat ? link.Account.Chips : 0);
            }, "bets " + string.Join(",", m_Bets));
            State(link, 4);
            byte[] deck = Deck();
            byte[] banker = { deck[0], deck[1], Random.Shared.Next(2) == 0 ? (byte)0x80 : deck[2] };
            byte[] player = { deck[3], deck[4], Random.Shared.Next(2) == 0 ? (byte)0x80 : deck[5] };
            int p = Points(player), k = Points(banker);
            int winner = (p > k ? 4 : p < k ? 2 : 1) | (player[0] % 13 == player[1] % 13 ? 16 : 0) | (banker[0] % 13 == banker[1] % 13 ? 8 : 0);
            link.Send(B.HPD_BC, B.MPSC_BC_CARDDEAL_INFO_TAG, b => b.Raw(banker).Raw(player).U8(winner),
                "banker " + string.Join(",", banker) + " player " + string.Join(",", player) + " result " + winner);
            link.Send(B.HPD_BC, B.MPSC_BC_RESULT_INFO_TAG, b => { for (int s = 0; s < 12; s++) b.I64(s == MySeat ? link.Account.Chips : 0); b.Raw(new byte[12 * 8]).Raw(new byte[12 * 5]).Raw(new byte[12]).U8(0xFF); }, "nothing won");
            State(link, 8);
            EndStage(link);
        }

        // A hand's points: aces to nines their rank, tens and faces none, the total's last digit.
        static int Points(byte[] hand) => hand.Where(c => c != 0x80).Sum(c => c % 13 < 10 ? c % 13 : 0) % 10;
    }
}
