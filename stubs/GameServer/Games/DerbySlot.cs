// Stand-in of the game's game server: Derby (game type 85), its table and each spin answered with random symbols and no win.
namespace GameServer.Games
{
    public sealed class DerbySlot : IGameHandler
    {
        const int H = FPPacketSL85.HPD_SL85, Lines = 30;
        // The four bets a line; the last one over the start chips for 30 lines.
        static readonly long[] Bets = { 1000, 5000, 20000, 100000 };
        static readonly int PayTable = new MS_SL85_MS_PAYTALBE().ReadContents(new byte[4096], 0);
        static readonly int BonusInfo = new MS_SL85_BONUS_INFO().ReadContents(new byte[4096], 0);
        uint m_Action = 1;

        public int[] GameTypes => new[] { 85 };

        // The table (chips, bets, a blank pay table), every bet open, the chips into play, the start.
        public void OnEnter(Link link)
        {
            long chips = link.Account.Chips;
            link.Send(H, FPPacketSL85.MPSC_SL85_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I64(chips);
                foreach (long bet in Bets) b.I64(bet);
                b.U32(0).Raw(new byte[PayTable]);
            }, "chips " + chips);
            G2Slots.Options(link);
            G2Slots.IntoPlay(link);
            // Seat, money, bet, no bonus, free spins or re-spins, blank ranks, gauges and horse counts.
            link.Send(H, FPPacketSL85.MPSC_SL85_START_GAME_TAG, b => b.U8(0).I64(chips).U32((uint)Bets[0]).U8(0).U8(0).U8(0).Raw(new byte[28]).U32(m_Action));
        }

        public bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != H) return false;
            switch (p.LWord)
            {
                case FPPacketSL85.MPCS_SL85_SELECT_REQ_TAG:
                    MPCS_SL85_SELECT_REQ q = p.Read(r => new MPCS_SL85_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
                    // A paid spin takes its bet on every line; free spins and re-spins cost nothing.
                    if (q.bActionType == 0) link.Account.Chips -= q.dwBetMoney * Lines;
                    byte[] symbols = G2Slots.Draw(15, 13);
                    m_Action++;
                    // Normal spin mode, the 5x3 symbols, no pay lines, marks, tension, gauge, horses,
                    // reserve, bonus, free spins, re-spins or gain.
                    link.Send(H, FPPacketSL85.MPSC_SL85_RESULT_INFO_TAG, b => b.U8(0).Raw(symbols).Raw(new byte[30 + 15 + 15 + 5 + 1 + 3]).I64(0).U8(0).U8(0).U8(0).I64(0).U32(m_Action),
                        "bet " + q.dwBetMoney + " x " + Lines + ", symbols " + string.Join(",", symbols) + ", chips " + link.Account.Chips);
                    G2Slots.StageClear(link);
                    return true;
                case FPPacketSL85.MPCS_SL85_BONUS_CHECK_REQ_TAG:
                    p.Read(r => new MPCS_EMPTY());
                    link.Send(H, FPPacketSL85.MPSC_SL85_BONUS_CHECK_TAG, b => b.Raw(new byte[BonusInfo]), "no race");
                    return true;
                case FPPacketSL85.MPCS_SL85_BONUS_INFO_REQ_TAG:
                    p.Read(r => new MPCS_SL85_BONUS_INFO_REQ { bSelectType = r.U8() });
                    link.Send(H, FPPacketSL85.MPSC_SL85_BONUS_INFO_TAG, b => b.Raw(new byte[BonusInfo]), "nothing won");
                    return true;
                case FPPacketSL85.MPCS_SL85_BONUS_RESULT_REQ_TAG:
                    p.Read(r => new MPCS_EMPTY());
                    // The bonus's end (type 3): nothing earned.
                    link.Send(H, FPPacketSL85.MPSC_SL85_EXTRAGAME_RESULT_TAG, b => b.U8(3).I64(0).U8(0).U8(0), "nothing won");
                    return true;
            }
            return false;
        }
    }
}
