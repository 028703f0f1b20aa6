// Stand-in of the game's game server: the Wild Western slot machine's table (game type 67, a social slot of six seats).
using S = FPPacketSL67;

namespace GameServer.Games
{
    // Five reels of three, 14 symbols, 25 pay lines (WWObjManager's fixed 25); the user alone in
    // seat 0; no bullets are collected, so no bonus game comes.
    public sealed class WWSlot : ReelTable
    {
        public override int[] GameTypes => new[] { 67 };

        // Options, the table (table, no social round, the user's chips, the bet chips, a ten-minute
        // social limit, no share reward or table points, seven bullets to a bonus, the six seats),
        // the chips into play, then the start: the lowest chip, no free spins, no bullets or bonus.
        public override void OnEnter(Link link)
        {
            long[] chips = Chips(link);
            Account a = link.Account;
            Options(link);
            link.Send(S.HPD_SL67, S.MPSC_SL67_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I32(0).I64(a.Chips);
                foreach (long c in chips) b.I64(c);
                b.U16(600).U32(0).I64(0).U16(0).U8(7);
                for (int i = 0; i < 6; i++) Seat(b, i == 0 ? a : null).I64(0);
            }, "seat 0, chips " + string.Join("/", chips));
            InPlay(link);
            link.Send(S.HPD_SL67, S.MPSC_SL67_START_GAME_TAG, b => b.U8(0).I64(a.Chips).U32((uint)chips[0]).U8(0).U32(0).U8(0).U32(ActionId), "action " + ActionId);
        }

        // MPCS_SL67_SELECT_REQ (action 0 a paid spin, 1 a free one) -> MPSC_SL67_RESULT_INFO, then the stage clear.
        public override bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != S.HPD_SL67 || p.LWord != S.MPCS_SL67_SELECT_REQ_TAG) return false;
            var q = p.Read(r => new MPCS_SL67_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            p.Note = " " + (q.bActionType == 0 ? Take(link, q.dwBetMoney * 25L) : "free spin");
            byte[] symbols = Draw(15, FPDefineSL67.SL67_MARK_IN_WHEEL);
            ActionId++;
            link.Send(S.HPD_SL67, S.MPSC_SL67_RESULT_INFO_TAG,
                b => b.I32(0).U8(q.bActionType).Raw(symbols).Raw(new byte[25 + 15 + 50 + 4]).U8(0).U8(0).I64(0).U32(ActionId), "symbols " + string.Join(",", symbols) + ", no bullets, nothing won");
            StageClear(link);
            return true;
        }
    }
}
