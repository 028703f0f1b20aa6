// Stand-in of the game's game server: the slot machine FSB (game type 83) on the game link.
namespace GameServer.Games
{
    public sealed class FengShenBangSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 83 };
        protected override int Group => FPPacketSL83.HPD_SL83;
        // FSBSlotObjManager.getSelectedLine; the reel strip's symbols (SL83_MARK_IN_NORMAL).
        protected override int Lines => 30;
        protected override int Symbols => FPDefineSL83.SL83_MARK_IN_NORMAL;
        protected override uint[] AutoSpins => new uint[] { 10, 20, 50, 100 };
        // 1, 10, 100 and 1 000 small bets a line.
        protected override long[] Chips(long small) => new[] { small, 10 * small, 100 * small, 1000 * small };

        // MPSC_SL83_TABLE_INFO: table, social index, chips, bets, social time, share, point, 6 empty
        // seats, the pay table and its free-spin sets.
        protected override void Table(Body b, Link link)
        {
            Head(b, link.Connect.wTableNo, link.Account).U16(FPDefineSL83.SL83_SOCIAL_LIMIT_TIME).U32(0).I64(0);
            Zeros(b, FPDefineSL83.SL83_MAX_SEAT * SeatBytes + (FPDefineSL83.SL83_MARK_IN_NORMAL + 1) * FPDefineSL83.SL83_NUM_OF_WHEEL * 4
                + FPDefineSL83.SL83_FREESPIN_SET_KIND * FPDefineSL83.SL83_FREESPIN_SET_COUNT * 2);
        }

        // MPSC_SL83_START_GAME: seat, money, bet, bonus count, free spins and their type, action id.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U8(0).U8(0).U32(ActionId);

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL83_SELECT_REQ { bActionType = r.U8(), bFreeSpinSet = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL83_RESULT_INFO: social index, spin mode, symbols, the 11 symbol results, marks,
        // tension, bonus count, free spins and their type, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).U8(0);
            b.Raw(symbols);
            Zeros(b, 11 + 15 + 15 + 5 + 1 + 1 + 1 + 8);
            b.U32(ActionId);
        }
    }
}
