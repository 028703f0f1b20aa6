// Stand-in of the game's game server: blackjack's table (game type 12), as BJManager's handlers read it.
using System;
using System.Collections.Generic;
using System.Linq;
using B = FPPacketBJ;
using F = FPPacket;

namespace GameServer.Games
{
    // The player alone at the table, in seat 0, the other seats empty. A round: BET_REQ, the
    // player's bets (BET_RES per chip kind, or rebet) and DEAL_REQ, then the first cards and a
    // command request for each area bet on; a hit gets a card, a stand (or a hand past 21) moves
    // on to the next area, and after the last one the dealer's two cards, each area's result, the
    // round's result and the stage end, then the next BET_REQ. Cards come from a deck shuffled each
    // round; every hand is reported bust (past 21) or lost and nothing is paid: this is no blackjack dealer.
    public sealed class BlackJack : TableGame
    {
        public override int[] GameTypes => new[] { 12 };

        const int Areas = FPDefineBJ.BJ_MAX_AREA_COUNT;

        long[] m_Chips;
        readonly long[] m_Bets = new long[Areas], m_LastBets = new long[Areas];
        readonly List<byte>[] m_Hands = Enumerable.Range(0, Areas).Select(i => new List<byte>()).ToArray();
        readonly List<byte> m_Dealer = new List<byte>();
        readonly Queue<byte> m_Deck = new Queue<byte>();
        int m_Area = -1;

        public override void OnEnter(Link link)
        {
            m_Chips = Chips(link);
            Account a = link.Account;
            // Not yet seated (seat -1, no hand in play); the seat answer follows.
            link.Send(B.HPD_BJ, B.MPSC_BJ_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I32(1).U8(0xFF).I64(a.Chips).U8(Step(link));
                foreach (long c in m_Chips) b.I64(c);
                b.I64(MinBet(link)).I64(MaxBet(link)).U16(FPDefineBJ.BJ_SOCIAL_LIMIT_TIME).U32(0).I64(0).U16(FPDefineBJ.BJ_SOCIAL_LIMIT_TIME).U32(FPDefineBJ.BJ_STATE_NONE);
                for (int i = 0; i < FPDefineBJ.BJ_MAX_SEAT; i++) Seat(b, null).I64(0);
            }, "bets " + MinBet(link) + " to " + MaxBet(link));
            MySeat = 0;
            link.Send(F.HPD_PLAY, F.MPSC_SEAT_DOWN3_TAG, b => Seat(b.U8(MySeat), a), "seat " + MySeat);
            BetRequest(link);
        }

        public override bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != B.HPD_BJ) return false;
            switch (p.LWord)
            {
                case B.MPCS_BJ_BET_RES_TAG:
                {
                    var q = p.Read(r => new MPCS_BJ_BET_RES { bMoneyType = r.U8(), cAreaIdx = (sbyte)r.U8(), wBetAmount = r.U16() });
                    // A chip kind is one bit (bit i: chip i); the rebet buttons ask for the last bets, once or twice.
                    if (q.bMoneyType == FPDefineBJ.BJ_BTN_REBET || q.bMoneyType == FPDefineBJ.BJ_BTN_D_REBET)
                        for (int i = 0; i < Areas; i++) m_Bets[i] = m_LastBets[i] * (q.bMoneyType == FPDefineBJ.BJ_BTN_REBET ? 1 : 2);
                    else if (q.cAreaIdx >= 0 && q.cAreaIdx < Areas)
                        for (int i = 0; i < m_Chips.Length; i++)
                            if (q.bMoneyType == 1 << i) m_Bets[q.cAreaIdx] += q.wBetAmount * m_Chips[i];
                    p.Note = " bets " + string.Join(", ", m_Bets);
                    return true;
                }
                case B.MPCS_BJ_DEAL_REQ_TAG:
                    p.Read(r => new MPCS_BJ_DEAL_REQ());
                    Deal(link, p);
                    return true;
                case B.MPCS_BJ_COMMAND_RES_TAG:
                {
                    var q = p.Read(r => new MPCS_BJ_COMMAND_RES { cAreaIdx = (sbyte)r.U8(), cPlaceIdx = (sbyte)r.U8(), dwCommand = r.U32() });
                    p.Note = " area " + q.cAreaIdx + " command " + q.dwCommand;
                    if (q.cAreaIdx != m_Area) return true;
                    List<byte> hand = m_Hands[m_Area];
                    if (q.dwCommand == FPDefineBJ.MD_BTN_HIT && hand.Count < FPDefineBJ.BJ_MAX_CARD_LIST)
                    {
                        byte card = m_Deck.Dequeue();
                        hand.Add(card);
                        link.Send(B.HPD_BJ, B.MPSC_BJ_CARD_INFO_TAG, b => b.U8(m_Area).U8(0).U8(0).U8(card).U8(Sum(hand)).U8(0), "card " + card);
                        if (hand.Count < FPDefineBJ.BJ_MAX_CARD_LIST && Sum(hand) <= 21)
                        {
                            Command(link);
                            return true;
                        }
                    }
                    NextArea(link);
                    return true;
                }
            }
            return false;
        }

        void BetRequest(Link link)
        {
            bool rebet = m_LastBets.Any(b => b > 0);
            int buttons = FPDefineBJ.BJ_BTN_BET1 | FPDefineBJ.BJ_BTN_BET2 | FPDefineBJ.BJ_BTN_BET3 | FPDefineBJ.BJ_BTN_BET4 | FPDefineBJ.BJ_BTN_BET5
                | (rebet ? FPDefineBJ.BJ_BTN_REBET | FPDefineBJ.BJ_BTN_D_REBET : 0);
            // The client reads the buttons as 4 bytes and moves on 8.
            link.Send(B.HPD_BJ, B.MPSC_BJ_BET_REQ_TAG, b => { foreach (long r in m_LastBets) b.I64(r); b.U32((uint)buttons).U32(0); },
                rebet ? "rebet " + string.Join(", ", m_LastBets) : "place your bets");
        }

        // The bets are taken from the chips, the deck shuffled, two cards dealt to each area bet on and one to the dealer.
        void Deal(Link link, Packet p)
        {
            Take(link, m_Bets.Sum());
            Array.Copy(m_Bets, m_LastBets, Areas);
            p.Note = " bets " + string.Join(", ", m_Bets) + ", chips " + link.Account.Chips;
            m_Deck.Clear();
            foreach (byte c in Deck()) m_Deck.Enqueue(c);
            m_Dealer.Clear();
            m_Dealer.Add(m_Deck.Dequeue());
            m_Dealer.Add(m_Deck.Dequeue());
            for (int i = 0; i < Areas; i++)
            {
                m_Hands[i].Clear();
                if (m_Bets[i] > 0) { m_Hands[i].Add(m_Deck.Dequeue()); m_Hands[i].Add(m_Deck.Dequeue()); }
            }
            link.Send(B.HPD_BJ, B.MPSC_BJ_FIRST_CARD_INFO_TAG, b =>
            {
                for (int i = 0; i < Areas; i++) b.U8(m_Bets[i] > 0 ? 1 : 0);
                b.U8(m_Dealer[0]);
                for (int i = 0; i < Areas; i++) b.U8(m_Hands[i].ElementAtOrDefault(0)).U8(m_Hands[i].ElementAtOrDefault(1));
                for (int i = 0; i < Areas; i++) b.U8(Sum(m_Hands[i]));
            }, "dealer " + m_Dealer[0] + ", hands " + string.Join(" ", m_Hands.Select(h => "[" + string.Join(",", h) + "]")));
            m_Area = -1;
            NextArea(link);
        }

        // The next area bet on gets its command request; after the last one the round ends.
        void NextArea(Link link)
        {
            do m_Area++; while (m_Area < Areas && m_Bets[m_Area] == 0);
            if (m_Area < Areas) Command(link);
            else End(link);
        }

        void Command(Link link)
        {
            int area = m_Area;
            link.Send(B.HPD_BJ, B.MPSC_BJ_COMMAND_REQ_TAG, b => b.U8(area).U8(0).U32(FPDefineBJ.MD_BTN_HIT | FPDefineBJ.MD_BTN_STAND), "area " + area + ": hit or stand");
        }

        // The dealer's hidden card, each hand bust or lost with nothing paid, the round's result, the stage end, and the next bets.
        void End(Link link)
        {
            link.Send(B.HPD_BJ, B.MPSC_BJ_DEALERCARD_INFO_TAG, b =>
            {
                b.U8(m_Dealer.Count);
                for (int i = 0; i < FPDefineBJ.BJ_MAX_CARD_LIST; i++) b.U8(m_Dealer.ElementAtOrDefault(i));
            }, "dealer " + string.Join(",", m_Dealer));
            for (int i = 0; i < Areas; i++)
            {
                if (m_Bets[i] == 0) continue;
                int area = i;
                bool bust = Sum(m_Hands[area]) > 21;
                link.Send(B.HPD_BJ, B.MPSC_BJ_PLACERESULT_INFO_TAG, b => b.U8(area).U8(0).U8((int)(bust ? ME_BJResult.BUST : ME_BJResult.LOSE)).U8(Sum(m_Hands[area])).U8(0).I64(0).I64(0),
                    "area " + area + (bust ? " bust" : " lost"));
            }
            link.Send(B.HPD_BJ, B.MPSC_BJ_RESULT_INFO_TAG, b => b.I32(1).I64(0), "paid 0");
            EndStage(link);
            Array.Clear(m_Bets, 0, Areas);
            BetRequest(link);
        }

        // A hand's total as the client counts it (FPDefineBJ.CardScore), aces as 1.
        static int Sum(List<byte> hand) => hand.Sum(c => FPDefineBJ.CardScore(c));
    }
}
