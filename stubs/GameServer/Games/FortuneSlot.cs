// Stand-in of the game's game server: God of Fortune (game type 90), its table and each spin answered with random symbols and no win.
namespace GameServer.Games
{
    public sealed class FortuneSlot : SpinTable
    {
        const int H = FPPacketSL90.HPD_SL90;
        static readonly int PayTable = new MS_SL90_MS_PAYTABLE().ReadContents(new byte[4096], 0);
        static readonly int BonusInfo = new MS_SL90_BONUS_INFO().ReadContents(new byte[4096], 0);

        public override int[] GameTypes => new[] { 90 };
        protected override int Group => H;
        protected override int Rows => 4;
        protected override int Lines => 40;
        protected override int Symbols => 13;
        protected override bool TableFirst => true;
        protected override uint[] AutoSpins => new uint[] { 10, 20, 50, 100 };
        // 10, 50, 200 and 1 000 small bets a line; the last ones over the start chips for 40 lines.
        protected override long[] Chips(long small) => new[] { 10 * small, 50 * small, 200 * small, 1000 * small };

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL90_SELECT_REQ { bActionType = r.U8(), bRespinSet = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // The table: chips, bets, six empty seats, a blank pay table.
        protected override void Table(Body b, Link link) => Head(b, link.Connect.wTableNo, link.Account).U16(0).U32(0).I64(0).Raw(new byte[6 * SeatBytes + PayTable]);

        // Seat, money, bet, no bonus, free spins, re-spins or multiplied free spins.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U8(0).U8(0).U8(0).U32(ActionId);

        // Normal spin mode, the 5x4 symbols, no pay lines, marks or tension, no bonus, free spins,
        // re-spins or gain.
        protected override void Result(Body b, byte[] symbols, Spin s) =>
            b.U8(0).Raw(symbols).Raw(new byte[40 + 20 + 20 + 5]).U8(0).U8(0).U8(0).U8(0).I64(0).U32(ActionId);

        // The pick bonus's requests, answered with nothing won.
        protected override bool OtherRequest(Link link, Packet p)
        {
            if (p.HWord != H) return false;
            switch (p.LWord)
            {
                case FPPacketSL90.MPCS_SL90_BONUS_INFO_REQ_TAG:
                    p.Read(r => new MPCS_EMPTY());
                    link.Send(H, FPPacketSL90.MPSC_SL90_BONUS_INFO_TAG, b => b.Raw(new byte[BonusInfo]), "nothing won");
                    return true;
                case FPPacketSL90.MPCS_SL90_BONUS_RESULT_REQ_TAG:
                    p.Read(r => new MPCS_EMPTY());
                    // The bonus's end: nothing earned.
                    link.Send(H, FPPacketSL90.MPSC_SL90_EXTRAGAME_RESULT_TAG, b => b.U8(0).I64(0).U8(0).U8(0), "nothing won");
                    return true;
            }
            return false;
        }
    }
}
