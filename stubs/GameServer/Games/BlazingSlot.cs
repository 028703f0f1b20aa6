// Stand-in of the game's game server: Blazing (game type 88), its table and each spin answered with random symbols and no win.
namespace GameServer.Games
{
    public sealed class BlazingSlot : IGameHandler
    {
        const int H = FPPacketSL88.HPD_SL88, Lines = 25;
        // The four bets a line; the last one over the start chips for 25 lines.
        static readonly long[] Bets = { 1000, 5000, 20000, 100000 };
        static readonly int Seat = new SL_SeatData().ReadContents(new byte[4096], 0);
        static readonly int PayTable = new MS_SL88_PAYTABLE().ReadContents(new byte[4096], 0);
        uint m_Action = 1;

        public int[] GameTypes => new[] { 88 };

        // The table (chips, bets, an empty seat, a blank pay table), every bet open, the chips into play, the start.
        public void OnEnter(Link link)
        {
            long chips = link.Account.Chips;
            link.Send(H, FPPacketSL88.MPSC_SL88_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I64(chips);
                foreach (long bet in Bets) b.I64(bet);
                b.U32(0).Raw(new byte[Seat + PayTable]);
            }, "chips " + chips);
            G2Slots.Options(link);
            G2Slots.IntoPlay(link);
            // Seat, money, bet, no free spins, nothing in the five reserves of each bet.
            link.Send(H, FPPacketSL88.MPSC_SL88_START_GAME_TAG, b => b.U8(0).I64(chips).U32((uint)Bets[0]).U8(0).Raw(new byte[4 * 5 * 8]).U32(m_Action));
        }

        public bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != H || p.LWord != FPPacketSL88.MPCS_SL88_SELECT_REQ_TAG) return false;
            MPCS_SL88_SELECT_REQ q = p.Read(r => new MPCS_SL88_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            // A paid spin takes its bet on every line; a free spin costs nothing.
            if (q.bActionType == 0) link.Account.Chips -= q.dwBetMoney * Lines;
            byte[] symbols = G2Slots.Draw(15, 12);
            m_Action++;
            // No social index, normal spin mode, the 5x3 symbols, no line results, marks or tension,
            // no free spins or gain, empty reserves.
            link.Send(H, FPPacketSL88.MPSC_SL88_RESULT_INFO_TAG, b => b.I32(0).U8(0).Raw(symbols).Raw(new byte[25 + 15 + 15 + 5]).U8(0).I64(0).Raw(new byte[5 * 8]).U32(m_Action),
                "bet " + q.dwBetMoney + " x " + Lines + ", symbols " + string.Join(",", symbols) + ", chips " + link.Account.Chips);
            G2Slots.StageClear(link);
            return true;
        }
    }
}
