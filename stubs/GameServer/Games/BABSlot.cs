// Stand-in of the game's game server: the beauty-and-beast slot machine's table (game type 71, BABSlotManager).
namespace GameServer.Games
{
    public sealed class BABSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 71 };
        protected override int Group => FPPacketSL71.HPD_SL71;
        protected override int Reels => FPDefineSL71.SL71_NUM_OF_WHEEL;
        protected override int Rows => FPDefineSL71.SL71_VIEW_LINE;
        protected override int Lines => FPDefineSL71.SL71_MAX_PAYLINE;
        protected override int Symbols => FPDefineSL71.SL71_MARK_IN_WHEEL;
        protected override bool TableFirst => true;

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL71_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL71_TABLE_INFO: 12 seats, each with its points.
        protected override void Table(Body b, Link link) => SocialTable(b, 0, link.Account, 12, s => s.I64(0));

        // MPSC_SL71_START_GAME: seat, remaining money, bet, free spins, bonus, action id.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U8(0).U32(ActionId);

        // MPSC_SL71_RESULT_INFO: social round, spin mode, symbols, pay lines, marks, line wins, bonus, free spins, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).U8(s.Action).Raw(symbols);
            Zeros(b, Lines + Reels * Rows + 2 * Lines).U8(0).U8(0).I64(0).U32(ActionId);
        }
    }
}
