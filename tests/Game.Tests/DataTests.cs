/*
 * Checks two parts of the game's code against fixed values. A TIME_BONUS table is written into the
 * basic_info SQLite file, and CSQLiteManager then reads it back by bonus type. N_Utils is checked
 * on money strings and comma-grouped numbers.
 */
using Xunit;

// The game's local data: the SQLite files CSQLiteManager opens through CDATABASE_INFO/CSQLite.
public class DataTests
{
    [Fact]
    public void The_time_bonus_is_looked_up_in_basic_info_by_its_type()
    {
        // The basic_info file the game downloads, as CSQLiteManager finds it beside the persistent folder.
        using (var file = new CDATABASE_INFO("basic_info"))
        {
            // Dropping the table first lets the test run again on the same file without the rows
            // of an earlier run being added twice.
            file.sqlite.NonQuery("DROP TABLE IF EXISTS TIME_BONUS;");
            file.sqlite.NonQuery("CREATE TABLE TIME_BONUS (BONUS_TYPE INTEGER, BONUS_MONEY INTEGER);");
            file.sqlite.NonQuery("INSERT INTO TIME_BONUS VALUES (1, 500), (2, 2500);");
        }
        var manager = new CSQLiteManager();
        manager.Init("basic_info");
        Assert.Equal(2500L, manager.GetTimeBonus(2));
        // A bonus type with no row in the table comes back as 0 rather than failing.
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
