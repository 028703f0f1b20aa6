// Stand-in of the game's game server: Kitties (game type 87), its table and each spin answered with random symbols and no win.
namespace GameServer.Games
{
    public sealed class KittiesSlot : SpinTable
    {
        static readonly int PayTable = new MS_SL87_MS_PAYTALBE().ReadContents(new byte[4096], 0);

        public override int[] GameTypes => new[] { 87 };
        protected override int Group => FPPacketSL87.HPD_SL87;
        protected override int Rows => 4;
        protected override int Lines => 50;
        protected override int Symbols => 13;
        protected override bool TableFirst => true;
        protected override uint[] AutoSpins => new uint[] { 10, 20, 50, 100 };
        // 10, 50, 200 and 1 000 small bets a line; the last ones over the start chips for 50 lines.
        protected override long[] Chips(long small) => new[] { 10 * small, 50 * small, 200 * small, 1000 * small };

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL87_SELECT_REQ { bActionType = r.U8(), bFreeSpinSet = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // The table: chips, bets, six empty seats, a blank pay table.
        protected override void Table(Body b, Link link) => Head(b, link.Connect.wTableNo, link.Account).U16(0).U32(0).I64(0).Raw(new byte[6 * SeatBytes + PayTable]);

        // Seat, money, bet, no free spins.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U32(ActionId);

        // No social index, normal spin mode, the 5x4 symbols, no pay lines, marks or tension, no
        // bonus symbol, free spins or gain.
        protected override void Result(Body b, byte[] symbols, Spin s) =>
            b.I32(0).U8(0).Raw(symbols).Raw(new byte[50 + 20 + 20 + 5]).U8(0).U8(0).I64(0).U32(ActionId);
    }
}
