// Stand-in of the game's game server: sic bo's table (game type 11): the bets taken, three dice drawn at random and thrown by the user's seat, nothing paid.
using System;
using System.Linq;
using S = FPPacketSB;

namespace GameServer.Games
{
    public sealed class Sicbo : TableGame
    {
        public override int[] GameTypes => new[] { 11 };

        const int BetSeconds = 15, ThrowSeconds = 5, Places = 35;
        // The user's bets this stage and the last (for a rebet), by place (ME_BetPlace); whether betting is open.
        long[] m_Bets = new long[Places], m_Last = new long[Places];
        bool m_Open;

        // The table's option (stakes, chips, bet and throw times) and its state: no stage yet, six empty seats.
        public override void OnEnter(Link link)
        {
            link.Send(S.HPD_SB, S.MPSC_SB_TABLE_OPTION_TAG, b =>
            {
                b.U8(6).U8(11).U8(0).I64(MinBet(link)).I64(MaxBet(link));
                foreach (long c in Chips(link)) b.I64(c);
                b.U16(0).U32(0).U8(BetSeconds).U8(3).U8(ThrowSeconds).U8(2);
            }, "bets " + MinBet(link) + " to " + MaxBet(link));
            link.Send(S.HPD_SB, S.MPSC_SB_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I32(0).U32(Stage).U8(Math.Clamp((int)link.Connect.wBlindOptionNo, 1, 4)).U8(0xFF)
                 .I64(link.Account.Chips).I64(0).U16(0).U8(0).U32(0).U8(0xFF).Raw(1, 1, 1).U8(50);
                Seats(b, link.Account, 6).U8(0xFF).Raw(new byte[6 * Places * 8]).Raw(new byte[6]).Raw(new byte[15 * 3]);
            }, "chips " + link.Account.Chips);
        }

        public override bool OnRequest(Link link, Packet p)
        {
            if (IsSitDown(p))
            {
                SitDown(link, p, false);
                Open(link);
            }
            else if (p.HWord == S.HPD_SB && p.LWord == S.MPCS_SB_SELECT_RES_TAG)
            {
                var q = p.Read(r => new MPCS_SB_SELECT_RES { dwTableActionID = r.U32(), bMoneyType = r.U8(), bBetTarget = r.U8(), wBetAmount = r.U16() });
                if (q.bMoneyType == FPDefineSB.SB_BTN_TIMEOUT)
                {
                    p.Note = " (betting over)";
                    if (m_Open) Throw(link);
                }
                else Bet(link, p, q);
            }
            // The thrower's force on the gauge: the dice are already drawn, nothing to answer.
            else if (p.HWord == S.HPD_SB && p.LWord == S.MPBT_SB_DICE_POWER_TAG)
                p.Note = " force " + p.Read(r => new MPBT_SB_DICE_POWER { dwTableActionID = r.U32(), bForceForDice = r.U8() }).bForceForDice;
            else if (IsStageEnd(p))
            {
                ReadStageEnd(p);
                m_Last = m_Bets;
                m_Bets = new long[Places];
                Open(link);
            }
            else return false;
            return true;
        }

        // A stage: betting time (state 2), the seat's rebet amounts, the timer.
        void Open(Link link)
        {
            OpenStage(link);
            State(link, FPDefineSB.SB_STATE_BET_TIME);
            link.Send(S.HPD_SB, S.MPSC_SB_SELECT_REQ_TAG, b => { b.U32(ActionId); foreach (long v in m_Last) b.I64(v); }, "bet time, action " + ActionId);
            Timer(link, 1, BetSeconds);
            m_Open = true;
        }

        // A bet: chips of one kind (1 to 5: the table's five chips) on one place, or the last
        // stage's bets again (6).
        void Bet(Link link, Packet p, MPCS_SB_SELECT_RES q)
        {
            long taken;
            if (q.bMoneyType == FPDefineSB.SB_BTN_REBET)
            {
                taken = m_Last.Sum();
                m_Bets = m_Bets.Zip(m_Last, (a, b) => a + b).ToArray();
            }
            else
            {
                taken = q.wBetAmount * Chips(link)[Math.Clamp(q.bMoneyType - 1, 0, 4)];
                m_Bets[Math.Min((int)q.bBetTarget, Places - 1)] += taken;
            }
            Take(link, taken);
            p.Note = " took " + taken + " on " + (ME_BetPlace)q.bBetTarget + ", chips " + link.Account.Chips;
        }

        // Betting closed: the bets as taken, three dice drawn at random, the user's seat to throw
        // them; nothing won; the stage's end (the client answers it once the dice have landed).
        void Throw(Link link)
        {
            m_Open = false;
            byte[] dice = Enumerable.Range(0, 3).Select(_ => (byte)Random.Shared.Next(1, 7)).ToArray();
            State(link, FPDefineSB.SB_STATE_DICE);
            link.Send(S.HPD_SB, S.MPSC_SB_SELECT_RESULT_TAG, b =>
            {
                b.U32(ActionId);
                for (int s = 0; s < 6; s++) foreach (long v in m_Bets) b.I64(s == MySeat ? v : 0);
                for (int s = 0; s < 6; s++) b.I64(s == MySeat ? link.Account.Chips : 0);
                b.Raw(dice).U8(MySeat).U8(50);
            }, "dice " + string.Join(",", dice) + ", thrown by seat " + MySeat);
            link.Send(S.HPD_SB, S.MPSC_SB_RESULT_INFO_TAG, b => b.Raw(new byte[6 * 8]).Raw(new byte[6 * 8]).Raw(new byte[6 * Places]).Raw(new byte[6]).U8(0xFF), "nothing won");
            EndStage(link);
        }
    }
}
