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

    [Fact]
    public void The_time_bonus_is_looked_up_in_basic_info_by_its_type()
    {
        // The basic_info file the game downloads, as CSQLiteManager finds it beside the persistent folder.
        using (var file = new CDATABASE_INFO("basic_info"))
        {
            file.sqlite.NonQuery("DROP TABLE IF EXISTS TIME_BONUS;");
            file.sqlite.NonQuery("CREATE TABLE TIME_BONUS (BONUS_TYPE INTEGER, BONUS_MONEY INTEGER);");
            file.sqlite.NonQuery("INSERT INTO TIME_BONUS VALUES (1, 500), (2, 2500);");
        }
        var manager = new CSQLiteManager();
        manager.Init("basic_info");
        Assert.Equal(2500L, manager.GetTimeBonus(2));
        Assert.Equal(0L, manager.GetTimeBonus(3));
        manager.Dispose();
    }

    [Fact]
    public void Money_is_shown_whole_up_to_its_digits_and_shortened_with_a_unit_beyond()
    {
        Assert.Equal("12,345", N_Utils.makeMoneyString(12345));
        Assert.Equal("1,234.5K", N_Utils.makeMoneyString(1234567));
        Assert.Equal("3,000K", N_Utils.makeMoneyString(3000000));
        Assert.Equal("1.25M", N_Utils.makeMoneyString(1250000, 3));
        Assert.Equal("$ 3M", N_Utils.makeMoneyString(3000000, 3, 1));
        Assert.Equal("1,234,567", N_Utils.makeNumComma(1234567));
        Assert.Equal("999", N_Utils.makeNumComma(999));
    }
}
