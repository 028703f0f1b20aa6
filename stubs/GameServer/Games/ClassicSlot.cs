// Stand-in of the game's game server: the Classic slot machine's table (game type 62).
using S = FPPacketSL;

namespace GameServer.Games
{
    // Five reels of three, 11 symbols, 20 pay lines; its chips come in MPSC_SC_BETTING_CHIPS.
    public sealed class ClassicSlot : ReelTable
    {
        public override int[] GameTypes => new[] { 62 };

        // Options, the table (table, the user's chips, the blinds, the seat), the bet chips, the
        // chips into play, then the start: the lowest chip on 20 lines, no free spins.
        public override void OnEnter(Link link)
        {
            long[] chips = Chips(link);
            Options(link);
            link.Send(S.HPD_SL, S.MPSC_SL_TABLE_INFO_TAG, b => b.U32(link.Connect.wTableNo).I64(link.Account.Chips).I64(chips[0]).I64(2 * chips[0]).U8(0), "chips " + link.Account.Chips);
            link.Send(S.HPD_SL, S.MPSC_SC_BETTING_CHIPS_TAG, b => { foreach (long c in chips) b.I64(c); }, string.Join("/", chips));
            InPlay(link);
            link.Send(S.HPD_SL, S.MPSC_SL_START_GAME_TAG, b => b.U8(0).I64(link.Account.Chips).I32((int)chips[0]).U8(20).U8(0).U32(ActionId), "action " + ActionId);
        }

        // MPCS_SL_SELECT_REQ (a bet of 255 is a free spin) -> MPSC_SL62_RESULT_INFO, then the stage clear.
        public override bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != S.HPD_SL62 || p.LWord != S.MPCS_SL_SELECT_REQ_TAG) return false;
            var q = p.Read(r => new MPCS_SL_SELECT_REQ { nBetMoney = r.I32(), bPayLine = r.U8(), dwTableActionID = r.U32() });
            p.Note = " " + (q.nBetMoney == 255 ? "free spin" : Take(link, (long)q.nBetMoney * q.bPayLine));
            byte[] symbols = Draw(15, FPDefineClassicSL.CS_MARK_IN_WHEEL);
            ActionId++;
            link.Send(S.HPD_SL62, S.MPSC_SL62_RESULT_INFO_TAG,
                b => b.Raw(symbols).Raw(new byte[20]).U8(0).I64(0).U32(ActionId), "symbols " + string.Join(",", symbols) + ", nothing won");
            StageClear(link);
            return true;
        }
    }
}
