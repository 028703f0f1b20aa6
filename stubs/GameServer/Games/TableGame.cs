// Stand-in of the game's game server: what the table games (baccarat, sic bo, roulette, hold'em, blackjack, bingo, video poker) share on the game link.
using System;
using System.Linq;
using P = FPPacket;

namespace GameServer.Games
{
    // A table where only this link's user sits (the other seats stay empty); the stakes follow the
    // blind option the user entered with. Each game is a subclass in its own file.
    public abstract class TableGame : IGameHandler
    {
        public abstract int[] GameTypes { get; }
        public abstract void OnEnter(Link link);
        public abstract bool OnRequest(Link link, Packet request);

        // The user's seat once seated (-1 before), the stage's number, the round's action id.
        protected sbyte MySeat = -1;
        protected uint Stage, ActionId;
        public sbyte UserSeat => MySeat;

        // The blind step the user entered with (1 to 6), and the table's stakes from it: its small
        // bet as the lobby lists it (1: 100, 2: 1 000, ...).
        protected static int Step(Link link) => Math.Clamp((int)link.Connect.wBlindOptionNo, 1, 6);
        protected static long MinBet(Link link) => Lobby.Small(Step(link));
        protected static long MaxBet(Link link) => 100 * MinBet(link);
        // The five chips the table offers: 1, 5, 10, 50 and 100 times its smallest bet.
        protected static long[] Chips(Link link) => new long[] { 1, 5, 10, 50, 100 }.Select(x => x * MinBet(link)).ToArray();

        // One seat's record (MS_SeatData); an empty seat (state 0) is all zeros. State 2 is seated.
        protected static Body Seat(Body b, Account a)
        {
            if (a == null) return b.Raw(new byte[122]);
            return b.U32(2).I32(a.Usn).I64(a.Chips).U8(1).U8(a.Level).I64(0).Text(a.Nick, 33).U8(0).U8(0).Text("", 3).U8(0).I32(0).Text(a.Id, 51).U16(0);
        }

        // The table's seats, the user's where seated.
        protected Body Seats(Body b, Account a, int count)
        {
            for (int i = 0; i < count; i++) Seat(b, i == MySeat ? a : null);
            return b;
        }

        // MPCS_SitDownReq -> MPSC_SEAT_DOWN3: the user takes the seat asked for, with all the
        // user's chips; MPSC_CHANGE_ACCOUNT moves them off the account outside the table (and into
        // play, where the game doesn't take them from the seat's record: inPlay).
        protected void SitDown(Link link, Packet p, bool inPlay)
        {
            var q = p.Read(r => new MPCS_SitDownReq { bType = r.U8(), bAutoSitdownType = r.U8(), cSeat = (sbyte)r.U8() });
            MySeat = q.cSeat;
            long chips = link.Account.Chips;
            link.Send(P.HPD_PLAY, P.MPSC_SEAT_DOWN3_TAG, b => Seat(b.U8(MySeat), link.Account), "seat " + MySeat + " chips " + chips);
            link.Send(P.HPD_SYS, P.MPSC_CHANGE_ACCOUNT_TAG, b => b.I64(-chips).I64(inPlay ? chips : 0));
        }

        // A stage opens (MPSC_STAGE_INFO) with a new action id for its bets, the last one cleared first.
        protected void OpenStage(Link link)
        {
            if (Stage > 0) link.Send(P.HPD_PLAY, P.MPSC_STAGE_CLEAR_TAG);
            Stage++;
            ActionId++;
            link.Send(P.HPD_PLAY, P.MPSC_STAGE_INFO_TAG, b => b.U32(Stage).U8(0xFF).U32(0), "stage " + Stage);
        }

        // The table's state (MPSC_TABLE_STATE), as each game numbers its states.
        protected static void State(Link link, uint state) => link.Send(P.HPD_PLAY, P.MPSC_TABLE_STATE_TAG, b => b.U32(state), "state " + state);

        // A timer (MPSC_TIME_INFO): type 1 starts one of so many seconds, type 0 stops it.
        protected static void Timer(Link link, int type, int seconds, int seat = -1) =>
            link.Send(P.HPD_PLAY, P.MPSC_TIME_INFO_TAG, b => b.U8(type).U8(seconds).U8(seat), (type == 0 ? "timer off" : seconds + " s"));

        // The stage ends: MPSC_STAGE_END_REQ, which the client answers with MPCS_STAGE_END_RES.
        protected static void EndStage(Link link) => link.Send(P.HPD_PLAY, P.MPSC_STAGE_END_REQ_TAG);

        protected bool IsStageEnd(Packet p) => p.HWord == P.HPD_PLAY && p.LWord == P.MPCS_STAGE_END_RES_TAG;
        protected static bool IsSitDown(Packet p) => p.HWord == FPPacket_R.HPD_PLAY_R && p.LWord == FPPacket_R.MPCS_SITDOWN_REQ_TAG;

        protected void ReadStageEnd(Packet p)
        {
            var q = p.Read(r => new MPCS_STAGE_END_RES { dwStageNo = r.U32() });
            p.Note = " stage " + q.dwStageNo;
        }

        // A shuffled deck of the 52 cards (1..52: clubs, hearts, diamonds, spades).
        protected static byte[] Deck() => Enumerable.Range(1, 52).Select(c => (byte)c).OrderBy(_ => Random.Shared.Next()).ToArray();

        // Takes a bet from the user's chips (the client has checked it against them).
        protected static void Take(Link link, long amount) => link.Account.Chips -= amount;
    }
}
