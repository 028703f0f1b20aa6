// Stand-in of the game's game server: the Hero slot machine's table (game type 52).
using S = FPPacketSL52;

namespace GameServer.Games
{
    // Five reels of three, 15 symbols, 20 pay lines; the channel's buy-in in play.
    public sealed class HeroSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 52 };
        protected override int Group => S.HPD_SL52;
        protected override int Lines => 20;
        protected override int Symbols => FPDefineSL52.SL52_MARK_IN_WHEEL;
        protected override bool BuyIn => true;

        // MPCS_SL52_SELECT_REQ: action 0 a paid spin, 1 a free one, the bet on its pay lines.
        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL52_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), bPayLine = r.U8(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, q.bPayLine);
        }

        // MPSC_SL52_TABLE_INFO: seat, table, the user's chips, the bet chips, no share reward.
        protected override void Table(Body b, Link link) => Head(b.U8(0), link.Connect.wTableNo, link.Account, false).U32(0);

        // MPSC_SL52_START_GAME: the lowest chip on 20 lines, no free spins.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(20).U8(0).U32(ActionId);

        // MPSC_SL52_RESULT_INFO: the action and lines asked, the symbols, nothing won.
        protected override void Result(Body b, byte[] symbols, Spin s) =>
            b.U8(s.Action).U8(s.Lines).Raw(symbols).Raw(new byte[20 + 15 + 40]).U8(0).U8(0).I64(0).U32(ActionId);
    }
}
