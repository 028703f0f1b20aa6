// Stand-in of the game's game server: the slot machine JB (game type 78) on the game link.
namespace GameServer.Games
{
    public sealed class JackAndBeanstalkSlot : QueuedSlot
    {
        public override int[] GameTypes => new[] { 78 };
        // JBSlotObjManager.getSelectedLine; the reel strip's symbols (JBRillManager: those below the bonus).
        protected override int Lines => 50;
        protected override int Symbols => 12;

        // MPSC_SL78_TABLE_INFO: table, chips, bets, share, the pay table.
        protected override void TableInfo(Body b, Link link)
        {
            b.U32(link.Connect.wTableNo).I64(link.Account.Chips);
            foreach (long bet in Bets) b.I64(bet);
            b.U32(0);
            Zero(b, FPDefineSL78.SL78_MARK_IN_NORMAL * FPDefineSL78.SL78_NUM_OF_WHEEL * 4);
        }

        // MPSC_SL78_START_GAME: seat, money, bet, bonus, free spins, beans, reserve, action id.
        protected override void StartGame(Body b, Link link) =>
            b.U8(0).I64(link.Account.Chips).U32((uint)Bets[0]).U8(0).U8(0).U8(0).I64(0).U32(ActionId);

        protected override (int action, long bet) ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL78_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return (q.bActionType, q.dwBetMoney);
        }

        // MPSC_SL78_RESULT_INFO: social index, spin mode, symbols, 50 lines, marks, line powers,
        // tension, beans, reserve, bonus, free spins, gain, action id.
        protected override void Result(Body b, byte[] symbols)
        {
            b.I32(0).U8(0);
            b.Raw(symbols);
            Zero(b, 50 + 15 + 50 * 2 + 15 + 5 + 1 + 8 + 1 + 1 + 8);
            b.U32(ActionId);
        }
    }
}
