// Stand-in of the game's game server: what the slot machines share on the game link (options, chips brought into play, a spin's bet and draw, the stage clear).
using System;
using System.Linq;
using P = FPPacket;

namespace GameServer.Games
{
    // One slot machine's table for this link's user: its chips follow the blind option the user
    // entered with; every spin's symbols are drawn at random and win nothing. Each machine is a
    // subclass in its own file.
    public abstract class ReelTable : IGameHandler
    {
        public abstract int[] GameTypes { get; }
        public abstract void OnEnter(Link link);
        public abstract bool OnRequest(Link link, Packet request);

        // The table's action id: each request echoes the last one sent, each result sends a new one.
        protected uint ActionId = 1;

        // The blind option's small bet: 100, 1 000, ... as the lobby lists them (option 0, a join
        // with no channel picked, is the first).
        static long Small(Link link) => 100L * (long)Math.Pow(10, Math.Clamp((int)link.Connect.wBlindOptionNo, 1, 6) - 1);

        // The four bet chips: 1, 2, 5 and 10 small bets.
        protected static long[] Chips(Link link) => new long[] { 1, 2, 5, 10 }.Select(x => x * Small(link)).ToArray();

        // MPSC_SL_OPTION_INFO: no bet or auto-spin level limits, and the auto-spin counts.
        protected static void Options(Link link) =>
            link.Send(FPPacketSL.HPD_SL_COMMON, FPPacketSL.MPSC_SL_OPTION_INFO_TAG, b =>
            {
                for (int i = 0; i < 8; i++) b.U32(0);
                foreach (uint n in new uint[] { 10, 25, 50, 100 }) b.U32(n);
            }, "no limits");

        // MPSC_CHANGE_ACCOUNT, after the table info: the channel's suited buy-in (100 small bets, as
        // the lobby lists it), or all the user's chips if fewer, brought into play: the money each
        // spin is checked against.
        protected static void InPlay(Link link)
        {
            long amount = Math.Min(link.Account.Chips, 100 * Small(link));
            link.Send(P.HPD_SYS, P.MPSC_CHANGE_ACCOUNT_TAG, b => b.I64(-amount).I64(amount), "in play " + amount + " of " + link.Account.Chips);
        }

        // A spin's bet, taken from the user's chips (the client has checked it against its money).
        protected static string Take(Link link, long bet)
        {
            link.Account.Chips -= bet;
            return "bet " + bet + " chips " + link.Account.Chips;
        }

        // So many symbols, each drawn among ids 1..count.
        protected static byte[] Draw(int cells, int count) => Enumerable.Range(0, cells).Select(_ => (byte)Random.Shared.Next(1, count + 1)).ToArray();

        // One seat's record (MS_SeatData): the user seated (state 1) with nothing in play yet, or
        // an empty seat (all zeros).
        protected static Body Seat(Body b, Account a) => a == null ? b.Raw(new byte[122]) :
            b.U32(1).I32(a.Usn).I64(0).U8(0).U8(a.Level).I64(0).Text(a.Nick, 33).U8(0).U8(0).Text("", 3).U8(0).I32(0).Text(a.Id, 51).U16(0);

        // MPSC_STAGE_CLEAR: the spin is over, the next may go.
        protected static void StageClear(Link link) => link.Send(P.HPD_PLAY, P.MPSC_STAGE_CLEAR_TAG);
    }
}
