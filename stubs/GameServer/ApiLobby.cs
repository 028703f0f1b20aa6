// Stand-in of the game's web API, the lobby's own calls: settings, notices, profile, levels, tutorials, downloads and the device switch.
using System;
using System.Linq;

namespace GameServer
{
    static partial class Api
    {
        // A guest has no picture: a .gif makes the game show its own guest image.
        static string Avatar => Http.Base + Cdn.Root + "avatar/guest.gif";

        // GET /Push/{usn}/{token} gives the notification switches; POST (system, friends) sets them.
        static Http.Answer Push(Request r)
        {
            Account a = r.User;
            if (r.Body.ContainsKey("system"))
            {
                a.PushSystem = r.Int("system");
                a.PushFriends = r.Int("friends");
                return Ok(null, "push settings kept");
            }
            return Ok(new { SYSTEM = a.PushSystem, FRIENDS = a.PushFriends }, "push settings");
        }

        // What is new for the lobby's badges: a finished quest not yet rewarded, a gift waiting.
        static Http.Answer NotificationInfo(Request r)
        {
            Account a = r.User;
            bool quest = a.Quests.Any(q => Done(q.Key, q.Value) && !a.QuestsRewarded.Contains(q.Key));
            return Ok(new[]
            {
                new { NEW_TYPE = "QUEST", NEW_YN = quest ? 1 : 0 },
                new { NEW_TYPE = "GIFT", NEW_YN = a.Gifts.Count > 0 ? 1 : 0 },
            }, (quest ? "a quest done" : "no quest done") + ", gifts " + a.Gifts.Count);
        }

        // GET /Tutorial/{usn}/{token}: which of the first four tutorials are done; POST (code_name) marks one.
        static Http.Answer Tutorial(Request r)
        {
            Account a = r.User;
            if (r.Body.ContainsKey("code_name"))
            {
                a.Tutorials.Add(r.Int("code_name"));
                return Ok(null, "tutorial " + r["code_name"] + " done");
            }
            return Ok(new
            {
                TUTORIAL_CODE01 = a.Tutorials.Contains(1) ? 1 : 0,
                TUTORIAL_CODE02 = a.Tutorials.Contains(2) ? 1 : 0,
                TUTORIAL_CODE03 = a.Tutorials.Contains(3) ? 1 : 0,
                TUTORIAL_CODE04 = a.Tutorials.Contains(4) ? 1 : 0,
            }, "tutorials " + a.Tutorials.Count);
        }

        // Seconds to the daily reset (midnight, UTC) and its time of day.
        static Http.Answer RemainServerTime(Request r)
        {
            double left = (DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds;
            return Ok(new { REMAIN_SECOND = (long)left, STD_TIME = "00:00" }, (long)left + " s to the daily reset");
        }

        // The jackpot total shown in the top menu: the stand-in keeps no jackpot and pays none.
        static Http.Answer TotalJackpotMoney(Request r) => Ok(new[] { new { TOT_JACKPOT_MONEY = 0 } }, "no jackpot");

        // GET /MemberAvatar/{usn}: a JSON array whose first row holds the picture's URL.
        static Http.Answer MemberAvatar(Request r) => new Http.Answer("[{\"AVATAR\":\"" + Avatar + "\"}]", "guest picture");

        // GET /ProfileInfo/{v}/{usn}/{token}/Profile/{usn of the profile shown}.
        static Http.Answer ProfileInfo(Request r)
        {
            Account me = User(r.Arg(1)), a = User(r.Arg(4) == "" ? r.Arg(1) : r.Arg(4));
            long start = 500L * (a.Level - 1) * a.Level, target = 500L * a.Level * (a.Level + 1);
            return Ok(null, "profile of " + a.Usn, new
            {
                ProfileInfo = new
                {
                    SCREEN_NAME = a.Nick ?? "Guest" + a.Usn,
                    AVATAR = Avatar,
                    NICK_CH = a == me ? 1 : 0,
                    LEVEL = a.Level,
                    LEVEL_POINT = a.LevelPoint,
                    START_POINT = start,
                    TARGET_POINT = target,
                    LEVELUP_BONUS = 10000L * (a.Level + 1),
                    VIP_LEVEL = a.VipLevel,
                    VIP_START_POINT = Vip[a.VipLevel - 1],
                    VIP_TARGET_POINT = Vip[a.VipLevel],
                    BUDDY_CNT = a.Buddies.Count,
                    TOT_ACCOUNT = a.Chips,
                },
                RankList = new object[0],
            });
        }

        // VIP levels run from Vip[n - 1] to Vip[n] points, and VIP level n gives VipDailyPoints[n - 1] level
        // points a day (the rows of bi.sql's VIP_INFO: DAILY_LEVEL_BONUS).
        static readonly long[] Vip = { 0, 100, 500, 2000, 10000, 50000, 200000, 1000000, 100000000 };
        static readonly long[] VipDailyPoints = { 100, 200, 500, 1000, 2000, 5000, 10000, 20000 };

        static Http.Answer UserLevelInfoOptimized(Request r)
        {
            Account a = r.User;
            return Ok(new { USER_LEVEL_LIST = new { USER_VIP_LEVEL = a.VipLevel, USER_LEVEL_POINT = a.LevelPoint } }, "VIP " + a.VipLevel);
        }

        // GET /Member/ChangeNick/v1/{usn}/{token}/{nick}.
        static Http.Answer ChangeNick(Request r)
        {
            Account a = User(r.Arg(1));
            a.Nick = r.Arg(3);
            return new Http.Answer("{\"ProcStat\":\"00\"}", "nick " + a.Nick);
        }

        // The games' levels: none played here, so the list is empty.
        static Http.Answer GameLevelInfo(Request r) => Ok(new object[0], "no game levels");

        // GET gives each of the lobby's games and whether it was downloaded (the lobby marks the others
        // with the download gift's coin); POST (game_type) records one, and its first download brings a gift.
        static Http.Answer GameDownloadInfo(Request r)
        {
            Account a = r.User;
            if (!r.Body.ContainsKey("game_type"))
                return Ok(N_LobbyManager.tableGameInfo.Concat(N_LobbyManager.slotGameInfo).Select(g => g.gameNo).Distinct()
                    .Select(g => new { GAME_TYPE = g.ToString(), DOWNLOAD_YN = a.Downloads.Contains(g) ? "1" : "0" }).ToArray(), a.Downloads.Count + " games downloaded");
            int game = r.Int("game_type");
            if (!a.Downloads.Add(game)) return Flat("01", null, "game " + game + " already downloaded");
            Give(a, 0, "Download gift", 10000);
            return Flat("00", null, "game " + game + " downloaded, gift given");
        }

        // The device switch: a code made for the user, which the new device gives back.
        static Http.Answer GuestGenerateCode(Request r)
        {
            Account a = r.User;
            a.MobileCode = a.MobileCode ?? (100000 + a.Usn % 900000).ToString();
            return Ok(new { MOBILECODE = a.MobileCode }, "code " + a.MobileCode);
        }

        static Http.Answer GuestSwitchDevice(Request r)
        {
            Account a = Accounts.FindBy(x => x.MobileCode != null && x.MobileCode == r["mobile_code"]);
            return a == null ? Flat("01", null, "unknown code") : Flat("00", null, "device switched to " + a.Usn);
        }
    }
}
