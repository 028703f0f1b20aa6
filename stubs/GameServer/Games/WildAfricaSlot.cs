// Stand-in of the game's game server: the slot machine WA (game type 80) on the game link.
namespace GameServer.Games
{
    public sealed class WildAfricaSlot : QueuedSlot
    {
        public override int[] GameTypes => new[] { 80 };
        // WASlotObjManager.getSelectedLine; the reel strip's plain symbols (WASlotRillManager: those below the wild).
        protected override int Lines => 100;
        protected override int Symbols => 11;
        protected override int Rows => 4;

        // MPSC_SL80_TABLE_INFO: table, chips, bets, share, the pay table.
        protected override void TableInfo(Body b, Link link)
        {
            b.U32(link.Connect.wTableNo).I64(link.Account.Chips);
            foreach (long bet in Bets) b.I64(bet);
            b.U32(0);
            Zero(b, FPDefineSL80.SL80_MARK_IN_WHEEL * FPDefineSL80.SL80_NUM_OF_WHEEL * 4);
        }

        // MPSC_SL80_START_GAME: seat, money, bet, free spins, re-spins, action id.
        protected override void StartGame(Body b, Link link) =>
            b.U8(0).I64(link.Account.Chips).U32((uint)Bets[0]).U8(0).U8(0).U32(ActionId);

        protected override (int action, long bet) ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL80_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return (q.bActionType, q.dwBetMoney);
        }

        // MPSC_SL80_RESULT_INFO: spin mode, 5 x 4 symbols, marks, 13 line powers, tension, free spins, gain, action id.
        protected override void Result(Body b, byte[] symbols)
        {
            b.U8(0);
            b.Raw(symbols);
            Zero(b, 20 + 13 * 2 + 20 + 5 + 1 + 8);
            b.U32(ActionId);
        }
    }
}
