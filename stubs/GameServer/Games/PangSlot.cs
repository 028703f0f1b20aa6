// Stand-in of the game's game server: the Pang slot machine's table (game type 64, a social cascade slot of six seats).
using S = FPPacketSL64;

namespace GameServer.Games
{
    // Five columns of three, 12 symbols, 30 pay lines; the user alone in seat 0; the channel's
    // buy-in in play. A result is one drop that clears nothing (one cascade step, nothing marked,
    // nothing won).
    public sealed class PangSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 64 };
        protected override int Group => S.HPD_SL64;
        protected override int Lines => 30;
        protected override int Symbols => 12;
        protected override bool BuyIn => true;

        // MPCS_SL64_SELECT_REQ: type 0 a paid spin, 1 a free one.
        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL64_SELECT_REQ { dwBetMoney = r.U32(), bPayLine = r.U8(), dwTableActionID = r.U32(), bType = r.U8() });
            return new Spin(q.bType, q.dwBetMoney, q.bPayLine);
        }

        // MPSC_SL64_TABLE_INFO: table, no social round, the user's chips, the bet chips, a ten-minute
        // social limit, no share reward or table points, the free-spin gauge's 15, the six seats.
        protected override void Table(Body b, Link link)
        {
            Head(b, link.Connect.wTableNo, link.Account).U16(600).U32(0).I64(0).U16(0).U8(FPDefineSL64.SL64_FREESPIN_COUNT);
            Seats(b, link.Account, 6, s => s.I64(0));
        }

        // MPSC_SL64_START_GAME: the lowest chip on 30 lines, no free spins, empty gauges.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(30).U8(0).U32(0).U32(ActionId);

        // MPSC_SL64_RESULT_INFO: one drop, nothing marked, cleared or won, then the symbols.
        protected override void Result(Body b, byte[] symbols, Spin s) =>
            b.I32(0).U8(1).U32(0).U8(0).I64(0).U8(0).U32(ActionId).Raw(new byte[FPDefineSL64.SL64_MAX_PAYLINE + 15 + 16]).Raw(symbols);
    }
}
