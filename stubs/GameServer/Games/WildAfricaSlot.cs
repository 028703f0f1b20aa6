// Stand-in of the game's game server: the slot machine WA (game type 80) on the game link.
namespace GameServer.Games
{
    public sealed class WildAfricaSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 80 };
        protected override int Group => FPPacketSL80.HPD_SL80;
        // WASlotObjManager.getSelectedLine; the reel strip's plain symbols (WASlotRillManager: those below the wild).
        protected override int Lines => 100;
        protected override int Symbols => 11;
        protected override int Rows => 4;
        protected override uint[] AutoSpins => new uint[] { 10, 20, 50, 100 };
        // 1, 10, 100 and 1 000 small bets a line.
        protected override long[] Chips(long small) => new[] { small, 10 * small, 100 * small, 1000 * small };

        // MPSC_SL80_TABLE_INFO: table, chips, bets, share, the pay table.
        protected override void Table(Body b, Link link)
        {
            Head(b, link.Connect.wTableNo, link.Account, false).U32(0);
            Zeros(b, FPDefineSL80.SL80_MARK_IN_WHEEL * FPDefineSL80.SL80_NUM_OF_WHEEL * 4);
        }

        // MPSC_SL80_START_GAME: seat, money, bet, free spins, re-spins, action id.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U8(0).U32(ActionId);

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL80_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL80_RESULT_INFO: spin mode, 5 x 4 symbols, marks, 13 line powers, tension, free spins, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.U8(0);
            b.Raw(symbols);
            Zeros(b, 20 + 13 * 2 + 20 + 5 + 1 + 8);
            b.U32(ActionId);
        }
    }
}
