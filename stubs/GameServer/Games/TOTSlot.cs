// Stand-in of the game's game server: the trick-or-treat slot machine's table (game type 70, TOTSlotManager).
namespace GameServer.Games
{
    public sealed class TOTSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 70 };
        protected override int Group => FPPacketSL70.HPD_SL70;
        protected override int Lines => 20;
        protected override int Symbols => FPDefineSL70.SL70_MARK_IN_WHEEL;
        protected override bool TableFirst => true;

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL70_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL70_TABLE_INFO: 12 seats, each with its points.
        protected override void Table(Body b, Link link) => SocialTable(b, 0, link.Account, 12, s => s.I64(0));

        // MPSC_SL70_START_GAME: seat, remaining money, bet, free spins, bonus, action id.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U8(0).U32(ActionId);

        // MPSC_SL70_RESULT_INFO: social round, spin mode, symbols, pay lines, marks, line wins, bonus, free spins, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).U8(s.Action).Raw(symbols);
            Zeros(b, Lines + Reels * Rows + 2 * Lines).U8(0).U8(0).I64(0).U32(ActionId);
        }
    }
}
