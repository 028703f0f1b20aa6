// Stand-in of the game's game server: the Pang slot machine's table (game type 64, a social cascade slot of six seats).
using S = FPPacketSL64;

namespace GameServer.Games
{
    // Five columns of three, 12 symbols, 30 pay lines; the user alone in seat 0. A result is one
    // drop that clears nothing (one cascade step, nothing marked, nothing won).
    public sealed class PangSlot : ReelTable
    {
        public override int[] GameTypes => new[] { 64 };

        // Options, the table (table, no social round, the user's chips, the bet chips, a ten-minute
        // social limit, no share reward or table points, the free-spin gauge's 15, the six seats),
        // the chips into play, then the start: the lowest chip on 30 lines, no free spins, empty gauges.
        public override void OnEnter(Link link)
        {
            long[] chips = Chips(link);
            Account a = link.Account;
            Options(link);
            link.Send(S.HPD_SL64, S.MPSC_SL64_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I32(0).I64(a.Chips);
                foreach (long c in chips) b.I64(c);
                b.U16(600).U32(0).I64(0).U16(0).U8(FPDefineSL64.SL64_FREESPIN_COUNT);
                for (int i = 0; i < 6; i++) Seat(b, i == 0 ? a : null).I64(0);
            }, "seat 0, chips " + string.Join("/", chips));
            InPlay(link);
            link.Send(S.HPD_SL64, S.MPSC_SL64_START_GAME_TAG, b => b.U8(0).I64(a.Chips).U32((uint)chips[0]).U8(30).U8(0).U32(0).U32(ActionId), "action " + ActionId);
        }

        // MPCS_SL64_SELECT_REQ (type 0 a paid spin, 1 a free one) -> MPSC_SL64_RESULT_INFO, then the stage clear.
        public override bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != S.HPD_SL64 || p.LWord != S.MPCS_SL64_SELECT_REQ_TAG) return false;
            var q = p.Read(r => new MPCS_SL64_SELECT_REQ { dwBetMoney = r.U32(), bPayLine = r.U8(), dwTableActionID = r.U32(), bType = r.U8() });
            p.Note = " " + (q.bType == 0 ? Take(link, (long)q.dwBetMoney * q.bPayLine) : "free spin");
            byte[] symbols = Draw(15, 12);
            ActionId++;
            link.Send(S.HPD_SL64, S.MPSC_SL64_RESULT_INFO_TAG,
                b => b.I32(0).U8(1).U32(0).U8(0).I64(0).U8(0).U32(ActionId).Raw(new byte[FPDefineSL64.SL64_MAX_PAYLINE + 15 + 16]).Raw(symbols),
                "symbols " + string.Join(",", symbols) + ", nothing cleared or won");
            StageClear(link);
            return true;
        }
    }
}
