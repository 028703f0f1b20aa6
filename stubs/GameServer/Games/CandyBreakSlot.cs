// Stand-in of the game's game server: the CandyBreak slot machine's table (game type 69, a social cascade slot of twelve seats).
using S = FPPacketSL69;

namespace GameServer.Games
{
    // Five columns of four, 14 candies; a bet is the whole bet on its 25 lines (the client divides
    // the table's chips by 25). The user alone in seat 0. A result is one fill that breaks nothing.
    public sealed class CandyBreakSlot : ReelTable
    {
        public override int[] GameTypes => new[] { 69 };

        // Options, the table (table, no social round, the user's chips, the whole bets, a
        // ten-minute social limit, no share reward or table points, the twelve seats), the chips
        // into play, then the start: the lowest bet, no free spins, no specials or bonus.
        public override void OnEnter(Link link)
        {
            long[] chips = Chips(link);
            Account a = link.Account;
            Options(link);
            link.Send(S.HPD_SL69, S.MPSC_SL69_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I32(0).I64(a.Chips);
                foreach (long c in chips) b.I64(c * 25);
                b.U16(600).U32(0).I64(0);
                for (int i = 0; i < 12; i++) Seat(b, i == 0 ? a : null).I64(0);
            }, "seat 0, chips " + string.Join("/", chips) + " a line");
            InPlay(link);
            link.Send(S.HPD_SL69, S.MPSC_SL69_START_GAME_TAG, b => b.U8(0).I64(a.Chips).U32((uint)chips[0] * 25).U8(0).U32(0).U8(0).U32(ActionId), "action " + ActionId);
        }

        // MPCS_SL69_SELECT_REQ (action 0 a paid spin, else a free one) -> MPSC_SL69_RESULT_INFO, then the stage clear.
        public override bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != S.HPD_SL69 || p.LWord != S.MPCS_SL69_SELECT_REQ_TAG) return false;
            var q = p.Read(r => new MPCS_SL69_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            p.Note = " " + (q.bActionType == 0 ? Take(link, q.dwBetMoney) : "free spin");
            byte[] candies = Draw(20, 14);
            ActionId++;
            // One step (bBreakCheckCnt 1): the board, nothing marked or broken, no combo or special.
            link.Send(S.HPD_SL69, S.MPSC_SL69_RESULT_INFO_TAG,
                b => b.I32(0).U8(q.bActionType == 0 ? 0 : 1).U8(0).U8(0).U8(1).U8(0).U32(0).I64(0).U32(ActionId).Raw(candies).Raw(new byte[20 + 7 + 14 + 2]),
                "candies " + string.Join(",", candies) + ", nothing broken or won");
            StageClear(link);
            return true;
        }
    }
}
