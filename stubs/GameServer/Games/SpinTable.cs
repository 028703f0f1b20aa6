// Stand-in of the game's game server: a slot machine's table (every slot machine, from Hero to God of Fortune, derives from it).
using System;
using System.Linq;

namespace GameServer.Games
{
    // The player alone at the table: the machine's options, its table info, the chips brought into
    // play and the start; then each spin request answered with its result (symbols drawn at random
    // among the machine's ids, no win, no bonus, no free spin), the bet taken from the user's chips
    // for a paid spin, and the stage clear that frees the next spin. Each machine writes its own
    // table info, start and result as its client classes read them, and says how its spin is paid.
    public abstract class SpinTable : IGameHandler
    {
        public abstract int[] GameTypes { get; }
        // The user sits alone in seat 0.
        public sbyte UserSeat => 0;
        // The machine's packet group (HWord), its reels and rows, its pay lines (a spin's bet is
        // per line, as the machine's getSelectedLine; 1 where the bet is the whole bet) and its
        // highest symbol id (ids start at 1).
        protected abstract int Group { get; }
        protected virtual int Reels => 5;
        protected virtual int Rows => 3;
        protected abstract int Lines { get; }
        protected abstract int Symbols { get; }

        // The table info, start, spin request and result, numbered as most machines number them
        // (Classic and Vegas number their own).
        protected virtual (int H, int L) TableTag => (Group, 1);
        protected virtual (int H, int L) StartTag => (Group, 2);
        protected virtual (int H, int L) SelectTag => (Group, 11);
        protected virtual (int H, int L) ResultTag => (Group, 12);

        // The table info sent first, the options after it (else the options come first).
        protected virtual bool TableFirst => false;
        // Only the channel's suited buy-in (100 small bets, as the lobby lists it), or all the user's
        // chips if fewer, brought into play: a spin's money check refuses once it is spent. Else
        // all the user's chips are in play.
        protected virtual bool BuyIn => false;
        // The auto-spin counts the options offer.
        protected virtual uint[] AutoSpins => new uint[] { 10, 25, 50, 100 };
        // The table's four bets, from the blind option's small bet: 1, 2, 5 and 10 of them.
        protected virtual long[] Chips(long small) => new[] { small, 2 * small, 5 * small, 10 * small };

        // Echoed by each spin request; each result gives the next one.
        protected uint ActionId = 1;
        // The table's four bets, from the blind option the lobby joined.
        protected long[] Bets;
        protected static readonly Random Random = Random.Shared;
        // One seat's record as SL_SeatData reads it (MS_SeatData and its points), for empty seats.
        protected static readonly int SeatBytes = new SL_SeatData().ReadContents(new byte[4096], 0);

        // The blind option's small bet: 100, 1 000, ... as the lobby lists them (option 0, a join
        // with no channel picked, is the first).
        static long Small(Link link) => Lobby.Small(Math.Clamp((int)link.Connect.wBlindOptionNo, 1, 6));

        public void OnEnter(Link link)
        {
            Account a = link.Account;
            Bets = Chips(Small(link));
            if (!TableFirst) Options(link);
            link.Send(TableTag.H, TableTag.L, b => Table(b, link), "chips " + a.Chips + ", bets " + string.Join("/", Bets) + ", " + Lines + (Lines == 1 ? " line" : " lines") + " (the connect asked auto-sit type " + link.Connect.bAutoSitdownType + ")");
            AfterTable(link);
            // MPSC_R_STATUS_INFO: the room's jackpot, from which the manager makes the bet tab's
            // jackpot guide: 0, the stand-in keeps no room's jackpot.
            link.Send(FPPacket_R.HPD_PLAY_R, FPPacket_R.MPSC_R_STATUS_INFO_TAG, b => b.U8((int)MPSC_R_STATUS_INFO.Type.eSI_JACKPOT_MONEY).I64(0), "jackpot 0");
            if (TableFirst) Options(link);
            // MPSC_CHANGE_ACCOUNT: the chips moved from the account into play (the money a spin checks).
            long amount = BuyIn ? Math.Min(a.Chips, 100 * Small(link)) : a.Chips;
            link.Send(FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, b => b.I64(-amount).I64(amount), "in play " + amount + " of " + a.Chips);
            link.Send(StartTag.H, StartTag.L, b => Start(b, a), "action " + ActionId);
        }

        // MPSC_SL_OPTION_INFO: each bet and auto-spin count open from level 0, and the auto-spin counts.
        void Options(Link link) =>
            link.Send(FPPacketSL.HPD_SL_COMMON, FPPacketSL.MPSC_SL_OPTION_INFO_TAG, b =>
            {
                for (int i = 0; i < 8; i++) b.U32(0);
                foreach (uint n in AutoSpins) b.U32(n);
            }, "all bets open");

        public bool OnRequest(Link link, Packet p)
        {
            if (p.HWord != SelectTag.H || p.LWord != SelectTag.L) return OtherRequest(link, p);
            Spin s = ReadSpin(p);
            p.Note = " action " + s.Action + ", bet " + s.Bet;
            Account a = link.Account;
            // Action 0 is a paid spin; free spins and re-spins cost nothing.
            long cost = s.Action == 0 ? s.Bet * s.Lines : 0;
            a.Chips -= cost;
            byte[] symbols = Draw();
            ActionId++;
            link.Send(ResultTag.H, ResultTag.L, b => Result(b, symbols, s), "symbols " + string.Join("/",
                Enumerable.Range(0, Reels).Select(i => string.Join(",", symbols.Skip(i * Rows).Take(Rows)))) +
                ", no win, " + (cost > 0 ? s.Bet + " x " + s.Lines + (s.Lines == 1 ? " line" : " lines") + " taken" : "free") + ", chips " + a.Chips);
            link.Send(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG);
            return true;
        }

        // A spin request as the machine's request class holds it: its action type (0 a paid spin),
        // its bet and the lines that bet is paid on.
        protected readonly record struct Spin(int Action, long Bet, int Lines);

        // The reels' cells, reel by reel: a symbol id drawn at random for each.
        protected virtual byte[] Draw() => Enumerable.Range(0, Reels * Rows).Select(_ => (byte)Random.Next(1, Symbols + 1)).ToArray();

        // What a machine sends right after its table info (the seat, the bet chips), if anything.
        protected virtual void AfterTable(Link link) { }

        // A request other than the spin (a bonus game's); false if it is not the machine's.
        protected virtual bool OtherRequest(Link link, Packet p) => false;

        protected abstract Spin ReadSpin(Packet p);
        protected abstract void Table(Body b, Link link);
        protected abstract void Start(Body b, Account a);
        protected abstract void Result(Body b, byte[] symbols, Spin spin);

        // The table info's head: the table's number, its social round (where the machine has one),
        // the user's chips and the four bets.
        protected Body Head(Body b, uint table, Account a, bool social = true)
        {
            b.U32(table);
            if (social) b.I32(0);
            b.I64(a.Chips);
            foreach (long bet in Bets) b.I64(bet);
            return b;
        }

        // The table info's head as most social machines have it: the head, then social time, share
        // reward, table points, then the seats (SL_SeatData: each with its points).
        protected void SocialTable(Body b, uint table, Account a, int seats, Action<Body> seatTail)
        {
            Head(b, table, a).U16(600).U32(0).I64(0);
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

        // The start's head: the seat (0), the money, the first bet.
        protected Body StartHead(Body b, Account a) => b.U8(0).I64(a.Chips).U32((uint)Bets[0]);

        // Nothing marked or paid: n bytes of zero.
        protected static Body Zeros(Body b, int n) => b.Raw(new byte[n]);
    }
}
