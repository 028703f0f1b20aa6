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
        static readonly Random s_Random = new Random();

        public abstract int[] GameTypes { get; }
        // What a bet per line is multiplied by (the client's own spin cost), and the ids a reel shows.
        protected abstract int Lines { get; }
        protected abstract int FirstSymbol { get; }
        protected abstract int LastSymbol { get; }

        protected abstract void TableInfo(Body b, Link link);
        protected abstract void StartGame(Body b, Link link);
        // The spin request read into the machine's request class: its action type and bet per line.
        protected abstract (int action, long bet) ReadSpin(Packet p);
        protected abstract void Result(Body b, byte[,] symbols);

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
            link.Send(FPPacketSL.HPD_SL_COMMON, FPPacketSL.MPSC_SL_OPTION_INFO_TAG, b => b.Raw(new byte[12 * 4]), "every bet open");
            link.Send(HWord, 0x01, b => TableInfo(b, link), "bets " + string.Join("/", Bets));
            link.Send(FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, b => b.I64(-chips).I64(chips), chips + " chips to play");
            link.Send(HWord, 0x02, b => StartGame(b, link), "table action " + ActionId);
        }

        public bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != HWord || p.LWord != 0x0B) return false;
            (int action, long bet) = ReadSpin(p);
            long cost = action == 0 ? bet * Lines : 0;
            if (cost > link.Account.Chips)
            {
                p.Note = " (" + cost + " is more than the user's " + link.Account.Chips + " chips)";
                return true;
            }
            link.Account.Chips -= cost;
            ActionId++;
            byte[,] symbols = new byte[Reels, Rows];
            for (int i = 0; i < Reels; i++)
                for (int j = 0; j < Rows; j++) symbols[i, j] = (byte)s_Random.Next(FirstSymbol, LastSymbol + 1);
            p.Note = " action " + action + ", bet " + bet + " x " + Lines + " lines";
            link.Send(HWord, 0x0C, b => Result(b, symbols), "symbols " + string.Join("/", Enumerable.Range(0, Reels)
                .Select(i => string.Join(",", Enumerable.Range(0, Rows).Select(j => symbols[i, j])))) + ", no win, chips " + link.Account.Chips);
            link.Send(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG);
            return true;
        }

        protected virtual int Reels => 5;
        protected virtual int Rows => 3;

        // Empty seats, pay tables and counters.
        protected static void Zero(Body b, int bytes) => b.Raw(new byte[bytes]);

        protected static void Symbols(Body b, byte[,] symbols)
        {
            for (int i = 0; i < symbols.GetLength(0); i++)
                for (int j = 0; j < symbols.GetLength(1); j++) b.U8(symbols[i, j]);
        }
    }
}
