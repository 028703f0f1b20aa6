// Stand-in of the game's game server: the EQ slot machine's table (game type 65, a social slot of six seats).
using S = FPPacketSL65;

namespace GameServer.Games
{
    // Five reels of three, 14 symbols, 30 pay lines; the user alone in seat 0; the channel's buy-in
    // in play. A spin's lines follow its spin mode (1 normal and 16 free: 15 lines, 17 bonus: 30),
    // as EQObjManager pairs them.
    public sealed class EQSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 65 };
        protected override int Group => S.HPD_SL65;
        protected override int Lines => 15;
        protected override int Symbols => FPDefineSL65.SL65_MARK_IN_WHEEL;
        protected override bool BuyIn => true;
        byte m_SpinMode;

        // MPCS_SL65_SELECT_REQ: type 0 a paid spin, 1 a free one.
        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL65_SELECT_REQ { dwBetMoney = r.U32(), bSpinMode = r.U8(), dwTableActionID = r.U32(), bType = r.U8() });
            m_SpinMode = q.bSpinMode;
            return new Spin(q.bType, q.dwBetMoney, q.bSpinMode == 17 ? 30 : 15);
        }

        // MPSC_SL65_TABLE_INFO: table, no social round, the user's chips, the bet chips, a ten-minute
        // social limit, no share reward or table points, the six seats.
        protected override void Table(Body b, Link link)
        {
            Head(b, link.Connect.wTableNo, link.Account).U16(600).U32(0).I64(0).U16(0);
            Seats(b, link.Account, 6, s => s.I64(0));
        }

        // MPSC_SL65_START_GAME: the lowest chip, no free spins.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(15).U8(0).U32(ActionId);

        // MPSC_SL65_RESULT_INFO: the spin mode asked, the symbols, nothing won.
        protected override void Result(Body b, byte[] symbols, Spin s) =>
            b.I32(0).U8(m_SpinMode).Raw(symbols).Raw(new byte[30 + 15 + 60]).U8(0).U8(0).I64(0).U32(ActionId);
    }
}
