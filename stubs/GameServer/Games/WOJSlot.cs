// Stand-in of the game's game server: the wheel-of-jackpot slot machine's table (game type 75, WOJManager).
namespace GameServer.Games
{
    public sealed class WOJSlot : SpinTable
    {
        public override int[] GameTypes => new[] { 75 };
        protected override int Group => FPPacketSL75.HPD_SL75;
        protected override int Reels => FPDefineSL75.SL75_NUM_OF_WHEEL;
        protected override int Rows => FPDefineSL75.SL75_VIEW_LINE;
        protected override int Lines => FPDefineSL75.SL75_MAX_PAYLINE;
        protected override int Symbols => FPDefineSL75.SL75_MARK_IN_WHEEL;
        protected override bool TableFirst => true;

        protected override Spin ReadSpin(Packet p)
        {
            var q = p.Read(r => new MPCS_SL75_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            return new Spin(q.bActionType, q.dwBetMoney, Lines);
        }

        // MPSC_SL75_TABLE_INFO: table, account, bets, share reward, the pay table (no pays here); no seats.
        protected override void Table(Body b, Link link)
        {
            Zeros(Head(b, 0, link.Account, false).U32(0), 4 * FPDefineSL75.SL75_MARK_IN_WHEEL * FPDefineSL75.SL75_NUM_OF_WHEEL);
        }

        // The table info lists no seats: MPSC_SEAT_DOWN3 seats the player (seat 0, its record).
        protected override void AfterTable(Link link) =>
            link.Send(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, b => Seat(b.U8(0), link.Account), "the player in seat 0");

        // MPSC_SL75_START_GAME: seat, remaining money, bet, bonus, free spins, action id.
        protected override void Start(Body b, Account a) => StartHead(b, a).U8(0).U8(0).U32(ActionId);

        // MPSC_SL75_RESULT_INFO: social round, spin mode, symbols, pay lines, marks, line wins,
        // tension cells and lines, gauge, bonus, free spins, gain, action id.
        protected override void Result(Body b, byte[] symbols, Spin s)
        {
            b.I32(0).U8(s.Action).Raw(symbols);
            Zeros(b, Lines + Reels * Rows + 2 * Lines + Reels * Rows + Reels).U8(0).U8(0).U8(0).I64(0).U32(ActionId);
        }
    }
}
