// Stand-in of the game's game server: the Vegas slot machine's table (game type 63, a social slot of six seats).
using S = FPPacketSL;
using V = FPPacketSocialSL;

namespace GameServer.Games
{
    // Five reels of three, 13 symbols, 25 pay lines; the user alone in seat 0. Its start and chips
    // come under the HPD_SL group, its table, spins and results under its own; the channel's
    // buy-in in play.
    public sealed class VegasSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 63 };
        protected override int Group => V.HPD_SL63;
        protected override int Lines => 25;
        protected override int Symbols => FPDefineSocialSL.SL_MARK_IN_WHEEL;
        protected override bool BuyIn => true;
        protected override (int H, int L) TableTag => (V.HPD_SL63, V.MPSC_SL63_TABLE_INFO_TAG);
        protected override (int H, int L) StartTag => (S.HPD_SL, S.MPSC_SL_START_GAME_TAG);
        protected override (int H, int L) SelectTag => (V.HPD_SL63, V.MPCS_SL63_SELECT_REQ_TAG);
        protected override (int H, int L) ResultTag => (V.HPD_SL63, V.MPSC_SL63_RESULT_INFO_TAG);

        // MPCS_SL63_SELECT_REQ: a spin (type 0), re-spin, free spin or bonus result.
        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL63_SELECT_REQ { nBetMoney = r.I32(), bPayLine = r.U8(), dwTableActionID = r.U32(), bType = r.U8() });
            return new Spin(q.bType, q.nBetMoney, q.bPayLine);
        }

        // MPSC_SL63_TABLE_INFO: table, social round, the user's chips, the blinds, no bonus or
        // re-spin, no table points, the six seats.
        protected override void Table(Body b, Link link)
        {
            b.U32(link.Connect.wTableNo).I32(0).I64(link.Account.Chips).I64(Bets[0]).I64(2 * Bets[0]).U8(0).U8(0).U8(0).I64(0);
            Seats(b, link.Account, 6, s => s.I64(0));
        }

        // MPSC_SC_BETTING_CHIPS: the bet chips.
        protected override void AfterTable(Link link) => link.Send(S.HPD_SL, S.MPSC_SC_BETTING_CHIPS_TAG, b => { foreach (long c in Bets) b.I64(c); }, string.Join("/", Bets));

        // MPSC_SL_START_GAME: the lowest chip on 25 lines, no free spins.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(25).U8(0).U32(ActionId);

        // MPSC_SL63_RESULT_INFO: a bonus result answered as one, the symbols, nothing won.
        protected override void Result(Body b, byte[] symbols, Spin s) =>
            b.I32(0).U8(s.Action == (int)Me_SL63_REQUEST.SL63_REQ_BONUS_RESULT ? 1 : 0).Raw(symbols).Raw(new byte[25]).U8(0).U8(0).U8(0).U8(0).I64(0).U32(ActionId);
    }
}
