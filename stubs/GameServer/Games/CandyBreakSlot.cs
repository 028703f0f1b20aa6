// Stand-in of the game's game server: the CandyBreak slot machine's table (game type 69, a social cascade slot of twelve seats).
using System.Linq;
using S = FPPacketSL69;

namespace GameServer.Games
{
    // Five columns of four, 14 candies; a bet is the whole bet on its 25 lines (the client divides
    // the table's chips by 25). The user alone in seat 0; the channel's buy-in in play. A result
    // is one fill that breaks nothing.
    public sealed class CandyBreakSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 69 };
        protected override int Group => S.HPD_SL69;
        protected override int Rows => 4;
        protected override int Lines => 1;
        protected override int Symbols => 14;
        protected override bool BuyIn => true;
        protected override long[] Chips(long small) => base.Chips(small).Select(c => 25 * c).ToArray();

        // MPCS_SL69_SELECT_REQ: action 0 a paid spin, else a free one.
        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL69_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, 1);
        }

        // MPSC_SL69_TABLE_INFO: table, no social round, the user's chips, the whole bets, a
        // ten-minute social limit, no share reward or table points, the twelve seats.
        protected override void Table(Body b, Link link) => SocialTable(b, link.Connect.wTableNo, link.Account, 12, s => s.I64(0));

        // MPSC_SL69_START_GAME: the lowest bet, no free spins, no specials or bonus.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U32(0).U8(0).U32(ActionId);

        // MPSC_SL69_RESULT_INFO: one step (bBreakCheckCnt 1): the board, nothing marked or broken,
        // no combo or special.
        protected override void Result(Body b, byte[] candies, Spin s) =>
            b.I32(0).U8(s.Action == 0 ? 0 : 1).U8(0).U8(0).U8(1).U8(0).U32(0).I64(0).U32(ActionId).Raw(candies).Raw(new byte[20 + 7 + 14 + 2]);
    }
}
