// Stand-in of the game's game server: the journey-to-the-west slot machine's table (game type 76, JWManager).
namespace GameServer.Games
{
    public sealed class JWSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 76 };
        protected override int Group => FPPacketSL76.HPD_SL76;
        protected override int Reels => FPDefineSL76.SL76_NUM_OF_WHEEL;
        protected override int Rows => FPDefineSL76.SL76_VIEW_LINE;
        protected override int Lines => FPDefineSL76.SL76_MAX_PAYLINE;
        protected override int Symbols => FPDefineSL76.SL76_MARK_IN_WHEEL;
        protected override bool TableFirst => true;

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL76_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL76_TABLE_INFO: 12 seats, each with its points, then the pay table (no pays here)
        // and the board's tiles (all blank).
        protected override void Table(Body b, Link link)
        {
            SocialTable(b, 0, link.Account, 12, s => s.I64(0));
            Zeros(b, 4 * FPDefineSL76.SL76_MARK_IN_WHEEL * FPDefineSL76.SL76_NUM_OF_WHEEL + 2 * FPDefineSL76.SL76_NUM_OF_BOARD_TILE);
        }

        // MPSC_SL76_START_GAME: seat, remaining money, bet, bonus, re-spins, free spins, four tiles, action id.
        protected override void Start(Body b, Account a) => Zeros(StartHead(b, a).U8(0).U8(0).U8(0), 4).U32(ActionId);

        // MPSC_SL76_RESULT_INFO: social round, spin mode (0 normal: the reels take the result),
        // symbols, pay lines, marks, line wins, tension cells and lines, bonus, free spins, re-spins, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).U8(s.Action).Raw(symbols);
            Zeros(b, Lines + Reels * Rows + 2 * Lines + Reels * Rows + Reels).U8(0).U8(0).U8(0).I64(0).U32(ActionId);
        }
    }
}
