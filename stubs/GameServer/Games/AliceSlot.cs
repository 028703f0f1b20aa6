// Stand-in of the game's game server: the slot machine Alice (game type 82) on the game link.
namespace GameServer.Games
{
    public sealed class AliceSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 82 };
        protected override int Group => FPPacketSL82.HPD_SL82;
        // AliceSlotObjManager.getSelectedLine; the reel strip's plain symbols (AliceSlotRillmanager: those below the wild).
        protected override int Lines => 50;
        protected override int Symbols => 11;
        protected override int Reels => FPDefineSL82.SL82_NUM_OF_WHEEL;
        protected override int Rows => FPDefineSL82.SL82_VIEW_LINE;
        protected override uint[] AutoSpins => new uint[] { 10, 20, 50, 100 };
        // 1, 10, 100 and 1 000 small bets a line.
        protected override long[] Chips(long small) => new[] { small, 10 * small, 100 * small, 1000 * small };

        // MPSC_SL82_TABLE_INFO: table, chips, bets, share, the pay table.
        protected override void Table(Body b, Link link)
        {
            Head(b, link.Connect.wTableNo, link.Account, false).U32(0);
            Zeros(b, (FPDefineSL82.SL82_MARK_IN_NORMAL + 1) * FPDefineSL82.SL82_NUM_OF_WHEEL * 4);
        }

        // MPSC_SL82_START_GAME: seat, money, bet, bonus, free spins, a gauge a bet, action id.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U8(0).U32(0).U32(ActionId);

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL82_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL82_RESULT_INFO: social index, spin mode, 6 x 4 symbols, 50 lines, marks, tension,
        // gauge, reserve, bonus, free spins, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).U8(0);
            b.Raw(symbols);
            Zeros(b, 50 + 24 + 24 + 6 + 1 + 8 + 1 + 1 + 8);
            b.U32(ActionId);
        }
    }
}
