// Stand-in of the game's web API (MGASClient's controllers under /api/FullHouseCasino): finds the endpoint and the user, and writes the JSON that the caller's callback reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    static partial class Api
    {
        // MGASClient joins its base, the controller and the URI params with nothing between, so
        // "Payment/PaymentPublicKey" arrives as /api/FullHouseCasinoPayment/PaymentPublicKey.
        public const string Root = "/api/FullHouseCasino";

        // One request: the URI params after the controller, and the JSON body's fields (the game
        // sends every body value as a string).
        public class Request
        {
            public string[] Args;
            public Dictionary<string, string> Body = new Dictionary<string, string>();

            public string Arg(int i) => i < Args.Length ? Args[i] : "";
            public string this[string key] => Body.TryGetValue(key, out var v) ? v : "";
            public int Int(string key) => int.TryParse(this[key], out int v) ? v : 0;

            // The user that the body's usn or the first URI param names.
            public Account User => Api.User(Body.ContainsKey("usn") ? this["usn"] : Arg(0));
        }

        static readonly Dictionary<string, Func<Request, Http.Answer>> s_Endpoints = new Dictionary<string, Func<Request, Http.Answer>>
        {
            // The start, the device and the logs.
            ["/Initialize/v4"] = Initialize,
            ["/PingInfo/v1"] = r => Ok(null, "ping info"),
            ["/ClientInfo"] = r => Ok(null, "client info kept"),
            ["/UserPhoneInfo"] = r => Ok(null, "phone info kept"),
            ["/TimeZone"] = r => Ok(null, "time zone kept"),
            ["/TimeEvent"] = r => Ok(null, "time event kept"),
            ["/GcmSendInfo"] = r => Ok(null, "push message kept"),
            ["/GcmEventCall"] = r => Ok(null, "push event kept"),
            ["Log/ClientErrorLog"] = r => Ok(null, "error log kept"),
            ["Log/ClientError/v2/add"] = r => Ok(null, "error report kept"),
            // The lobby (ApiLobby.cs).
            ["/Push"] = Push,
            ["/NotificationInfo"] = NotificationInfo,
            ["/Tutorial"] = Tutorial,
            ["/RemainServerTime"] = RemainServerTime,
            ["/TotalJackpotMoney"] = TotalJackpotMoney,
            ["/MemberAvatar"] = MemberAvatar,
            ["/ProfileInfo"] = ProfileInfo,
            ["/UserLevelInfoOptimized"] = UserLevelInfoOptimized,
            ["/Member/ChangeNick"] = ChangeNick,
            ["/GameLevelInfo"] = GameLevelInfo,
            ["/GameDownloadInfo"] = GameDownloadInfo,
            ["/GuestGenerateCode"] = GuestGenerateCode,
            ["/GuestSwitchDevice/v2"] = GuestSwitchDevice,
            // Bonuses, quests, events and rankings (ApiBonus.cs).
            ["/TimeBonusInfo"] = TimeBonusInfo,
            ["/TimeBonus"] = TimeBonus,
            ["/VIPDailyBonusReceiveCheck"] = VIPDailyBonusReceiveCheck,
            ["/VIPDailyBonusReceive"] = VIPDailyBonusReceive,
            ["/AttendanceEventCheck"] = AttendanceEventCheck,
            ["/AttendanceEvent"] = AttendanceEvent,
            ["/DailyQuestComplete"] = DailyQuestComplete,
            ["/DailyQuest"] = DailyQuest,
            ["/QuestRewardComplete"] = QuestRewardComplete,
            ["/EventApplicantCheck"] = EventApplicantCheck,
            ["/EventApplicant"] = EventApplicant,
            ["/CouponUse"] = r => { int code = Lobby.UseCoupon(r.User, r["coupon_no"], null); return Flat(code.ToString("00"), null, "coupon " + r["coupon_no"] + ", code " + code); },
            ["/LinkReward"] = r => Flat2("01", "no reward link " + r["reward_no"]),
            ["/WeeklyInfo"] = Ranking,
            ["/WeeklyEarnChipRankInfo"] = Ranking,
            ["/WeeklyRankInfo"] = Ranking,
            ["/DailyRankInfo"] = DailyRankInfo,
            ["/Tournament/History"] = TournamentHistory,
            // Buddies, gifts, invitations and Facebook (ApiBuddy.cs).
            ["/Friends"] = Friends,
            ["/SendGift"] = SendGift,
            ["/GiftBoxReceive"] = GiftBoxReceive,
            ["/GiftReceive"] = GiftReceive,
            ["/BuddyInvite"] = BuddyInvite,
            ["/BuddyInvite/v2"] = BuddyInvite,
            ["/GameInviteJoinReward"] = r => Ok(null, "invitation joined"),
            ["/GameInviteRewardClient"] = r => Ok(null, "invitation kept"),
            ["/SendGiftFacebookFriend"] = SendGiftFacebookFriend,
            ["/FacebookFriends"] = FacebookFriends,
            ["/FacebookShareCheck"] = FacebookShareCheck,
            ["/FacebookShareKey"] = FacebookShareKey,
            ["/FacebookShare"] = r => Flat("01", null, "nothing shared"),
            ["/GameShareReward"] = r => Flat2("01", "nothing shared"),
            ["/FacebookMemberAsyncExceptLogin"] = r => Flat2("01", "no Facebook log-in"),
            ["/GuestUserTrans/v2"] = r => Flat2("01", "no Facebook log-in"),
            // The store and billing (ApiStore.cs).
            ["Payment/PaymentPublicKey"] = PaymentPublicKey,
            ["/OrderCount"] = OrderCount,
            ["Payment/PaymentMonthCheck"] = PaymentMonthCheck,
            ["Payment/PaymentMonth"] = PaymentMonth,
            ["Payment/PremiumOfferList"] = PremiumOfferList,
            ["/SpecialOffer"] = SpecialOffer,
            ["/LimitedOffer"] = LimitedOffer,
            ["Payment/LuckyChipBox"] = LuckyChipBox,
            ["Payment/LuckyChipBoxCheck"] = NothingBought,
            ["Payment/LuckyPackBoxCheck"] = NothingBought,
            ["Payment/ExtraOfferList"] = ExtraOfferList,
            ["Payment/PaymentLoginBox/v1"] = PaymentLoginBox,
            ["Payment/PaymentMemorikiID"] = r => Ok(null, "payment id kept"),
            ["Payment/PaymentGooglePlayOrder/v2"] = Unpaid,
            ["Payment/PaymentAppleStoreOrder/v2"] = Unpaid,
            ["Payment/PaymentConfirm"] = Unpaid,
            ["Payment/PaymentForce"] = Unpaid,
            ["Payment/PaymentChipBox/v1"] = Unpaid,
            ["Payment/DailyPaymentChip/v1"] = Unpaid,
            ["Payment/LuckyPackBox"] = Unpaid,
            ["Payment/ExtraItemChannel"] = Unpaid,
        };

        public static Http.Answer Call(string path, string body)
        {
            string controller = s_Endpoints.Keys
                .Where(k => path.StartsWith(k, StringComparison.Ordinal) && (path.Length == k.Length || path[k.Length] == '/'))
                .OrderByDescending(k => k.Length).FirstOrDefault();
            if (controller == null) return Http.Answer.NotFound();
            var r = new Request
            {
                Args = path.Substring(controller.Length).Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray()
            };
            if (!string.IsNullOrEmpty(body) && body.TrimStart().StartsWith("{"))
                foreach (var kv in JsonNode.Parse(body).AsObject())
                    r.Body[kv.Key] = kv.Value?.ToString() ?? "";
            return s_Endpoints[controller](r);
        }

        // Users are made over TCP at sign-up; a usn this stand-in has not seen gets an account of its own here.
        static readonly Dictionary<int, Account> s_Unknown = new Dictionary<int, Account>();
        static Account User(string usn)
        {
            int.TryParse(usn, out int n);
            lock (s_Unknown)
                return Accounts.Find(n) ?? (s_Unknown.TryGetValue(n, out var a) ? a : s_Unknown[n] = Accounts.Create());
        }

        // {"Result":{"PROC_STAT":"00","PROC_MSG":""},"List":list}, the form most callbacks read.
        static Http.Answer Ok(object list, string word, object more = null)
        {
            var o = new JsonObject { ["Result"] = new JsonObject { ["PROC_STAT"] = "00", ["PROC_MSG"] = "" } };
            if (list != null) o["List"] = JsonSerializer.SerializeToNode(list);
            if (more != null) foreach (var kv in JsonSerializer.SerializeToNode(more).AsObject().ToList()) o[kv.Key] = kv.Value?.DeepClone();
            return new Http.Answer(o.ToJsonString(), word);
        }

        // {"PROC_STAT":code, ...fields}, for the callbacks that read the code at the top.
        static Http.Answer Flat(string code, object fields, string word)
        {
            var o = fields == null ? new JsonObject() : JsonSerializer.SerializeToNode(fields).AsObject();
            o["PROC_STAT"] = code;
            return new Http.Answer(o.ToJsonString(), word);
        }

        // GET /Initialize/v4/{guid}/{svc}/{version}/{platform}: the build's own version, the CDN
        // (this stand-in) and the game server (its TCP side); no proxy list.
        static Http.Answer Initialize(Request r)
        {
            string version = r.Arg(2);
            return Ok(new
            {
                ANDROID_VERSION = version,
                ANDROID_REC_VERSION = version,
                ANDROID_MARKET = "",
                FORCE_MSG_EN = "", REC_MSG_EN = "", FORCE_MSG_CN = "", REC_MSG_CN = "", FORCE_MSG_JP = "", REC_MSG_JP = "",
                GAME_SERVER_DOMAIN = "127.0.0.1",
                GAME_SERVER_PORT = Server.TcpPort,
                ONOFF_YN = 0,
                PROXY_LIMIT = 600,
                GAME_DOWNLOAD_URL = Http.Base,
            }, "version " + version + ", CDN " + Http.Base + ", game server 127.0.0.1:" + Server.TcpPort, new { ClientIP = "127.0.0.1" });
        }
    }
}
