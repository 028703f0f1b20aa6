// Stand-in of the game's web API, the bonuses: time bonus, VIP daily bonus, attendance, quests, events and rankings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    static partial class Api
    {
        // Time bonus type n is ready 15 min * n after a game started it; it pays 5000 * n chips and a bonus by level.
        static int BonusSeconds(Account a) => Math.Max(0, (int)(a.BonusStart.AddMinutes(15 * a.BonusType) - DateTime.UtcNow).TotalSeconds);
        static long BonusChips(Account a) => 5000L * a.BonusType;
        static long BonusExtra(Account a) => 100L * a.Level;

        static Http.Answer TimeBonusInfo(Request r)
        {
            Account a = r.User;
            if (a.BonusType == 0) return Ok(new object[0], "no time bonus yet");
            return Ok(new[] { new { BONUS_TYPE = a.BonusType, REMAIN_SECOND = BonusSeconds(a), REWARD_YN = a.BonusTaken ? 1 : 0, REWARD_CHIP = BonusChips(a), BONUS_CHIP = BonusExtra(a) } },
                "time bonus " + a.BonusType + ", " + BonusSeconds(a) + " s left");
        }

        // GET /TimeBonus/{usn}/{token}/{type}: 0 (a game starts) starts the next bonus when none is running;
        // the running type collects it once its time is up ("23": not yet).
        static Http.Answer TimeBonus(Request r)
        {
            Account a = r.User;
            int.TryParse(r.Arg(2), out int type);
            if (type == 0)
            {
                if (a.BonusType == 0 || a.BonusTaken)
                {
                    a.BonusType = a.BonusType % 3 + 1;
                    a.BonusStart = DateTime.UtcNow;
                    a.BonusTaken = false;
                }
                return Ok(new { BONUS_TYPE = a.BonusType, REMAIN_SECOND = BonusSeconds(a) }, "time bonus " + a.BonusType + ", " + BonusSeconds(a) + " s left");
            }
            if (type != a.BonusType || a.BonusTaken || BonusSeconds(a) > 0)
                return Flat2("23", "time bonus not ready");
            a.BonusTaken = true;
            a.Chips += BonusChips(a) + BonusExtra(a);
            return Ok(new { BONUS_TYPE = a.BonusType, REMAIN_SECOND = 0, AccountReal = a.Chips }, "time bonus paid, chips " + a.Chips);
        }

        // A code other than "00" under Result.
        static Http.Answer Flat2(string code, string word) =>
            new Http.Answer("{\"Result\":{\"PROC_STAT\":\"" + code + "\",\"PROC_MSG\":\"" + word + "\"}}", word);

        static Http.Answer VIPDailyBonusReceiveCheck(Request r)
        {
            Account a = r.User;
            int chip = a.VipChipDay == DateTime.UtcNow.Date ? 1 : 0, exp = a.VipExpDay == DateTime.UtcNow.Date ? 1 : 0;
            return Ok(new[] { new { CHIP_RECEIVE_YN = chip, LEVEL_POINT_RECEIVE_YN = exp } }, "VIP daily chips taken " + chip + ", points taken " + exp);
        }

        // POST (reward_type 1: chips, 2: level points), once a day each; the amounts grow with the VIP level.
        static Http.Answer VIPDailyBonusReceive(Request r)
        {
            Account a = r.User;
            bool chips = r.Int("reward_type") == 1;
            if ((chips ? a.VipChipDay : a.VipExpDay) == DateTime.UtcNow.Date) return Flat2("01", "VIP daily bonus already taken");
            long n = chips ? 10000L * a.VipLevel : VipDailyPoints[a.VipLevel - 1], bonus = 0;
            if (chips) { a.VipChipDay = DateTime.UtcNow.Date; a.Chips += n; }
            else { a.VipExpDay = DateTime.UtcNow.Date; bonus = AddLevelPoints(a, n); }
            return Ok(new { REWARD_CNT = n, USER_LEVEL_POINT = a.LevelPoint, LEVEL_UP_YN = bonus > 0, VIP_LEVELUP_YN = false, LEVELUP_BONUS_MONEY = bonus },
                "VIP daily " + (chips ? "chips " : "points ") + n + (bonus > 0 ? ", level " + a.Level : ""));
        }

        // Level points reach level L at 500 * (L - 1) * L (ProfileInfo's START_POINT); each level up
        // pays ProfileInfo's LEVELUP_BONUS. Gives the chips paid.
        static long AddLevelPoints(Account a, long points)
        {
            a.LevelPoint += points;
            long paid = 0;
            while (a.LevelPoint >= 500L * a.Level * (a.Level + 1)) { a.Level++; paid += 10000L * a.Level; }
            a.Chips += paid;
            return paid;
        }

        // The beginner attendance: event 1, seven days, one a day.
        static Http.Answer AttendanceEventCheck(Request r)
        {
            Account a = r.User;
            return Ok(new { USN_CHECK = a.AttendanceDays < 7 ? 1 : 0 }, "attendance day " + a.AttendanceDays);
        }

        // GET /AttendanceEvent/{usn}/{token}/{event}: each day's state (1 taken, 2 today's to take, 3 not
        // yet due, as CPopUpAttendance reads them); POST (event_day) takes today's.
        static Http.Answer AttendanceEvent(Request r)
        {
            Account a = r.User;
            bool today = a.AttendanceDay == DateTime.UtcNow.Date;
            if (!r.Body.ContainsKey("event_day"))
                return Ok(Enumerable.Range(1, 7).Select(d => new { ORDER_STATUS = d <= a.AttendanceDays ? 1 : d == a.AttendanceDays + 1 && !today ? 2 : 3 }).ToArray(),
                    "attendance day " + a.AttendanceDays + (today ? ", taken today" : ", today's due"));
            if (today || a.AttendanceDays >= 7) return Flat2("01", "attendance already taken today");
            a.AttendanceDay = DateTime.UtcNow.Date;
            a.AttendanceDays++;
            long n = 10000L * a.AttendanceDays;
            a.Chips += n;
            return Ok(new { ITEM_KIND = 1, REWARD_CNT = n, USER_LEVEL_POINT = a.LevelPoint, LEVEL_UP_YN = false, VIP_LEVELUP_YN = false },
                "attendance day " + a.AttendanceDays + ", " + n + " chips");
        }

        // The quests each user has (their texts are gtql2.sql's): quest number -> times to do it, reward chips.
        static readonly Dictionary<int, (int Count, long Chips)> s_Quests = new Dictionary<int, (int, long)>
        {
            [1] = (1, 10000), [2] = (3, 20000), [3] = (5, 50000), [93] = (1, 30000), [94] = (1, 50000),
        };
        static bool Done(int quest, int progress) => s_Quests.TryGetValue(quest, out var q) && progress >= q.Count;

        static Http.Answer DailyQuestComplete(Request r)
        {
            Account a = r.User;
            return Ok(s_Quests.Select(q => new
            {
                USN = a.Usn,
                QUEST_SEQ = q.Key,
                COMPLETE_CNT = q.Value.Count,
                ACHIEVE_CNT = a.Quests.TryGetValue(q.Key, out int n) ? Math.Min(n, q.Value.Count) : 0,
                RESET_CHK = "false",
                COMPLETE_YN = Done(q.Key, n) ? "true" : "false",
            }).ToArray(), s_Quests.Count + " quests");
        }

        // POST (quest_seq, proc_cnt): progress on one quest.
        static Http.Answer DailyQuest(Request r)
        {
            Account a = r.User;
            int quest = r.Int("quest_seq");
            if (!s_Quests.ContainsKey(quest)) return Flat2("01", "no quest " + quest);
            bool before = Done(quest, a.Quests.TryGetValue(quest, out int n) ? n : 0);
            a.Quests[quest] = n + Math.Max(1, r.Int("proc_cnt"));
            bool now = Done(quest, a.Quests[quest]);
            return Ok(new { QUEST_SEQ = quest, COMPLETE_YN = now ? "true" : "false", CUR_COMPLETE_YN = now && !before ? "true" : "false" },
                "quest " + quest + " at " + a.Quests[quest]);
        }

        // POST (quest_seq): the reward of a finished quest, once.
        static Http.Answer QuestRewardComplete(Request r)
        {
            Account a = r.User;
            int quest = r.Int("quest_seq");
            if (!Done(quest, a.Quests.TryGetValue(quest, out int n) ? n : 0) || !a.QuestsRewarded.Add(quest))
                return Flat2("01", "quest " + quest + " not finished or already rewarded");
            a.Chips += s_Quests[quest].Chips;
            return Ok(new
            {
                REWARD_TYPE = 1, REWARD_CNT = s_Quests[quest].Chips, NEXT_QUEST = 0, LEVELUP_YN = false, USER_LEVEL = a.Level,
                VIP_LEVEL = a.VipLevel, LEVELUP_BONUS = 0, LEVEL_POINT = a.LevelPoint, ALL_QUEST_SEQ = 0, ALL_COMPLETE_CNT = 0,
            }, "quest " + quest + " rewarded, chips " + a.Chips);
        }

        // Events: a user may join each event once ("00"); "01" once joined.
        static Http.Answer EventApplicantCheck(Request r)
        {
            int ev = r.Int("event_seq");
            return r.User.Events.Contains(ev) ? Flat("01", null, "event " + ev + " already joined") : Flat("00", null, "event " + ev + " open");
        }

        static Http.Answer EventApplicant(Request r)
        {
            int ev = r.Int("event_seq");
            return r.User.Events.Add(ev) ? Flat("00", new { List = new { EVENT_NO = ev } }, "event " + ev + " joined") : Flat("01", null, "event " + ev + " already joined");
        }

        // Rankings: every user by chips (no game's winnings are kept here), with the asking user's own
        // row; a user outside the first 100 is 10000 and up, which the lobby shows as "-". The week
        // resets on Monday, UTC.
        static Http.Answer Ranking(Request r)
        {
            Account me = r.User;
            DateTime now = DateTime.UtcNow, monday = now.Date.AddDays(((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7);
            if (monday <= now) monday = monday.AddDays(7);
            var rows = Accounts.All().OrderByDescending(a => a.Chips).Take(100).Select((a, i) => new
            {
                USN = a.Usn, RANK = i + 1, RANK_VALUE = a.Chips, REWARD_CHIP = 0, SCREEN_NAME = a.Nick ?? "Guest" + a.Usn,
                AVATAR_URL = Avatar, USER_LEVEL = a.Level, VIP_LEVEL = a.VipLevel,
            }).ToArray();
            int mine = Array.FindIndex(rows, x => x.USN == me.Usn);
            return Ok(new { MY_RANK = new[] { new { USN = me.Usn, RANK = mine < 0 ? 10000 : mine + 1, RANK_VALUE = me.Chips, REWARD_CHIP = 0 } }, RANK_LIST = rows, GRAND_RANK_LIST = new object[0] },
                rows.Length + " ranked, " + me.Usn + " at " + (mine < 0 ? "-" : (mine + 1).ToString()), new { Result = new { PROC_STAT = "00", PROC_MSG = "", RANK_RESET = (long)(monday - now).TotalSeconds } });
        }

        static Http.Answer DailyRankInfo(Request r) => new Http.Answer(
            "{\"chkPop\":0,\"tableExp\":{\"ranking\":0},\"slotExp\":{\"ranking\":0},\"tableChip\":{\"ranking\":0},\"slopChip\":{\"ranking\":0}}", "no daily ranks");

        static Http.Answer TournamentHistory(Request r) => new Http.Answer("{\"ProcStat\":\"00\",\"List\":[]}", "no tournaments played");
    }
}
