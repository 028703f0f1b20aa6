using System;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

// The game's local data: the SQLite files CSQLiteManager opens through CDATABASE_INFO/CSQLite.
public class DataTests
{
    [Fact]
    public void A_database_opens_beside_the_persistent_folder_and_gives_rows_back()
    {
        string name = "basic_info_" + Guid.NewGuid().ToString("N");
        var db = new CDATABASE_INFO(name);
        Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(Application.persistentDataPath), name)));

        db.sqlite.NonQuery("CREATE TABLE TIME_BONUS (BONUS_TYPE INTEGER, BONUS_MONEY INTEGER);");
        db.sqlite.NonQuery("INSERT INTO TIME_BONUS VALUES (1, 500), (2, 1500);");

        // Query: one single-key entry per column of each row.
        var rows = db.sqlite.Query("SELECT BONUS_TYPE, BONUS_MONEY FROM TIME_BONUS ORDER BY BONUS_TYPE;");
        Assert.Equal(4, rows.Count);
        Assert.Equal(("1", "500", "2", "1500"), (rows[0]["BONUS_TYPE"].Value, rows[1]["BONUS_MONEY"].Value, rows[2]["BONUS_TYPE"].Value, rows[3]["BONUS_MONEY"].Value));

        // A command read as CSQLiteManager.GetTimeBonus reads it.
        using (SqliteCommand cmd = db.sqlite.CreateCommand("SELECT BONUS_MONEY FROM TIME_BONUS WHERE BONUS_TYPE='2';"))
        using (SqliteDataReader rdr = cmd.ExecuteReader())
        {
            Assert.True(rdr.Read());
            Assert.Equal(1500L, rdr.GetInt64(0));
        }

        // Disposed, the database gives no more commands.
        db.Dispose();
        Assert.Null(db.sqlite);
    }
}
