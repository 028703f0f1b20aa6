// Stand-in of the game's CDN: the texts in Cdn/, the SQLite files bi.bin and {lang}_gtql2.bin built at start from the SQL text there, and blank packs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Data.Sqlite;

namespace GameServer
{
    static class Cdn
    {
        // F in the game's words: GAME_DOWNLOAD_URL + "/publish/fullhousecasino".
        public const string Root = "/publish/fullhousecasino/";

        static readonly string s_Dir = Path.Combine(AppContext.BaseDirectory, "Cdn");
        static byte[] s_BasicInfo, s_QuestList;
        static string s_CachingInfo, s_BasicInfoRows, s_QuestListRows;

        // Builds the two SQLite files and gi.txt, which lists each cached file's key with its MD5.
        public static void Build()
        {
            s_BasicInfo = Sqlite(File.ReadAllText(Path.Combine(s_Dir, "bi.sql")), out s_BasicInfoRows);
            s_QuestList = Sqlite(File.ReadAllText(Path.Combine(s_Dir, "gtql2.sql")), out s_QuestListRows);
            var info = new Dictionary<string, string> { ["basic_info"] = Md5(s_BasicInfo) };
            foreach (string lang in new[] { "eng", "chn", "jpn" }) info[lang + "_gtql2"] = Md5(s_QuestList);
            s_CachingInfo = System.Text.Json.JsonSerializer.Serialize(info);
        }

        // Runs the SQL text into a new SQLite file and gives its bytes, and each table's row count.
        static byte[] Sqlite(string sql, out string rows)
        {
            var counts = new List<string>();
            string file = Path.Combine(Path.GetTempPath(), "gameserver-" + Guid.NewGuid().ToString("N") + ".db");
            using (var db = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
            {
                db.Open();
                using (var cmd = db.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table';";
                    var tables = new List<string>();
                    using (var rdr = cmd.ExecuteReader()) while (rdr.Read()) tables.Add(rdr.GetString(0));
                    foreach (string t in tables)
                    {
                        cmd.CommandText = "SELECT count(*) FROM " + t + ";";
                        counts.Add(t + " " + cmd.ExecuteScalar());
                    }
                }
            }
            rows = string.Join(", ", counts);
            byte[] bytes = File.ReadAllBytes(file);
            File.Delete(file);
            return bytes;
        }

        static string Md5(byte[] b) => Convert.ToHexString(MD5.HashData(b)).ToLowerInvariant();

        // path is what follows F/.
        public static Http.Answer Get(string path)
        {
            string[] p = path.Split('/');
            if (p.Length == 4 && p[0] == "assetbundle" && p[1] == "globalinfo" && p[3] == "gi.txt")
                return new Http.Answer(s_CachingInfo, "caching info");
            if (p.Length == 4 && p[0] == "assetbundle" && p[1] == "globalinfo" && p[3] == "bi.bin")
                return new Http.Answer(s_BasicInfo, "basic_info, SQLite rows: " + s_BasicInfoRows);
            if (p.Length == 3 && p[0] == "assetbundle" && p[1] == "globalinfo" && p[2].EndsWith("_gtql2.bin", StringComparison.Ordinal))
                return new Http.Answer(s_QuestList, "quest list, SQLite rows: " + s_QuestListRows);
            // globalinfo/{name}.txt, and paytable/{table}.txt: a machine's pay table, which the lobby
            // downloads for the game entered (DataManager.DownloadTableData).
            if (p.Length == 3 && p[0] == "assetbundle" && (p[1] == "globalinfo" || p[1] == "paytable") && p[2].EndsWith(".txt", StringComparison.Ordinal)
                && File.Exists(Path.Combine(s_Dir, p[2])))
                return new Http.Answer(File.ReadAllBytes(Path.Combine(s_Dir, p[2])), p[2]);
            // version/{os}/{dn version}/{lang}.txt: every language gets the same pack versions.
            if (p.Length == 5 && p[0] == "assetbundle" && p[1] == "version" && p[4].EndsWith(".txt", StringComparison.Ordinal))
                return new Http.Answer(File.ReadAllBytes(Path.Combine(s_Dir, "version.txt")), "pack versions");
            // {os}/{dn version}/{lang}_{key}.unity3d or .assetBundle: a pack is a blank body.
            if (p.Length == 4 && p[0] == "assetbundle" && (p[3].EndsWith(".unity3d", StringComparison.Ordinal) || p[3].EndsWith(".assetBundle", StringComparison.Ordinal)))
                return new Http.Answer(new byte[0], "blank pack");
            return Http.Answer.NotFound();
        }
    }
}
