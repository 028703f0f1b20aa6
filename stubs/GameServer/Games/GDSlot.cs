// Stand-in of the game's game server: the golden-dragon slot machine's table (game type 74, GDSlotManager).
namespace GameServer.Games
{
    // The client asks no automatic seat for this machine (it is not in NetworkManager's auto-sit
    // list, so the connect carries the table's seat type, 0, from the lobby's TargetGameTable); the
    // stand-in seats the player in the table info as for the others, where GDSlotManager finds its
    // seat by its user number (OnResTableInfo).
    public sealed class GDSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 74 };
        protected override int Group => FPPacketSL74.HPD_SL74;
        protected override int Reels => FPDefineSL74.SL74_NUM_OF_WHEEL;
        protected override int Rows => FPDefineSL74.SL74_VIEW_LINE;
        protected override int Lines => FPDefineSL74.SL74_MAX_PAYLINE;
        protected override int Symbols => FPDefineSL74.SL74_MARK_IN_WHEEL;
        protected override bool TableFirst => true;

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL74_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL74_TABLE_INFO: 12 seats, each with its points, then the pay table (no pays here).
        protected override void Table(Body b, Link link)
        {
            SocialTable(b, 0, link.Account, 12, s => s.I64(0));
            Zeros(b, 4 * FPDefineSL74.SL74_MARK_IN_NORMAL * FPDefineSL74.SL74_NUM_OF_WHEEL);
        }

        // MPSC_SL74_START_GAME: seat, remaining money, bet, four gauges, bonus, free spins, action id.
        protected override void Start(Body b, Account a) => Zeros(StartHead(b, a), 4).U8(0).U8(0).U32(ActionId);

        // MPSC_SL74_RESULT_INFO: social round, spin mode, symbols, pay lines, marks, line wins, gauge, bonus, free spins, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).U8(s.Action).Raw(symbols);
            Zeros(b, Lines + Reels * Rows + 2 * Lines).U8(0).U8(0).U8(0).I64(0).U32(ActionId);
        }
    }
}
