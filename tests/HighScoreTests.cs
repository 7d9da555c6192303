/*
 * Each test runs with HOME pointed at its own new temp folder, so the storage device opens its
 * containers under that folder and every test starts with no saved file. The constructor sets HOME
 * and Dispose restores it and deletes the folder. Table reloads the table and turns each record
 * into "name score" so whole tables compare as string arrays. The tests cover the default table
 * with no file or an empty one, inserting a score at its place, ignoring a score that beats
 * nothing, and a save then load of PlayerData through one device.
 */
using System;
using System.IO;
using System.Linq;
using GladiatorsEscapade;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Xunit;

/// <summary>
/// The high score table and its file, each test on a fresh storage device (HOME in a temp folder).
/// </summary>
[Collection("Game")]
public class HighScoreTests : IDisposable
{
    readonly string m_home = Environment.GetEnvironmentVariable("HOME");
    /// <summary>
    /// A field initializer, so each test instance gets its own unique folder.
    /// </summary>
    readonly string m_temp = Directory.CreateTempSubdirectory().FullName;

    public HighScoreTests()
    {
        // Set before any test body runs, so every device opened during the test resolves under the
        // temp folder.
        Environment.SetEnvironmentVariable("HOME", m_temp);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("HOME", m_home);
        // Recursive, so the container folders and files the test wrote go too.
        Directory.Delete(m_temp, true);
    }

    static string[] Table()
    {
        HighScoreTable.f_LoadHighScoreTable();
        return HighScoreTable.Scores.Select(record => record.m_Name + " " + record.m_Score).ToArray();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NoFileOrAnEmptyOneGivesTheDefaults(bool emptyFile)
    {
        // The file is created through a device obtained the same way the game gets one, then the
        // table is loaded from it.
        if (emptyFile)
            HighScoreLogic.f_CreateFile(Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(null, null)));

        Assert.Equal(new[] { "XQR 2000", "GLADIATORS 1900", "ESCAPADE 1800", "TORVAN 1700", "KESTRA 1600",
                             "LUMO 1500", "PRAXEN 1400", "ODRIC 1300", "WYNDAL 1200", "XQR 1100" }, Table());
    }

    [Fact]
    public void AScoreThatBeatsAnEntryGoesInAtItsPlaceAndIsKept()
    {
        // 1750 falls between 1800 and 1700, so it goes in fourth and 1100, the last entry, drops
        // off, leaving ten entries.
        HighScoreTable.f_SaveHighScoreTable("GUEST", 1750);

        Assert.Equal(new[] { "XQR 2000", "GLADIATORS 1900", "ESCAPADE 1800", "GUEST 1750", "TORVAN 1700",
                             "KESTRA 1600", "LUMO 1500", "PRAXEN 1400", "ODRIC 1300", "WYNDAL 1200" }, Table());
    }

    [Fact]
    public void AScoreThatBeatsNoEntryLeavesTheTable()
    {
        string[] before = Table();
        // 1100 only equals the lowest entry and does not beat it, so the table comes back
        // unchanged.
        HighScoreTable.f_SaveHighScoreTable("GUEST", 1100);

        Assert.Equal(before, Table());
    }

    [Fact]
    public void SavedScoresLoadBackTheSame()
    {
        StorageDevice device = Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(null, null));
        // Only the first and tenth slots are set; the others keep their defaults.
        PlayerData data = new PlayerData { m_PlayerName1 = "A", m_PlayerScore1 = 9, m_PlayerName10 = "J", m_PlayerScore10 = 1 };

        HighScoreLogic.f_SaveHighScores(device, data);

        Assert.Equal(data, HighScoreLogic.f_LoadHighScores(device));
    }
}
