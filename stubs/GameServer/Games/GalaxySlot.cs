// Stand-in of the game's game server: the Galaxy slot machine's table (game type 68, a social slot of twelve seats).
using S = FPPacketSL68;

namespace GameServer.Games
{
    // Five reels of three, 14 symbols, 30 pay lines (GalaxyObjManager's fixed 30); the user alone
    // in seat 0. GalaxySlotManager sends every spin as action 0; no free spins come here, so each is paid.
    public sealed class GalaxySlot : ReelTable
    {
        public override int[] GameTypes => new[] { 68 };

        // Options, the table (table, no social round, the user's chips, the bet chips, a ten-minute
        // social limit, no share reward or table points, the twelve seats), the chips into play,
        // then the start: the lowest chip, no free spins, no bonus.
        public override void OnEnter(Link link)
        {
            long[] chips = Chips(link);
            Account a = link.Account;
            Options(link);
            link.Send(S.HPD_SL68, S.MPSC_SL68_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I32(0).I64(a.Chips);
                foreach (long c in chips) b.I64(c);
                b.U16(600).U32(0).I64(0);
                for (int i = 0; i < 12; i++) Seat(b, i == 0 ? a : null).I64(0);
            }, "seat 0, chips " + string.Join("/", chips));
            InPlay(link);
            link.Send(S.HPD_SL68, S.MPSC_SL68_START_GAME_TAG, b => b.U8(0).I64(a.Chips).U32((uint)chips[0]).U8(0).U8(0).U32(ActionId), "action " + ActionId);
        }

        // MPCS_SL68_SELECT_REQ -> MPSC_SL68_RESULT_INFO, then the stage clear.
        public override bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != S.HPD_SL68 || p.LWord != S.MPCS_SL68_SELECT_REQ_TAG) return false;
            var q = p.Read(r => new MPCS_SL68_SELECT_REQ { bActionType = r.U8(), dwBetMoney = r.U32(), dwTableActionID = r.U32() });
            p.Note = " " + Take(link, q.dwBetMoney * 30L);
            byte[] symbols = Draw(15, FPDefineSL68.SL68_MARK_IN_WHEEL);
            ActionId++;
            link.Send(S.HPD_SL68, S.MPSC_SL68_RESULT_INFO_TAG,
                b => b.I32(0).U8(0).Raw(symbols).Raw(new byte[30 + 15 + 60]).U8(0).U8(0).I64(0).U32(ActionId), "symbols " + string.Join(",", symbols) + ", nothing won");
            StageClear(link);
            return true;
        }
    }
}
