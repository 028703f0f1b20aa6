// Stand-in of the game's game server: the slot machine SeaStory (game type 79) on the game link.
namespace GameServer.Games
{
    public sealed class SeaStorySlot : QueuedSlot
    {
        public override int[] GameTypes => new[] { 79 };
        // SeaStoryObjManager.getSelectedLine; the reel strip's plain symbols (SeaStoryRillmanager: those below the wild).
        protected override int Lines => 50;
        protected override int Symbols => 11;

        // MPSC_SL79_TABLE_INFO: table, chips, bets, share, the jackpots' shares (SeaStoryObjManager's own), the pay table.
        protected override void TableInfo(Body b, Link link)
        {
            b.U32(link.Connect.wTableNo).I64(link.Account.Chips);
            foreach (long bet in Bets) b.I64(bet);
            b.U32(0).U8(30).U8(15).U8(10).U8(5);
            Zero(b, 13 * 5 * 4);
        }

        // MPSC_SL79_START_GAME: seat, money, bet, free spins, re-spins, action id.
        protected override void StartGame(Body b, Link link) =>
            b.U8(0).I64(link.Account.Chips).U32((uint)Bets[0]).U8(0).U8(0).U32(ActionId);

        protected override (int action, long bet) ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL79_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return (q.bActionType, q.dwBetMoney);
        }

        // MPSC_SL79_RESULT_INFO: social index, spin mode, symbols, 50 lines, marks, line powers,
        // tension, free and re-spins, gain, action id.
        protected override void Result(Body b, byte[] symbols)
        {
            b.I32(0).U8(0);
            b.Raw(symbols);
            Zero(b, 50 + 15 + 50 * 2 + 15 + 5 + 1 + 1 + 8);
            b.U32(ActionId);
        }
    }
}
