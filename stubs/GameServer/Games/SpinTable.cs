// Stand-in of the game's game server: a slot machine's table (TOT, BAB, TOM, DF, GD, WOJ, JW, CosmicWild each derive from it).
using System;
using System.Linq;

namespace GameServer.Games
{
    // The player alone at the table: its table info (the player in seat 0), the machine's options,
    // the chips moved to the table, the start; then each spin request answered with its result
    // (symbols drawn at random among the machine's ids, no win, no bonus, no free spin), the bet
    // taken from the user's chips for a paid spin, and the stage clear that frees the next spin.
    // Each machine writes its own table info, start and result as its client classes read them.
    public abstract class SpinTable : IGameHandler
    {
        public abstract int[] GameTypes { get; }
        // The machine's packet group (HWord), its reels and rows, its pay lines (a spin's bet is
        // per line, as the machine's getSelectedLine) and its highest symbol id (ids start at 1).
        protected abstract int Group { get; }
        protected abstract int Reels { get; }
        protected abstract int Rows { get; }
        protected abstract int Lines { get; }
        protected abstract int Symbols { get; }

        // Echoed by each spin request; each result gives the next one.
        protected uint ActionId = 1;
        // The table's four bet chips (per line), from the blind option the lobby joined.
        protected long[] Bets;
        protected static readonly Random Random = new Random();

        const int TableInfo = 1, StartGame = 2, SelectReq = 11, ResultInfo = 12;

        public void OnEnter(Link link)
        {
            Account a = link.Account;
            long small = Lobby.Small(Math.Max(1, (int)link.Connect.wBlindOptionNo));
            Bets = new[] { small, 2 * small, 5 * small, 10 * small };
            link.Send(Group, TableInfo, b => Table(b, a), "bets " + string.Join("/", Bets) + " a line, " + Lines + (Lines == 1 ? " line" : " lines") + ", the player in seat 0 (the connect asked auto-sit type " + link.Connect.bAutoSitdownType + ")");
            Seated(link);
            // MPSC_SL_OPTION_INFO: each bet and auto-spin count open from level 0, and the auto-spin counts.
            link.Send(FPPacketSL.HPD_SL_COMMON, FPPacketSL.MPSC_SL_OPTION_INFO_TAG, b =>
            {
                for (int i = 0; i < 8; i++) b.U32(0);
                foreach (int n in new[] { 10, 25, 50, 100 }) b.U32((uint)n);
            }, "all bets open");
            // MPSC_CHANGE_ACCOUNT: the user's chips move from the account to the table (the play money a spin checks).
            link.Send(FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, b => b.I64(-a.Chips).I64(a.Chips), "play money " + a.Chips);
            link.Send(Group, StartGame, b => Start(b, a), "action " + ActionId);
        }

        public bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != Group || p.LWord != SelectReq) return false;
            (byte action, uint bet) = ReadSpin(p);
            Account a = link.Account;
            // Action 0 is a paid spin; free spins and re-spins cost nothing.
            long cost = action == 0 ? bet * (long)Lines : 0;
            a.Chips -= cost;
            byte[,] symbols = Draw();
            ActionId++;
            link.Send(Group, ResultInfo, b => Result(b, symbols, action), "symbols " + string.Join(" ",
                Enumerable.Range(0, Reels).Select(i => string.Join(",", Enumerable.Range(0, Rows).Select(j => symbols[i, j])))) +
                ", no win, " + (cost > 0 ? bet + " x " + Lines + (Lines == 1 ? " line" : " lines") + " taken" : "free") + ", chips " + a.Chips);
            link.Send(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG);
            return true;
        }

        // The reels' cells: a symbol id drawn at random for each.
        protected virtual byte[,] Draw()
        {
            var symbols = new byte[Reels, Rows];
            for (int i = 0; i < Reels; i++)
                for (int j = 0; j < Rows; j++) symbols[i, j] = (byte)Random.Next(1, Symbols + 1);
            return symbols;
        }

        // What a machine whose table info lists no seats is told of the player's seat.
        protected virtual void Seated(Link link) { }

        // The spin request in the machine's own request class: its action type and bet per line.
        protected abstract (byte action, uint bet) ReadSpin(Packet p);
        protected abstract void Table(Body b, Account a);
        protected abstract void Start(Body b, Account a);
        protected abstract void Result(Body b, byte[,] symbols, byte action);

        // The table info's head as most machines have it: table, social round, account, bets,
        // social time, share reward, table points, then the seats (SL_SeatData: each with its points).
        protected void SocialTable(Body b, Account a, int seats, Action<Body> seatTail)
        {
            b.U32(0).I32(0).I64(a.Chips);
            foreach (long bet in Bets) b.I64(bet);
            b.U16(600).U32(0).I64(0);
            Seats(b, a, seats, seatTail);
        }

        // The seats (MS_SeatData and what the machine's record adds): the user in seat 0, the others empty.
        protected static void Seats(Body b, Account a, int seats, Action<Body> seatTail)
        {
            for (int i = 0; i < seats; i++)
            {
                Seat(b, i == 0 ? a : null);
                seatTail(b);
            }
        }

        // One seat record (MS_SeatData): the user's, or an empty seat's.
        protected static Body Seat(Body b, Account u) =>
            b.U32(u == null ? 0u : 1u).I32(u?.Usn ?? 0).I64(0).U8(0).U8(u?.Level ?? 0).I64(0).Text(u?.Nick, 33)
             .U8(0).U8(0).Text("", 3).U8(0).I32(0).Text(u?.Id, 51).U16(0);

        // The reels' cells, reel by reel, as the results' readers take them.
        protected static Body Cells(Body b, byte[,] cells)
        {
            for (int i = 0; i < cells.GetLength(0); i++)
                for (int j = 0; j < cells.GetLength(1); j++) b.U8(cells[i, j]);
            return b;
        }

        // Nothing marked or paid: n bytes of zero.
        protected static Body Zeros(Body b, int n) => b.Raw(new byte[n]);
    }
}
