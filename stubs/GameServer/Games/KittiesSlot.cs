// Stand-in of the game's game server: Kitties (game type 87), its table and each spin answered with random symbols and no win.
namespace GameServer.Games
{
    public sealed class KittiesSlot : IGameHandler
    {
        const int H = FPPacketSL87.HPD_SL87, Lines = 50;
        // The four bets a line; the last ones over the start chips for 50 lines.
        static readonly long[] Bets = { 1000, 5000, 20000, 100000 };
        static readonly int Seats = 6 * new SL_SeatData().ReadContents(new byte[4096], 0);
        static readonly int PayTable = new MS_SL87_MS_PAYTALBE().ReadContents(new byte[4096], 0);
        uint m_Action = 1;

        public int[] GameTypes => new[] { 87 };

        // The table (chips, bets, six empty seats, a blank pay table), every bet open, the chips into play, the start.
        public void OnEnter(Link link)
        {
            long chips = link.Account.Chips;
            link.Send(H, FPPacketSL87.MPSC_SL87_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I32(0).I64(chips);
                foreach (long bet in Bets) b.I64(bet);
                b.U16(0).U32(0).I64(0).Raw(new byte[Seats + PayTable]);
            }, "chips " + chips);
            G2Slots.Options(link);
            G2Slots.IntoPlay(link);
            // Seat, money, bet, no free spins.
            link.Send(H, FPPacketSL87.MPSC_SL87_START_GAME_TAG, b => b.U8(0).I64(chips).U32((uint)Bets[0]).U8(0).U32(m_Action));
        }

        public bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != H || p.LWord != FPPacketSL87.MPCS_SL87_SELECT_REQ_TAG) return false;
            MPCS_SL87_SELECT_REQ q = p.Read(r => new MPCS_SL87_SELECT_REQ { bActionType = r.U8(), bFreeSpinSet = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            // A paid spin takes its bet on every line; a free spin costs nothing.
            if (q.bActionType == 0) link.Account.Chips -= q.dwBetMoney * Lines;
            byte[] symbols = G2Slots.Draw(20, 13);
            m_Action++;
            // No social index, normal spin mode, the 5x4 symbols, no pay lines, marks or tension, no
            // bonus symbol, free spins or gain.
            link.Send(H, FPPacketSL87.MPSC_SL87_RESULT_INFO_TAG, b => b.I32(0).U8(0).Raw(symbols).Raw(new byte[50 + 20 + 20 + 5]).U8(0).U8(0).I64(0).U32(m_Action),
                "bet " + q.dwBetMoney + " x " + Lines + ", symbols " + string.Join(",", symbols) + ", chips " + link.Account.Chips);
            G2Slots.StageClear(link);
            return true;
        }
    }
}
