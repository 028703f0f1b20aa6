// Stand-in of the game's game server: the Galaxy slot machine's table (game type 68, a social slot of twelve seats).
using S = FPPacketSL68;

namespace GameServer.Games
{
    // Five reels of three, 14 symbols, 30 pay lines (GalaxyObjManager's fixed 30); the user alone
    // in seat 0; the channel's buy-in in play. GalaxySlotManager sends every spin as action 0; no
    // free spins come here, so each is paid.
    public sealed class GalaxySlot : SpinTable
    {
        public override int[] GameTypes => new[] { 68 };
        protected override int Group => S.HPD_SL68;
        protected override int Lines => 30;
        protected override int Symbols => FPDefineSL68.SL68_MARK_IN_WHEEL;
        protected override bool BuyIn => true;

        // MPCS_SL68_SELECT_REQ: every spin paid.
        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL68_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(0, q.dwBetMoney, Lines);
        }

        // MPSC_SL68_TABLE_INFO: table, no social round, the user's chips, the bet chips, a ten-minute
        // social limit, no share reward or table points, the twelve seats.
        protected override void Table(Body b, Link link) => SocialTable(b, link.Connect.wTableNo, link.Account, 12, s => s.I64(0));

        // MPSC_SL68_START_GAME: the lowest chip, no free spins, no bonus.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U8(0).U32(ActionId);

        // MPSC_SL68_RESULT_INFO: the symbols, nothing won.
        protected override void Result(Body b, byte[] symbols, Spin s) =>
            b.I32(0).U8(0).Raw(symbols).Raw(new byte[30 + 15 + 60]).U8(0).U8(0).I64(0).U32(ActionId);
    }
}
