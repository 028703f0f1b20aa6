// Stand-in of the game's game server: Derby (game type 85), its table and each spin answered with random symbols and no win.
namespace GameServer.Games
{
    public sealed class DerbySlot : SpinTable
    {
        const int H = FPPacketSL85.HPD_SL85;
        static readonly int PayTable = new MS_SL85_MS_PAYTALBE().ReadContents(new byte[4096], 0);
        static readonly int BonusInfo = new MS_SL85_BONUS_INFO().ReadContents(new byte[4096], 0);

        public override int[] GameTypes => new[] { 85 };
        protected override int Group => H;
        protected override int Lines => 30;
        protected override int Symbols => 13;
        protected override bool TableFirst => true;
        protected override uint[] AutoSpins => new uint[] { 10, 20, 50, 100 };
        // 10, 50, 200 and 1 000 small bets a line; the last one over the start chips for 30 lines.
        protected override long[] Chips(long small) => new[] { 10 * small, 50 * small, 200 * small, 1000 * small };

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL85_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // The table: chips, bets, a blank pay table.
        protected override void Table(Body b, Link link) => Head(b, link.Connect.wTableNo, link.Account, false).U32(0).Raw(new byte[PayTable]);

        // Seat, money, bet, no bonus, free spins or re-spins, blank ranks, gauges and horse counts.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U8(0).U8(0).Raw(new byte[28]).U32(ActionId);

        // Normal spin mode, the 5x3 symbols, no pay lines, marks, tension, gauge, horses, reserve,
        // bonus, free spins, re-spins or gain.
        protected override void Result(Body b, byte[] symbols, Spin s) =>
            b.U8(0).Raw(symbols).Raw(new byte[30 + 15 + 15 + 5 + 1 + 3]).I64(0).U8(0).U8(0).U8(0).I64(0).U32(ActionId);

        // The bonus's requests, answered with no race and nothing won.
        protected override bool OtherRequest(Link link, Packet p)
        {
            if (p.HWord != H) return false;
            switch (p.LWord)
            {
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
