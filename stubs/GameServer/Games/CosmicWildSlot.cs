// Stand-in of the game's game server: the cosmic-wild slot machine's table (game type 84, CosmicWildSlotManager).
namespace GameServer.Games
{
    public sealed class CosmicWildSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 84 };
        protected override int Group => FPPacketSL84.HPD_SL84;
        protected override int Reels => FPDefineSL84.SL84_NUM_OF_WHEEL;
        protected override int Rows => FPDefineSL84.SL84_VIEW_LINE;
        protected override int Lines => 1;
        protected override int Symbols => FPDefineSL84.SL84_MARK_IN_WHEEL;
        protected override bool TableFirst => true;

        // A reel's five cells alternate symbol and gap (0, an empty cell), as its strip does; where
        // it stops (a symbol or a gap in the middle) is drawn too.
        protected override byte[] Draw()
        {
            byte[] cells = base.Draw();
            for (int i = 0; i < Reels; i++)
            {
                int gaps = Random.Next(2);
                for (int j = gaps; j < Rows; j += 2) cells[i * Rows + j] = 0;
            }
            return cells;
        }

        // MPCS_SL84_SELECT_REQ has no action type: every spin is paid.
        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL84_SELECT_REQ { dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(0, q.dwBetMoney, Lines);
        }

        // MPSC_SL84_TABLE_INFO: table, social round, account, bets, share reward, 6 seats (each
        // with its points and gauge), the pay table (no pays here), the four star-sign counts.
        protected override void Table(Body b, Link link)
        {
            Seats(Head(b, 0, link.Account).U32(0), link.Account, FPDefineSL84.SL84_MAX_SEAT, s => s.I64(0).U8(0));
            Zeros(b, 4 * FPDefineSL84.SL84_MARK_IN_NORMAL * (FPDefineSL84.SL84_VIEW_LINE - FPDefineSL84.SL84_MIDDLE_LINE) + 4);
        }

        // MPSC_SL84_START_GAME: seat, remaining money, bet, action id.
        protected override void Start(Body b, Account a) => StartHead(b, a).U32(ActionId);

        // MPSC_SL84_RESULT_INFO: social round, symbols, pay line, marks, tension cells and lines, multiplier rows, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).Raw(symbols);
            Zeros(b, 1 + 4 * 3).I64(0).U32(ActionId);
        }
    }
}
