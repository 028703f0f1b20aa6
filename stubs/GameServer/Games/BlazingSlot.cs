// Stand-in of the game's game server: Blazing (game type 88), its table and each spin answered with random symbols and no win.
namespace GameServer.Games
{
    public sealed class BlazingSlot : SpinTable
    {
        static readonly int PayTable = new MS_SL88_PAYTABLE().ReadContents(new byte[4096], 0);

        public override int[] GameTypes => new[] { 88 };
        protected override int Group => FPPacketSL88.HPD_SL88;
        protected override int Lines => 25;
        protected override int Symbols => 12;
        protected override bool TableFirst => true;
        protected override uint[] AutoSpins => new uint[] { 10, 20, 50, 100 };
        // 10, 50, 200 and 1 000 small bets a line; the last one over the start chips for 25 lines.
        protected override long[] Chips(long small) => new[] { 10 * small, 50 * small, 200 * small, 1000 * small };

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL88_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // The table: chips, bets, an empty seat, a blank pay table.
        protected override void Table(Body b, Link link) => Head(b, link.Connect.wTableNo, link.Account, false).U32(0).Raw(new byte[SeatBytes + PayTable]);

        // Seat, money, bet, no free spins, nothing in the five reserves of each bet.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).Raw(new byte[4 * 5 * 8]).U32(ActionId);

        // No social index, normal spin mode, the 5x3 symbols, no line results, marks or tension,
        // no free spins or gain, empty reserves.
        protected override void Result(Body b, byte[] symbols, Spin s) =>
            b.I32(0).U8(0).Raw(symbols).Raw(new byte[25 + 15 + 15 + 5]).U8(0).I64(0).Raw(new byte[5 * 8]).U32(ActionId);
    }
}
