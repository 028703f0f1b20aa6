// Stand-in of the game's game server: the slot machine Panda (game type 81) on the game link.
namespace GameServer.Games
{
    public sealed class PandaSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 81 };
        protected override int Group => FPPacketSL81.HPD_SL81;
        // PandaSlotObjManager.getSelectedLine (LINECOUNT); the reel strip's symbols (SL81_MARK_IN_NORMAL).
        protected override int Lines => 30;
        protected override int Symbols => FPDefineSL81.SL81_MARK_IN_NORMAL;
        protected override uint[] AutoSpins => new uint[] { 10, 20, 50, 100 };
        // 1, 10, 100 and 1 000 small bets a line.
        protected override long[] Chips(long small) => new[] { small, 10 * small, 100 * small, 1000 * small };

        // MPSC_SL81_TABLE_INFO: table, social index, chips, bets, social time, share, point, 12 empty
        // seats, the pay table and its combo table.
        protected override void Table(Body b, Link link)
        {
            Head(b, link.Connect.wTableNo, link.Account).U16(FPDefineSL81.SL81_SOCIAL_LIMIT_TIME).U32(0).I64(0);
            Zeros(b, 12 * SeatBytes + (FPDefineSL81.SL81_MARK_IN_NORMAL * FPDefineSL81.SL81_NUM_OF_WHEEL + FPDefineSL81.SL81_MAX_COMBO_COUNT) * 4);
        }

        // MPSC_SL81_START_GAME: seat, money, bet, free spins, action id.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U32(ActionId);

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL81_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL81_RESULT_INFO: social index, spin mode, tension, one screen (no cascade), no combo,
        // retry, free spin or bonus, gain, action id; the screen's record (no marks, lines, gain or
        // bonus), then its symbols.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).U8(0);
            Zeros(b, 15 + 5);
            b.U8(1).U8(0).U8(0).U8(0).U8(0).I64(0).U32(ActionId);
            Zeros(b, 15 + FPDefineSL81.SL81_MAX_PAYLINE + 8 + 1);
            b.Raw(symbols);
        }
    }
}
