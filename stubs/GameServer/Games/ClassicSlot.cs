// Stand-in of the game's game server: the Classic slot machine's table (game type 62).
using S = FPPacketSL;

namespace GameServer.Games
{
    // Five reels of three, 11 symbols, 20 pay lines; its chips come in MPSC_SC_BETTING_CHIPS, its
    // table and start under HPD_SL, its spins and results under HPD_SL62; the channel's buy-in in play.
    public sealed class ClassicSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 62 };
        protected override int Group => S.HPD_SL62;
        protected override int Lines => 20;
        protected override int Symbols => FPDefineClassicSL.CS_MARK_IN_WHEEL;
        protected override bool BuyIn => true;
        protected override (int H, int L) TableTag => (S.HPD_SL, S.MPSC_SL_TABLE_INFO_TAG);
        protected override (int H, int L) StartTag => (S.HPD_SL, S.MPSC_SL_START_GAME_TAG);
        protected override (int H, int L) SelectTag => (S.HPD_SL62, S.MPCS_SL_SELECT_REQ_TAG);
        protected override (int H, int L) ResultTag => (S.HPD_SL62, S.MPSC_SL62_RESULT_INFO_TAG);

        // MPCS_SL_SELECT_REQ: a bet of 255 is a free spin.
        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL_SELECT_REQ { nBetMoney = r.I32(), bPayLine = r.U8(), dwTableActionID = r.U32() });
            return new Spin(q.nBetMoney == 255 ? 1 : 0, q.nBetMoney, q.bPayLine);
        }

        // MPSC_SL_TABLE_INFO: table, the user's chips, the blinds, the seat.
        protected override void Table(Body b, Link link) => b.U32(link.Connect.wTableNo).I64(link.Account.Chips).I64(Bets[0]).I64(2 * Bets[0]).U8(0);

        // MPSC_SC_BETTING_CHIPS: the bet chips.
        protected override void AfterTable(Link link) => link.Send(S.HPD_SL, S.MPSC_SC_BETTING_CHIPS_TAG, b => { foreach (long c in Bets) b.I64(c); }, string.Join("/", Bets));

        // MPSC_SL_START_GAME: the lowest chip on 20 lines, no free spins.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(20).U8(0).U32(ActionId);

        // MPSC_SL62_RESULT_INFO: the symbols, nothing won.
        protected override void Result(Body b, byte[] symbols, Spin s) => b.Raw(symbols).Raw(new byte[20]).U8(0).I64(0).U32(ActionId);
    }
}
