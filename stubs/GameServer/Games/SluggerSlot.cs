// Stand-in of the game's game server: the slot machine SG (game type 77) on the game link.
namespace GameServer.Games
{
    public sealed class SluggerSlot : QueuedSlot
    {
        public override int[] GameTypes => new[] { 77 };
        // SGSlotObjManager.getSelectedLine; the reel strip's plain symbols (SGRillManager: those below the wild).
        protected override int Lines => 25;
        protected override int Symbols => 11;

        // MPSC_SL77_TABLE_INFO: table, social index, chips, bets, social time, share, point, 12 empty seats, the pay table.
        protected override void TableInfo(Body b, Link link)
        {
            b.U32(link.Connect.wTableNo).I32(0).I64(link.Account.Chips);
            foreach (long bet in Bets) b.I64(bet);
            b.U16(FPDefineSL77.SL77_SOCIAL_LIMIT_TIME).U32(0).I64(0);
            Zero(b, 12 * Seat + FPDefineSL77.SL77_MARK_IN_NORMAL * FPDefineSL77.SL77_NUM_OF_WHEEL * 4);
        }

        // MPSC_SL77_START_GAME: seat, money, bet, bonus step, re-spins, free spins, ball counts, action id.
        protected override void StartGame(Body b, Link link) =>
            b.U8(0).I64(link.Account.Chips).U32((uint)Bets[0]).U8(0).U8(0).U8(0).U32(0).U32(ActionId);

        protected override (int action, long bet) ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL77_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return (q.bActionType, q.dwBetMoney);
        }

        // MPSC_SL77_RESULT_INFO: social index, spin mode, symbols, 25 lines, marks, line powers,
        // tension, balls, bonus, free and re-spins, gain, action id.
        protected override void Result(Body b, byte[] symbols)
        {
            b.I32(0).U8(0);
            b.Raw(symbols);
            Zero(b, 25 + 15 + 25 * 2 + 15 + 5 + 4 + 1 + 1 + 1 + 1 + 8);
            b.U32(ActionId);
        }
    }
}
