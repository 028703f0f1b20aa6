// Stand-in of the game's game server: the slot machine SeaStory (game type 79) on the game link.
namespace GameServer.Games
{
    public sealed class SeaStorySlot : SpinTable
    {
        public override int[] GameTypes => new[] { 79 };
        protected override int Group => FPPacketSL79.HPD_SL79;
        // SeaStoryObjManager.getSelectedLine; the reel strip's plain symbols (SeaStoryRillmanager: those below the wild).
        protected override int Lines => 50;
        protected override int Symbols => 11;
        protected override uint[] AutoSpins => new uint[] { 10, 20, 50, 100 };
        // 1, 10, 100 and 1 000 small bets a line.
        protected override long[] Chips(long small) => new[] { small, 10 * small, 100 * small, 1000 * small };

        // MPSC_SL79_TABLE_INFO: table, chips, bets, share, the jackpots' shares (SeaStoryObjManager's own), the pay table.
        protected override void Table(Body b, Link link)
        {
            Head(b, link.Connect.wTableNo, link.Account, false).U32(0).U8(30).U8(15).U8(10).U8(5);
            Zeros(b, 13 * 5 * 4);
        }

        // MPSC_SL79_START_GAME: seat, money, bet, free spins, re-spins, action id.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U8(0).U32(ActionId);

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL79_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL79_RESULT_INFO: social index, spin mode, symbols, 50 lines, marks, line powers,
        // tension, free and re-spins, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).U8(0);
            b.Raw(symbols);
            Zeros(b, 50 + 15 + 50 * 2 + 15 + 5 + 1 + 1 + 8);
            b.U32(ActionId);
        }
    }
}
