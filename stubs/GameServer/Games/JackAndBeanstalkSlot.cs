// Stand-in of the game's game server: the slot machine JB (game type 78) on the game link.
namespace GameServer.Games
{
    public sealed class JackAndBeanstalkSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 78 };
        protected override int Group => FPPacketSL78.HPD_SL78;
        // JBSlotObjManager.getSelectedLine; the reel strip's symbols (JBRillManager: those below the bonus).
        protected override int Lines => 50;
        protected override int Symbols => 12;
        protected override uint[] AutoSpins => new uint[] { 10, 20, 50, 100 };
        // 1, 10, 100 and 1 000 small bets a line.
        protected override long[] Chips(long small) => new[] { small, 10 * small, 100 * small, 1000 * small };

        // MPSC_SL78_TABLE_INFO: table, chips, bets, share, the pay table.
        protected override void Table(Body b, Link link)
        {
            Head(b, link.Connect.wTableNo, link.Account, false).U32(0);
            Zeros(b, FPDefineSL78.SL78_MARK_IN_NORMAL * FPDefineSL78.SL78_NUM_OF_WHEEL * 4);
        }

        // MPSC_SL78_START_GAME: seat, money, bet, bonus, free spins, beans, reserve, action id.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U8(0).U8(0).I64(0).U32(ActionId);

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL78_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL78_RESULT_INFO: social index, spin mode, symbols, 50 lines, marks, line powers,
        // tension, beans, reserve, bonus, free spins, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).U8(0);
            b.Raw(symbols);
            Zeros(b, 50 + 15 + 50 * 2 + 15 + 5 + 1 + 8 + 1 + 1 + 8);
            b.U32(ActionId);
        }
    }
}
