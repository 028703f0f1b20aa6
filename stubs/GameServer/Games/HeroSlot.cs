// Stand-in of the game's game server: the Hero slot machine's table (game type 52).
using S = FPPacketSL52;

namespace GameServer.Games
{
    // Five reels of three, 15 symbols, 20 pay lines.
    public sealed class HeroSlot : ReelTable
    {
        public override int[] GameTypes => new[] { 52 };

        // Options, the table (seat, table, the user's chips, the bet chips, no share reward), the
        // chips into play, then the start: the lowest chip on 20 lines, no free spins.
        public override void OnEnter(Link link)
        {
            long[] chips = Chips(link);
            Options(link);
            link.Send(S.HPD_SL52, S.MPSC_SL52_TABLE_INFO_TAG, b =>
            {
                b.U8(0).U32(link.Connect.wTableNo).I64(link.Account.Chips);
                foreach (long c in chips) b.I64(c);
                b.U32(0);
            }, "chips " + string.Join("/", chips));
            InPlay(link);
            link.Send(S.HPD_SL52, S.MPSC_SL52_START_GAME_TAG, b => b.U8(0).I64(link.Account.Chips).U32((uint)chips[0]).U8(20).U8(0).U32(ActionId), "action " + ActionId);
        }

        // MPCS_SL52_SELECT_REQ (action 0 a paid spin, 1 a free one) -> MPSC_SL52_RESULT_INFO, then the stage clear.
        public override bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != S.HPD_SL52 || p.LWord != S.MPCS_SL52_SELECT_REQ_TAG) return false;
            var q = p.Read(r => new MPCS_SL52_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), bPayLine = r.U8(), dwTableActionID = r.U32() });
            p.Note = " " + (q.bActionType == 0 ? Take(link, (long)q.dwBetMoney * q.bPayLine) : "free spin");
            byte[] symbols = Draw(15, FPDefineSL52.SL52_MARK_IN_WHEEL);
            ActionId++;
            link.Send(S.HPD_SL52, S.MPSC_SL52_RESULT_INFO_TAG,
                b => b.U8(q.bActionType).U8(q.bPayLine).Raw(symbols).Raw(new byte[20 + 15 + 40]).U8(0).U8(0).I64(0).U32(ActionId), "symbols " + string.Join(",", symbols) + ", nothing won");
            StageClear(link);
            return true;
        }
    }
}
