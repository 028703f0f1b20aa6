// Stand-in of the game's game server: the slot machine FSB (game type 83) on the game link.
namespace GameServer.Games
{
    public sealed class FengShenBangSlot : QueuedSlot
    {
        public override int[] GameTypes => new[] { 83 };
        // FSBSlotObjManager.getSelectedLine; the reel strip's symbols (SL83_MARK_IN_NORMAL).
        protected override int Lines => 30;
        protected override int Symbols => FPDefineSL83.SL83_MARK_IN_NORMAL;

        // MPSC_SL83_TABLE_INFO: table, social index, chips, bets, social time, share, point, 6 empty
        // seats, the pay table and its free-spin sets.
        protected override void TableInfo(Body b, Link link)
        {
            b.U32(link.Connect.wTableNo).I32(0).I64(link.Account.Chips);
            foreach (long bet in Bets) b.I64(bet);
            b.U16(FPDefineSL83.SL83_SOCIAL_LIMIT_TIME).U32(0).I64(0);
            Zero(b, FPDefineSL83.SL83_MAX_SEAT * Seat + (FPDefineSL83.SL83_MARK_IN_NORMAL + 1) * FPDefineSL83.SL83_NUM_OF_WHEEL * 4
                + FPDefineSL83.SL83_FREESPIN_SET_KIND * FPDefineSL83.SL83_FREESPIN_SET_COUNT * 2);
        }

        // MPSC_SL83_START_GAME: seat, money, bet, bonus count, free spins and their type, action id.
        protected override void StartGame(Body b, Link link) =>
            b.U8(0).I64(link.Account.Chips).U32((uint)Bets[0]).U8(0).U8(0).U8(0).U32(ActionId);

        protected override (int action, long bet) ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL83_SELECT_REQ { bActionType = r.U8(), bFreeSpinSet = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return (q.bActionType, q.dwBetMoney);
        }

        // MPSC_SL83_RESULT_INFO: social index, spin mode, symbols, the 11 symbol results, marks,
        // tension, bonus count, free spins and their type, gain, action id.
        protected override void Result(Body b, byte[] symbols)
        {
            b.I32(0).U8(0);
            b.Raw(symbols);
            Zero(b, 11 + 15 + 15 + 5 + 1 + 1 + 1 + 8);
            b.U32(ActionId);
        }
    }
}
