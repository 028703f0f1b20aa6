// Stand-in of the game's game server: hold'em's table (game types 1 and 2, quick hold'em): the user against the stand-in's own seat, which only checks or calls; cards from a shuffled deck, a winner drawn at random, paid the pot.
using System;
using System.Linq;
using H = FPPacketHO;
using P = FPPacket;

namespace GameServer.Games
{
    public sealed class Holdem : TableGame
    {
        public override int[] GameTypes => new[] { 1, 2 };

        const sbyte Bot = 4;
        const int TurnSeconds = 20;
        const uint Check = 1 << 4, Bet = 1 << 5, Call = 1 << 6, Raise = 1 << 7, AllinCall = 1 << 8, AllinBet = 1 << 9, Fold = 1 << 10;
        static readonly Account s_Bot = new Account { Usn = 9, Id = "dealer", Nick = "Dealer", Level = 10 };

        int m_HWord;
        long m_Small, m_Big, m_BotChips, m_Pot, m_MyStreet, m_BotStreet;
        int m_Street;   // 0 before the flop, 1 flop, 2 turn, 3 river
        byte[] m_Deck, m_Board = new byte[5];
        bool m_InHand;

        // The table's option (nine seats, the blinds of the option entered) and its state: the
        // stand-in's seat taken, the others empty, no hand yet.
        public override void OnEnter(Link link)
        {
            m_HWord = link.Connect.wClientType == 2 ? H.HPD_QHO : H.HPD_HO;
            m_Small = MinBet(link);
            m_Big = 2 * m_Small;
            m_BotChips = 1000 * m_Big;
            link.Send(m_HWord, H.MPSC_HO_TABLE_OPTION_TAG, b => b.U8(9).U8(link.Connect.wClientType).U8(0).I64(m_Small).I64(m_Big).U16(100).U8(TurnSeconds).U8(3).U16(200).U16(20),
                "blinds " + m_Small + "/" + m_Big);
            link.Send(m_HWord, H.MPSC_HO_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).U32(Stage).U8(Step(link)).U8(0xFF).I64(link.Account.Chips).U8(0)
                 .U32(0).U8(0xFF).U8(0xFF).U8(0).U8(0);
                for (int s = 0; s < 9; s++) SeatInfo(b, s == Bot ? s_Bot : null, m_BotChips);
                b.Raw(new byte[9 * 3]).Raw(new byte[6]).Raw(new byte[18 * 8]);
            }, "the stand-in's player at seat " + Bot);
        }

        // One seat's record as hold'em reads it (MS_SEAT_INFO); an empty seat is all zeros.
        static Body SeatInfo(Body b, Account a, long chips)
        {
            if (a == null) return b.Raw(new byte[126]);
            return b.U32(2).I32(a.Usn).I64(chips).U8(1).U8(a.Level).I64(0).Text(a.Nick, 33).U8(0).U8(0).Text("", 3).U8(0).I32(0).I32(0).Text(a.Id, 51).U16(0);
        }

        public override bool OnRequest(Link link, Packet p)
        {
            if (IsSitDown(p))
            {
                var q = p.Read(r => new MPCS_SitDownReq { bType = r.U8(), bAutoSitdownType = r.U8(), cSeat = (sbyte)r.U8() });
                MySeat = q.cSeat == Bot ? (sbyte)0 : q.cSeat;
                long chips = link.Account.Chips;
                link.Send(P.HPD_PLAY, P.MPSC_SEAT_DOWN2_TAG, b => SeatInfo(b.U8(MySeat), link.Account, chips), "seat " + MySeat + " chips " + chips);
                link.Send(P.HPD_SYS, P.MPSC_CHANGE_ACCOUNT_TAG, b => b.I64(-chips).I64(chips));
                Deal(link);
            }
            else if (p.HWord == m_HWord && p.LWord == H.MPCS_HO_SELECT_RES_TAG)
            {
                var q = p.Read(r => new MPCS_HO_SELECT_RES { dwBtnFlags = r.U32(), n64Bet = r.I64(), dwTableActionID = r.U32() });
                Act(link, p, q.dwBtnFlags, q.n64Bet);
            }
            else if (p.HWord == P.HPD_PLAY && p.LWord == P.MPCS_TIMEOUT_INFO_TAG)
            {
                p.Read(r => new MPCS_TIMEOUT_INFO { dwTableActionID = r.U32() });
                p.Note = " (the turn's time is up: a fold)";
                Act(link, p, Fold, 0);
            }
            else if (IsStageEnd(p))
            {
                ReadStageEnd(p);
                if (!m_InHand) Deal(link);
            }
            // The client's own settings (under its words 0x2001 or 0x2002) and its quick fold (quick
            // hold'em moves to another table; here there is none, so the next hand is dealt at this
            // one): noted, nothing to answer.
            else if (p.HWord == m_HWord + 0x1000 && p.LWord == 259) p.Read(r => new MPCS_HO_CLIENTOPTION_INFO { bUseAutoRebuy = r.U8(), bRebuyPercent = r.U8() });
            else if (p.HWord == FPPacket_R.HPD_PLAY_R && p.LWord == FPPacket_R.MPCS_AUTO_REBUY_TAG) p.Read(r => new MPCS_AUTO_REBUY { bAutoRebuy = r.U8(), n64RebuyMoney = r.I64() });
            else if (p.HWord == m_HWord && p.LWord == H.MPCS_HO_QUICKFOLD_REQ_TAG) p.Read(r => new MPCS_HO_QUICKFOLD_REQ());
            // A check option (sitting out, back, waiting for the big blind; the wait goes under hold'em's words
            // in quick hold'em too): echoed with the user's seat, as the table tells it.
            else if ((p.HWord == m_HWord || p.HWord == H.HPD_HO) && p.LWord == H.MPBT_HO_CHECKOPTION_INFO_TAG)
            {
                var q = p.Read(r => new MPBT_HO_CHECKOPTION_INFO { bType = r.U8(), bCheck = r.U8(), cSeat = (sbyte)r.U8() });
                link.Send(p.HWord, H.MPBT_HO_CHECKOPTION_INFO_TAG, b => b.U8(q.bType).U8(q.bCheck).U8(MySeat), "option " + q.bType + " " + q.bCheck + ", seat " + MySeat);
            }
            else return false;
            return true;
        }

        // A hand: the user deals and posts the small blind, the stand-in's seat the big one; two
        // cards each from a shuffled deck; the user acts first.
        void Deal(Link link)
        {
            if (Stage > 0) link.Send(P.HPD_PLAY, P.MPSC_STAGE_CLEAR_TAG);
            m_InHand = true;
            m_Deck = Deck();
            m_Board = m_Deck.Skip(4).Take(5).ToArray();
            m_Street = 0;
            m_Pot = 0;
            State(link, 4);
            Stage++;
            link.Send(P.HPD_PLAY, P.MPSC_STAGE_INFO_TAG, b => b.U32(Stage).U8(MySeat).U32((1u << MySeat) | (1u << Bot)), "stage " + Stage + ", dealer seat " + MySeat);
            m_MyStreet = Math.Min(m_Small, link.Account.Chips);
            Take(link, m_MyStreet);
            m_BotStreet = m_Big;
            m_BotChips -= m_Big;
            link.Send(m_HWord, H.MPSC_HO_BLIND_INFO_TAG, b => b.U8(MySeat).I64(link.Account.Chips).U32(0).I64(m_MyStreet).I64(0).I64(m_MyStreet), "small blind " + m_MyStreet);
            link.Send(m_HWord, H.MPSC_HO_BLIND_INFO_TAG, b => b.U8(Bot).I64(m_BotChips).U32(0).I64(m_Big).I64(0).I64(m_Big), "big blind " + m_Big);
            link.Send(m_HWord, H.MPSC_HO_DEALTCARD_INFO_TAG, b => { for (int s = 0; s < 9; s++) b.U8(s == MySeat || s == Bot ? 2 : 0).U8(0).U8(0); });
            link.Send(m_HWord, H.MPSC_HO_PCARD_INFO_TAG, b => b.U8(MySeat).U8(2).U8(m_Deck[0]).U8(m_Deck[1]), "cards " + m_Deck[0] + "," + m_Deck[1]);
            Ask(link);
        }

        // The user's turn: what it may do, with the amounts (to call, the least raise, all its chips).
        void Ask(Link link)
        {
            ActionId++;
            long toCall = Math.Min(m_BotStreet - m_MyStreet, link.Account.Chips);
            uint flags = Fold | (toCall > 0 ? Call | Raise : Check | Bet) | AllinBet;
            long top = Math.Max(m_BotStreet, m_MyStreet);
            link.Send(m_HWord, H.MPSC_HO_SELECT_REQ_TAG,
                b => b.U8(MySeat).I64(link.Account.Chips).U32(flags).I64(top).I64(toCall > 0 ? toCall : m_Big).I64(toCall + m_Big).I64(link.Account.Chips)
                      .I64(0).I64(0).I64(0).U32(ActionId), toCall > 0 ? "to call " + toCall : "to check");
            Timer(link, 1, TurnSeconds, MySeat);
        }

        // The user's choice (as the client sends it: the button's flag and the chips it adds);
        // the stand-in's seat then checks or calls; the next card, or the showdown.
        void Act(Link link, Packet p, uint flags, long bet)
        {
            if (!m_InHand) return;
            long added = (flags & Fold) != 0 ? 0 : Math.Min(Math.Max(bet, 0), link.Account.Chips);
            Take(link, added);
            m_MyStreet += added;
            p.Note += " flags " + flags + ", took " + added + ", chips " + link.Account.Chips;
            link.Send(m_HWord, H.MPSC_HO_SELECT_INFO_TAG, b => b.U8(0).U8(MySeat).I64(link.Account.Chips).U32(flags).I64(added).I64(Math.Max(m_MyStreet, m_BotStreet)));
            if ((flags & Fold) != 0)
            {
                Collect(link);
                Win(link, Bot);
                return;
            }
            // The stand-in's seat: a call when behind, else a check.
            long behind = m_MyStreet - m_BotStreet;
            m_BotChips -= Math.Max(behind, 0);
            m_BotStreet += Math.Max(behind, 0);
            link.Send(m_HWord, H.MPSC_HO_SELECT_INFO_TAG, b => b.U8(0).U8(Bot).I64(m_BotChips).U32(behind > 0 ? Call : Check).I64(Math.Max(behind, 0)).I64(m_BotStreet),
                behind > 0 ? "the stand-in calls " + behind : "the stand-in checks");
            Collect(link);
            if (++m_Street > 3 || link.Account.Chips == 0)
            {
                Win(link, Random.Shared.Next(2) == 0 ? MySeat : Bot);
                return;
            }
            if (m_Street == 1) link.Send(m_HWord, H.MPSC_HO_BCARD3_INFO_TAG, b => b.Raw(m_Board.Take(3).ToArray()), "flop " + string.Join(",", m_Board.Take(3)));
            else link.Send(m_HWord, H.MPSC_HO_BCARD1_INFO_TAG, b => b.U8(m_Street + 1).U8(m_Board[m_Street + 1]), (m_Street == 2 ? "turn " : "river ") + m_Board[m_Street + 1]);
            // After the flop the stand-in's seat acts first: a check.
            link.Send(m_HWord, H.MPSC_HO_SELECT_INFO_TAG, b => b.U8(0).U8(Bot).I64(m_BotChips).U32(Check).I64(0).I64(0), "the stand-in checks");
            Ask(link);
        }

        // The street's bets go to the pot (MPSC_HO_CHIPTABLE_INFO).
        void Collect(Link link)
        {
            m_Pot += m_MyStreet + m_BotStreet;
            m_MyStreet = m_BotStreet = 0;
            link.Send(m_HWord, H.MPSC_HO_CHIPTABLE_INFO_TAG, b => b.U8(1).I64(m_Pot).Raw(new byte[8 * 8]).Raw(new byte[9 * 8]), "pot " + m_Pot);
        }

        // The hands (none named: the client reads them before the pot), the pot shown going to the
        // winner (drawn at random at a showdown) and paid to its seat (the result's money each seat
        // adds, then its gain); the stage's end.
        void Win(Link link, sbyte winner)
        {
            m_InHand = false;
            if (winner == MySeat) link.Account.Chips += m_Pot; else m_BotChips += m_Pot;
            link.Send(m_HWord, H.MPSC_HO_HANDS_INFO_TAG, b => b.Raw(new byte[9 * 10]));
            link.Send(m_HWord, H.MPSC_HO_POT_INFO_TAG, b => { b.U8(0).I64(m_Pot); for (int s = 0; s < 9; s++) b.I64(s == winner ? m_Pot : 0); },
                "pot " + m_Pot + " to seat " + winner + (winner == Bot ? " (the stand-in)" : ""));
            link.Send(m_HWord, H.MPSC_HO_RESULT_INFO_TAG, b => { for (int i = 0; i < 18; i++) b.I64(i % 9 == winner ? m_Pot : 0); }, "seat " + winner + " paid " + m_Pot + ", chips " + link.Account.Chips);
            EndStage(link);
        }
    }
}
