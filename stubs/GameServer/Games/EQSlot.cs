// Stand-in of the game's game server: the EQ slot machine's table (game type 65, a social slot of six seats).
using S = FPPacketSL65;

namespace GameServer.Games
{
    // Five reels of three, 14 symbols, 30 pay lines; the user alone in seat 0. A spin's lines
    // follow its spin mode (1 normal and 16 free: 15 lines, 17 bonus: 30), as EQObjManager pairs them.
    public sealed class EQSlot : ReelTable
    {
        public override int[] GameTypes => new[] { 65 };

        // Options, the table (table, no social round, the user's chips, the bet chips, a ten-minute
        // social limit, no share reward or table points, the six seats), the chips into play, then
        // the start: the lowest chip, no free spins.
        public override void OnEnter(Link link)
        {
            long[] chips = Chips(link);
            Account a = link.Account;
            Options(link);
            link.Send(S.HPD_SL65, S.MPSC_SL65_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I32(0).I64(a.Chips);
                foreach (long c in chips) b.I64(c);
                b.U16(600).U32(0).I64(0).U16(0);
                for (int i = 0; i < 6; i++) Seat(b, i == 0 ? a : null).I64(0);
            }, "seat 0, chips " + string.Join("/", chips));
            InPlay(link);
            link.Send(S.HPD_SL65, S.MPSC_SL65_START_GAME_TAG, b => b.U8(0).I64(a.Chips).U32((uint)chips[0]).U8(15).U8(0).U32(ActionId), "action " + ActionId);
        }

        // MPCS_SL65_SELECT_REQ (type 0 a paid spin, 1 a free one) -> MPSC_SL65_RESULT_INFO, then the stage clear.
        public override bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != S.HPD_SL65 || p.LWord != S.MPCS_SL65_SELECT_REQ_TAG) return false;
            var q = p.Read(r => new MPCS_SL65_SELECT_REQ { dwBetMoney = r.U32(), bSpinMode = r.U8(), dwTableActionID = r.U32(), bType = r.U8() });
            p.Note = " " + (q.bType == 0 ? Take(link, (long)q.dwBetMoney * (q.bSpinMode == 17 ? 30 : 15)) : "free spin");
            byte[] symbols = Draw(15, FPDefineSL65.SL65_MARK_IN_WHEEL);
            ActionId++;
            link.Send(S.HPD_SL65, S.MPSC_SL65_RESULT_INFO_TAG,
                b => b.I32(0).U8(q.bSpinMode).Raw(symbols).Raw(new byte[30 + 15 + 60]).U8(0).U8(0).I64(0).U32(ActionId), "symbols " + string.Join(",", symbols) + ", nothing won");
            StageClear(link);
            return true;
        }
    }
}
