// Stand-in of the game's game server: the slot machine Alice (game type 82) on the game link.
namespace GameServer.Games
{
    public sealed class AliceSlot : QueuedSlot
    {
        public override int[] GameTypes => new[] { 82 };
        // AliceSlotObjManager.getSelectedLine; the reel strip's plain symbols (AliceSlotRillmanager: those below the wild).
        protected override int Lines => 50;
        protected override int Symbols => 11;
        protected override int Reels => FPDefineSL82.SL82_NUM_OF_WHEEL;
        protected override int Rows => FPDefineSL82.SL82_VIEW_LINE;

        // MPSC_SL82_TABLE_INFO: table, chips, bets, share, the pay table.
        protected override void TableInfo(Body b, Link link)
        {
            b.U32(link.Connect.wTableNo).I64(link.Account.Chips);
            foreach (long bet in Bets) b.I64(bet);
            b.U32(0);
            Zero(b, (FPDefineSL82.SL82_MARK_IN_NORMAL + 1) * FPDefineSL82.SL82_NUM_OF_WHEEL * 4);
        }

        // MPSC_SL82_START_GAME: seat, money, bet, bonus, free spins, a gauge a bet, action id.
        protected override void StartGame(Body b, Link link) =>
            b.U8(0).I64(link.Account.Chips).U32((uint)Bets[0]).U8(0).U8(0).U32(0).U32(ActionId);

        protected override (int action, long bet) ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL82_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return (q.bActionType, q.dwBetMoney);
        }

        // MPSC_SL82_RESULT_INFO: social index, spin mode, 6 x 4 symbols, 50 lines, marks, tension,
        // gauge, reserve, bonus, free spins, gain, action id.
        protected override void Result(Body b, byte[] symbols)
        {
            b.I32(0).U8(0);
            b.Raw(symbols);
            Zero(b, 50 + 24 + 24 + 6 + 1 + 8 + 1 + 1 + 8);
            b.U32(ActionId);
        }
    }
}
