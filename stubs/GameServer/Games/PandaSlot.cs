// Stand-in of the game's game server: the slot machine Panda (game type 81) on the game link.
namespace GameServer.Games
{
    public sealed class PandaSlot : QueuedSlot
    {
        public override int[] GameTypes => new[] { 81 };
        // PandaSlotObjManager.getSelectedLine (LINECOUNT); the reel strip's symbols (SL81_MARK_IN_NORMAL).
        protected override int Lines => 30;
        protected override int Symbols => FPDefineSL81.SL81_MARK_IN_NORMAL;

        // MPSC_SL81_TABLE_INFO: table, social index, chips, bets, social time, share, point, 12 empty
        // seats, the pay table and its combo table.
        protected override void TableInfo(Body b, Link link)
        {
            b.U32(link.Connect.wTableNo).I32(0).I64(link.Account.Chips);
            foreach (long bet in Bets) b.I64(bet);
            b.U16(FPDefineSL81.SL81_SOCIAL_LIMIT_TIME).U32(0).I64(0);
            Zero(b, 12 * Seat + (FPDefineSL81.SL81_MARK_IN_NORMAL * FPDefineSL81.SL81_NUM_OF_WHEEL + FPDefineSL81.SL81_MAX_COMBO_COUNT) * 4);
        }

        // MPSC_SL81_START_GAME: seat, money, bet, free spins, action id.
        protected override void StartGame(Body b, Link link) =>
            b.U8(0).I64(link.Account.Chips).U32((uint)Bets[0]).U8(0).U32(ActionId);

        protected override (int action, long bet) ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL81_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return (q.bActionType, q.dwBetMoney);
        }

        // MPSC_SL81_RESULT_INFO: social index, spin mode, tension, one screen (no cascade), no combo,
        // retry, free spin or bonus, gain, action id; the screen's record (no marks, lines, gain or
        // bonus), then its symbols.
        protected override void Result(Body b, byte[] symbols)
        {
            b.I32(0).U8(0);
            Zero(b, 15 + 5);
            b.U8(1).U8(0).U8(0).U8(0).U8(0).I64(0).U32(ActionId);
            Zero(b, 15 + FPDefineSL81.SL81_MAX_PAYLINE + 8 + 1);
            b.Raw(symbols);
        }
    }
}
