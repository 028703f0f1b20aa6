// Stand-in of the game's game server: the dreaming-freezy slot machine's table (game type 73, DFSlotManager).
namespace GameServer.Games
{
    public sealed class DFSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 73 };
        protected override int Group => FPPacketSL73.HPD_SL73;
        protected override int Reels => FPDefineSL73.SL73_NUM_OF_WHEEL;
        protected override int Rows => FPDefineSL73.SL73_VIEW_LINE;
        protected override int Lines => FPDefineSL73.SL73_MAX_PAYLINE;
        protected override int Symbols => FPDefineSL73.SL73_MARK_IN_WHEEL;
        protected override bool TableFirst => true;

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL73_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL73_TABLE_INFO: 12 seats, each with its points.
        protected override void Table(Body b, Link link) => SocialTable(b, 0, link.Account, 12, s => s.I64(0));

        // MPSC_SL73_START_GAME: seat, remaining money, bet, re-spins, free spins, four gauges, bonus, action id.
        protected override void Start(Body b, Account a) => Zeros(StartHead(b, a).U8(0).U8(0), 4).U8(0).U32(ActionId);

        // MPSC_SL73_RESULT_INFO: social round, spin mode, symbols, pay lines, marks, line wins, bonus, re-spins, free spins, gauge, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).U8(s.Action).Raw(symbols);
            Zeros(b, Lines + Reels * Rows + 2 * Lines).U8(0).U8(0).U8(0).U8(0).I64(0).U32(ActionId);
        }
    }
}
