// Stand-in of the game's game server: the Vegas slot machine's table (game type 63, a social slot of six seats).
using S = FPPacketSL;
using V = FPPacketSocialSL;

namespace GameServer.Games
{
    // Five reels of three, 13 symbols, 25 pay lines; the user alone in seat 0. Its start and chips
    // come under the HPD_SL group, its table, spins and results under its own.
    public sealed class VegasSlot : ReelTable
    {
        public override int[] GameTypes => new[] { 63 };

        // Options, the table (table, social round, the user's chips, the blinds, no bonus or
        // re-spin, no table points, the six seats), the bet chips, the chips into play, then the
        // start: the lowest chip on 25 lines, no free spins.
        public override void OnEnter(Link link)
        {
            long[] chips = Chips(link);
            Account a = link.Account;
            Options(link);
            link.Send(V.HPD_SL63, V.MPSC_SL63_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I32(0).I64(a.Chips).I64(chips[0]).I64(2 * chips[0]).U8(0).U8(0).U8(0).I64(0);
                for (int i = 0; i < 6; i++) Seat(b, i == 0 ? a : null).I64(0);
            }, "seat 0, chips " + a.Chips);
            link.Send(S.HPD_SL, S.MPSC_SC_BETTING_CHIPS_TAG, b => { foreach (long c in chips) b.I64(c); }, string.Join("/", chips));
            InPlay(link);
            link.Send(S.HPD_SL, S.MPSC_SL_START_GAME_TAG, b => b.U8(0).I64(a.Chips).I32((int)chips[0]).U8(25).U8(0).U32(ActionId), "action " + ActionId);
        }

        // MPCS_SL63_SELECT_REQ (a spin, re-spin, free spin or bonus result) -> MPSC_SL63_RESULT_INFO,
        // then the stage clear; a bonus result is answered as one, nothing won.
        public override bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != V.HPD_SL63 || p.LWord != V.MPCS_SL63_SELECT_REQ_TAG) return false;
            var q = p.Read(r => new MPCS_SL63_SELECT_REQ { nBetMoney = r.I32(), bPayLine = r.U8(), dwTableActionID = r.U32(), bType = r.U8() });
            var type = (Me_SL63_REQUEST)q.bType;
            p.Note = " " + (type == Me_SL63_REQUEST.SL63_REQ_SELECT ? Take(link, (long)q.nBetMoney * q.bPayLine) : type.ToString());
            byte[] symbols = Draw(15, FPDefineSocialSL.SL_MARK_IN_WHEEL);
            ActionId++;
            link.Send(V.HPD_SL63, V.MPSC_SL63_RESULT_INFO_TAG,
                b => b.I32(0).U8(type == Me_SL63_REQUEST.SL63_REQ_BONUS_RESULT ? 1 : 0).Raw(symbols).Raw(new byte[25]).U8(0).U8(0).U8(0).U8(0).I64(0).U32(ActionId),
                "symbols " + string.Join(",", symbols) + ", nothing won");
            StageClear(link);
            return true;
        }
    }
}
