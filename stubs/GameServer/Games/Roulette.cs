// Stand-in of the game's game server: roulette's table (game type 14): the bets taken, the wheel's number drawn at random and the areas it marks, nothing paid.
using System;
using System.Collections.Generic;
using System.Linq;
using R = FPPacketRL;

namespace GameServer.Games
{
    public sealed class Roulette : TableGame
    {
        public override int[] GameTypes => new[] { 14 };

        const int BetSeconds = 15;
        // The user's bets this stage and the last (MS_BET_INFO: type, number, chips, chip kind); whether betting is open.
        List<MS_BET_INFO> m_Bets = new List<MS_BET_INFO>(), m_Last = new List<MS_BET_INFO>();
        bool m_Open;

        // The table's option (stakes, chips, bet time) and its state: no stage yet (1), six empty seats.
        public override void OnEnter(Link link)
        {
            link.Send(R.HPD_RL, R.MPSC_RL_TABLE_OPTION_TAG, b =>
            {
                b.U8(6).U8(14).I64(MinBet(link)).I64(MaxBet(link));
                foreach (long c in Chips(link)) b.I64(c);
                b.U16(0).U32(0).U8(BetSeconds).U8(3).U8(5).U8(5);
            }, "bets " + MinBet(link) + " to " + MaxBet(link));
            link.Send(R.HPD_RL, R.MPSC_RL_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I32(0).U32(Stage).U8(Math.Clamp((int)link.Connect.wBlindOptionNo, 1, 4)).U8(0xFF)
                 .I64(link.Account.Chips).I64(0).U16(0).U8(0).U32(1);
                Seats(b, link.Account, 6).Raw(new byte[6]).U8(0xFF);
                Seat(b.I32(0).U8(0).Raw(new byte[6 + 7]).U8(0xFF), null).I64(0).Raw(new byte[100]);
            }, "chips " + link.Account.Chips);
        }

        public override bool OnRequest(Link link, Packet p)
        {
            if (IsSitDown(p))
            {
                SitDown(link, p, true);
                Open(link);
            }
            else if (p.HWord == R.HPD_RL && p.LWord == R.MPCS_RL_SELECT_RES_TAG)
            {
                var q = p.Read(r => new MPCS_RL_SELECT_RES
                {
                    dwTableActionID = r.U32(),
                    rBetInfo = new MS_BET_INFO { bBetType = r.U8(), bTargetNum = r.U8(), bChipAmount = r.U8(), bChipType = r.U8() },
                });
                Select(link, p, q.rBetInfo);
            }
            else if (IsStageEnd(p))
            {
                ReadStageEnd(p);
                m_Last = m_Bets;
                m_Bets = new List<MS_BET_INFO>();
                Open(link);
            }
            else return false;
            return true;
        }

        // A stage: betting time (state 4), last stage's bets to repeat, the timer.
        void Open(Link link)
        {
            OpenStage(link);
            State(link, 4);
            link.Send(R.HPD_RL, R.MPSC_RL_SELECT_REQ_TAG, b => { b.U32(ActionId).U8(m_Last.Count); foreach (var i in m_Last) Info(b, i); }, "bet time, action " + ActionId);
            Timer(link, 1, BetSeconds);
            m_Open = true;
        }

        static Body Info(Body b, MS_BET_INFO i) => b.U8(i.bBetType).U8(i.bTargetNum).U8(i.bChipAmount).U8(i.bChipType);

        // Chip kinds 1 to 5: a bet of that chip; 6: the bets again (doubled) or the last stage's;
        // 7: the user is ready (the timer stops); 8: the bet time is over.
        void Select(Link link, Packet p, MS_BET_INFO bet)
        {
            long[] chips = Chips(link);
            long Sum(IEnumerable<MS_BET_INFO> bets) => bets.Sum(i => i.bChipAmount * chips[Math.Clamp(i.bChipType - 1, 0, 4)]);
            if (bet.bChipType >= 1 && bet.bChipType <= 5 || bet.bChipType == 6)
            {
                var more = bet.bChipType == 6 ? (m_Bets.Count > 0 ? m_Bets.ToList() : m_Last) : new List<MS_BET_INFO> { bet };
                long taken = Sum(more);
                m_Bets.AddRange(more);
                Take(link, taken);
                p.Note = " took " + taken + " (type " + bet.bBetType + " number " + bet.bTargetNum + "), chips " + link.Account.Chips;
            }
            else if (bet.bChipType == 7)
            {
                p.Note = " ready";
                Timer(link, 0, 0);
            }
            else if (bet.bChipType == 8 && m_Open)
            {
                p.Note = " (betting over)";
                m_Open = false;
                Spin(link);
            }
        }

        // The wheel: a number drawn at random (1 to 36, 50 for 0, 51 for 00) and the areas it marks,
        // in RLGameBoard.showWinAreas' order: the number, its column (k for k, k+3, ...), dozen,
        // high or low, even or odd and colour (1, 2, 3 as the board's spots number them; 0 and 00
        // mark only themselves); nothing won; the stage's end.
        void Spin(Link link)
        {
            int n = Random.Shared.Next(38);
            int cell = n < 36 ? n + 1 : 50 + n - 36;
            bool red = cell < 11 || cell > 18 && cell < 29 ? cell % 2 == 1 : cell % 2 == 0;
            int[] marks = n < 36 ? new[] { cell, n % 3 + 1, n / 12 + 1, n / 18 + 1, cell % 2 + 1, red ? 1 : 2 } : new[] { cell, 0, 0, 0, 0, 0 };
            link.Send(R.HPD_RL, R.MPSC_RL_SELECT_RESULT_TAG, b => { b.U32(ActionId).U8(cell); for (int s = 0; s < 6; s++) b.I64(s == MySeat ? link.Account.Chips : 0); },
                "number " + (cell == 50 ? "0" : cell == 51 ? "00" : cell.ToString()));
            link.Send(R.HPD_RL, R.MPSC_RL_RESULT_INFO_TAG, b => b.Raw(new byte[6 * 8]).Raw(new byte[6 * 8]).Raw(marks.Select(m => (byte)m).ToArray()).Raw(new byte[6]).U8(0xFF).Raw(new byte[6]),
                "marked " + string.Join(",", marks) + ", nothing won");
            EndStage(link);
        }
    }
}
