/*
 * Checks two guards on the saved data. A save whose stored "Key" does not match is read as the
 * defaults, and SaveData writes nothing until ReadData has run.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The game's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GlobalTests
{
    [Fact]
    public void ReadDataWithoutTheSavedKeyGivesTheDefaults()
    {
        PlayerPrefs.Open(Path.GetTempFileName());
        PlayerPrefs.SetString("Key", "another key");
        PlayerPrefs.SetInt("UnlockGameLevel", 7);
        PlayerPrefs.SetInt("ModelUnlocks2", 1);
        PlayerPrefs.SetFloat("BestTimeLevels1", 12.5f);

        Global.ReadData();

        Assert.Equal(1, Global.m_unlockGameLevel);
        Assert.Equal(new[] { 1, 0, 0 }, Global.m_modelUnlocks[0..3]);
        Assert.Equal(0.0f, Global.m_bestTimeLevels[1]);
    }

    [Fact]
    public void SaveDataBeforeAnyReadWritesNothing()
    {
        PlayerPrefs.Open(Path.GetTempFileName());
        // Marks the data as never read, so the 5 set below must not reach the file and both reads
        // return their empty defaults.
        Global.m_bRead = false;
        Global.m_unlockGameLevel = 5;

        Global.SaveData();

        Assert.Equal(string.Empty, PlayerPrefs.GetString("Key"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockGameLevel"));
    }
}
