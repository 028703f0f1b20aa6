// Stand-in of the game's game server: the Wild Western slot machine's table (game type 67, a social slot of six seats).
using S = FPPacketSL67;

namespace GameServer.Games
{
    // Five reels of three, 14 symbols, 25 pay lines (WWObjManager's fixed 25); the user alone in
    // seat 0; the channel's buy-in in play; no bullets are collected, so no bonus game comes.
    public sealed class WWSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 67 };
        protected override int Group => S.HPD_SL67;
        protected override int Lines => 25;
        protected override int Symbols => FPDefineSL67.SL67_MARK_IN_WHEEL;
        protected override bool BuyIn => true;

        // MPCS_SL67_SELECT_REQ: action 0 a paid spin, 1 a free one.
        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL67_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL67_TABLE_INFO: table, no social round, the user's chips, the bet chips, a ten-minute
        // social limit, no share reward or table points, seven bullets to a bonus, the six seats.
        protected override void Table(Body b, Link link)
        {
            Head(b, link.Connect.wTableNo, link.Account).U16(600).U32(0).I64(0).U16(0).U8(7);
            Seats(b, link.Account, 6, s => s.I64(0));
        }

        // MPSC_SL67_START_GAME: the lowest chip, no free spins, no bullets or bonus.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U32(0).U8(0).U32(ActionId);

        // MPSC_SL67_RESULT_INFO: the action asked, the symbols, no bullets, nothing won.
        protected override void Result(Body b, byte[] symbols, Spin s) =>
            b.I32(0).U8(s.Action).Raw(symbols).Raw(new byte[25 + 15 + 50 + 4]).U8(0).U8(0).I64(0).U32(ActionId);
    }
}
