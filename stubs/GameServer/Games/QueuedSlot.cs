// Stand-in of the game's game server: the table of a slot machine that sends its spin only once the start has come (SG, JB, SeaStory, WA, Panda, Alice, FSB).
using System;
using System.Linq;

namespace GameServer.Games
{
    // The table these machines share: on entering, the option info (every bet open), the table info,
    // the user's chips brought to the table (MPSC_CHANGE_ACCOUNT) and the start; each spin request
    // (LWord 0x0B) answered with the result (0x0C) and MPSC_STAGE_CLEAR. Each machine's own file gives
    // its game type, its lines and reel symbols, and writes its bodies as its client's ReadContent
    // reads them. A result holds random symbols and no win; the stand-in's results never bring a bonus
    // or free spins, so these machines send no bonus request, and a free or re-spin request (action
    // type other than 0) takes no bet.
    public abstract class QueuedSlot : IGameHandler
    {
        public abstract int[] GameTypes { get; }
        // What a bet per line is multiplied by (the client's own spin cost), and the ids a reel shows (1 to Symbols).
        protected abstract int Lines { get; }
        protected abstract int Symbols { get; }

        protected abstract void TableInfo(Body b, Link link);
        protected abstract void StartGame(Body b, Link link);
        // The spin request read into the machine's request class: its action type and bet per line.
        protected abstract (int action, long bet) ReadSpin(Packet p);
        // The result, the symbols drawn reel by reel (as the client reads them).
        protected abstract void Result(Body b, byte[] symbols);

        // The table's four bets per line, from its blind step's small bet (100, 1 000, ...): 1, 10, 100
        // and 1 000 of them.
        protected long[] Bets;
        // Sent in the start and in each result; the next request echoes it.
        protected uint ActionId = 1;
        protected int HWord => 0x1000 + GameTypes[0];

        public void OnEnter(Link link)
        {
            long small = 100L * (long)Math.Pow(10, Math.Max(1, (int)link.Connect.wBlindOptionNo) - 1);
            Bets = new[] { small, 10 * small, 100 * small, 1000 * small };
            long chips = link.Account.Chips;
            G2Slots.Options(link);
            link.Send(HWord, 0x01, b => TableInfo(b, link), "chips " + chips + ", bets " + string.Join("/", Bets));
            G2Slots.IntoPlay(link);
            link.Send(HWord, 0x02, b => StartGame(b, link), "table action " + ActionId);
        }

        public bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != HWord || p.LWord != 0x0B) return false;
            (int action, long bet) = ReadSpin(p);
            if (action == 0) link.Account.Chips -= bet * Lines;
            ActionId++;
            byte[] symbols = G2Slots.Draw(Reels * Rows, Symbols);
            p.Note = " action " + action + ", bet " + bet + " x " + Lines + " lines";
            link.Send(HWord, 0x0C, b => Result(b, symbols), "symbols " + string.Join("/", Enumerable.Range(0, Reels)
                .Select(i => string.Join(",", symbols.Skip(i * Rows).Take(Rows)))) + ", no win, chips " + link.Account.Chips);
            G2Slots.StageClear(link);
            return true;
        }

        protected virtual int Reels => 5;
        protected virtual int Rows => 3;

        // Empty seats, pay tables and counters; a seat's record as SL_SeatData reads it.
        protected static void Zero(Body b, int bytes) => b.Raw(new byte[bytes]);
        protected static readonly int Seat = new SL_SeatData().ReadContents(new byte[4096], 0);
    }
}
