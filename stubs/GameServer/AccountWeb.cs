// Stand-in of the game's web API: the part of each user's state that only the web API keeps (bonuses, quests, gifts, buddies, events), in memory.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        public int VipLevel = 1;
        public long LevelPoint;

        // The time bonus: its type (1 to 3) once a game has started it, when it started and whether it was collected.
        public int BonusType;
        public DateTime BonusStart;
        public bool BonusTaken;

        public DateTime VipChipDay, VipExpDay, AttendanceDay;
        public int AttendanceDays;

        // Quest number -> progress; quests whose reward was taken.
        public readonly Dictionary<int, int> Quests = new Dictionary<int, int>();
        public readonly HashSet<int> QuestsRewarded = new HashSet<int>();

        public readonly List<Gift> Gifts = new List<Gift>();
        public readonly List<int> Buddies = new List<int>();
        public readonly HashSet<int> Events = new HashSet<int>();
        public readonly HashSet<int> Tutorials = new HashSet<int>();
        public readonly HashSet<int> Downloads = new HashSet<int>();
        public int PushSystem = 1, PushFriends = 1, Invites, ShareSeq;
        public string MobileCode;
    }

    public class Gift
    {
        public int Seq, SenderUsn;
        public string Sender;
        public long Chips;
        public DateTime Sent;
    }
}
