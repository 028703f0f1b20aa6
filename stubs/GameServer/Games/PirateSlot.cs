// Stand-in of the game's game server: the Pirate slot machine's table (game type 66, a social boss slot of six seats).
using System.Linq;
using S = FPPacketSL66;

namespace GameServer.Games
{
    // Three reels of three, 13 symbols, 13 pay lines; the chip is the whole bet (PirateObjManager's
    // one line), so the chips cover its 15 lines (nSelectLine). The user alone in seat 0; the
    // channel's buy-in in play; no boss comes, so no attack lands and nothing is paid.
    public sealed class PirateSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 66 };
        protected override int Group => S.HPD_SL66;
        protected override int Reels => 3;
        protected override int Lines => 1;
        protected override int Symbols => FPDefineSL66.SL66_MARK_IN_WHEEL;
        protected override bool BuyIn => true;
        protected override long[] Chips(long small) => base.Chips(small).Select(c => 15 * c).ToArray();

        // MPCS_SL66_SELECT_REQ: action 0 a paid spin, 1 a free one.
        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL66_SELECT_REQ { dwBetMoney = r.U32(), dwTableActionID = r.U32(), bActionType = r.U8() });
            return new Spin(q.bActionType, q.dwBetMoney, 1);
        }

        // MPSC_SL66_TABLE_INFO: table, no boss, the user's chips, the bet chips, a ten-minute jackpot
        // limit, no boss stamina, share reward or table points, the six seats.
        protected override void Table(Body b, Link link)
        {
            Head(b, link.Connect.wTableNo, link.Account).U16(600).I64(0).U32(0).I64(0).U16(0);
            Seats(b, link.Account, 6, s => s.I64(0));
        }

        // MPSC_SL66_START_GAME: the lowest chip, no free spins.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U32(ActionId);

        // MPSC_SL66_RESULT_INFO: the symbols, no attack, nothing won.
        protected override void Result(Body b, byte[] symbols, Spin s) =>
            b.I32(0).Raw(symbols).Raw(new byte[13 + 9 + 26]).U8(0).I64(0).I64(0).U32(ActionId);
    }
}
