// Stand-in of the game's game server: the Pirate slot machine's table (game type 66, a social boss slot of six seats).
using System.Linq;
using S = FPPacketSL66;

namespace GameServer.Games
{
    // Three reels of three, 13 symbols, 13 pay lines; the chip is the whole bet (PirateObjManager's
    // one line), so the chips cover its 15 lines (nSelectLine). The user alone in seat 0; no boss
    // comes, so no attack lands and nothing is paid.
    public sealed class PirateSlot : ReelTable
    {
        public override int[] GameTypes => new[] { 66 };

        // Options, the table (table, no boss, the user's chips, the bet chips, a ten-minute jackpot
        // limit, no boss stamina, share reward or table points, the six seats), the chips into
        // play, then the start: the lowest chip, no free spins.
        public override void OnEnter(Link link)
        {
            long[] chips = Chips(link).Select(c => 15 * c).ToArray();
            Account a = link.Account;
            Options(link);
            link.Send(S.HPD_SL66, S.MPSC_SL66_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).I32(0).I64(a.Chips);
                foreach (long c in chips) b.I64(c);
                b.U16(600).I64(0).U32(0).I64(0).U16(0);
                for (int i = 0; i < 6; i++) Seat(b, i == 0 ? a : null).I64(0);
            }, "seat 0, chips " + string.Join("/", chips));
            InPlay(link);
            link.Send(S.HPD_SL66, S.MPSC_SL66_START_GAME_TAG, b => b.U8(0).I64(a.Chips).U32((uint)chips[0]).U8(0).U32(ActionId), "action " + ActionId);
        }

        // MPCS_SL66_SELECT_REQ (action 0 a paid spin, 1 a free one) -> MPSC_SL66_RESULT_INFO, then the stage clear.
        public override bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != S.HPD_SL66 || p.LWord != S.MPCS_SL66_SELECT_REQ_TAG) return false;
            var q = p.Read(r => new MPCS_SL66_SELECT_REQ { dwBetMoney = r.U32(), dwTableActionID = r.U32(), bActionType = r.U8() });
            p.Note = " " + (q.bActionType == 0 ? Take(link, q.dwBetMoney) : "free spin");
            byte[] symbols = Draw(9, FPDefineSL66.SL66_MARK_IN_WHEEL);
            ActionId++;
            link.Send(S.HPD_SL66, S.MPSC_SL66_RESULT_INFO_TAG,
                b => b.I32(0).Raw(symbols).Raw(new byte[13 + 9 + 26]).U8(0).I64(0).I64(0).U32(ActionId), "symbols " + string.Join(",", symbols) + ", no attack, nothing won");
            StageClear(link);
            return true;
        }
    }
}
