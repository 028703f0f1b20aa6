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
            ["/Initialize/v4"] = Initialize,
            ["/PingInfo/v1"] = r => Ok(null, "ping info"),
            ["Log/ClientErrorLog"] = r => Ok(null, "error log kept"),
            ["Log/ClientError/v2/add"] = r => Ok(null, "error report kept"),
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
