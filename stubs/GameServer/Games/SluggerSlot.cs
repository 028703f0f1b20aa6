// Stand-in of the game's game server: the slot machine SG (game type 77) on the game link.
namespace GameServer.Games
{
    public sealed class SluggerSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 77 };
        protected override int Group => FPPacketSL77.HPD_SL77;
        // SGSlotObjManager.getSelectedLine; the reel strip's plain symbols (SGRillManager: those below the wild).
        protected override int Lines => 25;
        protected override int Symbols => 11;
        protected override uint[] AutoSpins => new uint[] { 10, 20, 50, 100 };
        // 1, 10, 100 and 1 000 small bets a line.
        protected override long[] Chips(long small) => new[] { small, 10 * small, 100 * small, 1000 * small };

        // MPSC_SL77_TABLE_INFO: table, social index, chips, bets, social time, share, point, 12 empty seats, the pay table.
        protected override void Table(Body b, Link link)
        {
            Head(b, link.Connect.wTableNo, link.Account).U16(FPDefineSL77.SL77_SOCIAL_LIMIT_TIME).U32(0).I64(0);
            Zeros(b, 12 * SeatBytes + FPDefineSL77.SL77_MARK_IN_NORMAL * FPDefineSL77.SL77_NUM_OF_WHEEL * 4);
        }

        // MPSC_SL77_START_GAME: seat, money, bet, bonus step, re-spins, free spins, ball counts, action id.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U8(0).U8(0).U32(0).U32(ActionId);

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL77_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL77_RESULT_INFO: social index, spin mode, symbols, 25 lines, marks, line powers,
        // tension, balls, bonus, free and re-spins, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).U8(0);
            b.Raw(symbols);
            Zeros(b, 25 + 15 + 25 * 2 + 15 + 5 + 4 + 1 + 1 + 1 + 1 + 8);
            b.U32(ActionId);
        }
    }
}
