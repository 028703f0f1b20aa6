// Stand-in of the game's servers: each user's state, kept in memory while the stand-in runs.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        public int Usn;
        public string Id, Token, Nick;
        public long Chips = 1000000;
        public int Level = 1;
        // The guest's device (its sign-up), the web API's service key (LMSC_APIKEY_INFO), the daily attendance.
        public string Device, ServiceKey = System.Guid.NewGuid().ToString("N");
        public System.DateTime AttendedOn;
        public int AttendCount;
        // The user's lobby link, for what the server tells the user unasked (a gift arrived), and the
        // user's last game link (the tournament's players); the coupons the user has used.
        public Link Lobby, Game;
        public readonly HashSet<string> Coupons = new HashSet<string>();
    }

    public static class Accounts
    {
        static readonly Dictionary<int, Account> s_ByUsn = new Dictionary<int, Account>();
        static int s_Next = 1000;

        public static Account Create()
        {
            lock (s_ByUsn)
            {
                var a = new Account { Usn = ++s_Next };
                s_ByUsn[a.Usn] = a;
                return a;
            }
        }

        public static Account Find(int usn)
        {
            lock (s_ByUsn) return s_ByUsn.TryGetValue(usn, out var a) ? a : null;
        }

        public static Account[] All()
        {
            lock (s_ByUsn) return new List<Account>(s_ByUsn.Values).ToArray();
        }

        public static Account FindBy(System.Func<Account, bool> match)
        {
            lock (s_ByUsn) foreach (var a in s_ByUsn.Values) if (match(a)) return a;
            return null;
        }
    }
}
