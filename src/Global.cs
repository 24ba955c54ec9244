/*
 * Holds game-wide static state shared between scenes: level progress, the selected model, audio
 * switches, the pause flag and ad counters. ReadData loads saved progress from PlayerPrefs or
 * resets to defaults. SaveData writes it back, but only after ReadData has run. The ad countdown
 * is rolled by GetAdsCount and used up by the game scene.
 */
using UnityEngine;
using System;

public static class Global
{
    public static int MAX_GAME_LEVEL = 10;

    /// <summary>
    /// Stored under "Key" on save; if the stored value differs on read, the save is treated as
    /// missing and defaults are used.
    /// </summary>
    public static string m_playerPrefsKey = "Northwind Games (c)2016, Top Hottest Models";

    public static int m_unlockGameLevel = 1;
    public static int m_currentGameLevel = 1;

    public static int m_currentModelNo = 0;

    public static string[] m_ModelNames =
    {
        "Camila",
        "Niobe",
        "Paris"
    };

    public static int m_starCount = 0;
    /// <summary>
    /// Saved per index as BestTimeLevels0 to BestTimeLevels99; m_modelUnlocks is likewise saved as
    /// ModelUnlocks0 to ModelUnlocks9, with 1 meaning unlocked.
    /// </summary>
    public static float[] m_bestTimeLevels = new float[100];
    public static int[] m_modelUnlocks = new int[10];

    public static bool m_bMusic = true;
    public static bool m_bSoundEffects = true;

    /// <summary>
    /// m_adsCount is not saved, so it starts again from zero each run.
    /// </summary>
    public static int m_adsCount = 0;
    public static int m_adsFinished = 0;
    public static int m_adsSkipped = 0;
    public static int m_adsFailed = 0;
    public static int m_adsTimeout = 0;

    public static bool m_bPause = false;

    public static bool m_bRead = false;

    public static void ReadData()
    {
        if (PlayerPrefs.GetString("Key") == m_playerPrefsKey)
        {
            m_unlockGameLevel = PlayerPrefs.GetInt("UnlockGameLevel");

            for (int i = 0; i < m_bestTimeLevels.Length; i++)
            {
                m_bestTimeLevels[i] = PlayerPrefs.GetFloat("BestTimeLevels" + i);
            }

            for (int i = 0; i < m_modelUnlocks.Length; i++)
            {
                m_modelUnlocks[i] = PlayerPrefs.GetInt("ModelUnlocks" + i);
            }

            m_adsFinished = PlayerPrefs.GetInt("AdsFinished");
            m_adsSkipped = PlayerPrefs.GetInt("AdsSkipped");
            m_adsFailed = PlayerPrefs.GetInt("AdsFailed");
            m_adsTimeout = PlayerPrefs.GetInt("AdsTimeout");
        }
        else
        {
            m_unlockGameLevel = 1;

            for (int i = 0; i < m_bestTimeLevels.Length; i++)
            {
                m_bestTimeLevels[i] = 0.0f;
            }

            for (int i = 0; i < m_modelUnlocks.Length; i++)
            {
                m_modelUnlocks[i] = 0;
            }
            // A fresh save always has the first model unlocked.
            m_modelUnlocks[0] = 1;

            m_adsFinished = 0;
            m_adsSkipped = 0;
            m_adsFailed = 0;
            m_adsTimeout = 0;
        }

        // Set in both branches so SaveData knows the static fields now hold real data.
        m_bRead = true;
    }

    public static void SaveData()
    {
        // Prevents the default static values from overwriting an existing save before that save
        // has been loaded.
        if (!m_bRead)
        {
            return;
        }

        PlayerPrefs.SetString("Key", m_playerPrefsKey);

        PlayerPrefs.SetInt("UnlockGameLevel", m_unlockGameLevel);

        for (int i = 0; i < m_bestTimeLevels.Length; i++)
        {
            PlayerPrefs.SetFloat("BestTimeLevels" + i, m_bestTimeLevels[i]);
        }

        for (int i = 0; i < m_modelUnlocks.Length; i++)
        {
            PlayerPrefs.SetInt("ModelUnlocks" + i, m_modelUnlocks[i]);
        }

        PlayerPrefs.SetInt("AdsFinished", m_adsFinished);
        PlayerPrefs.SetInt("AdsSkipped", m_adsSkipped);
        PlayerPrefs.SetInt("AdsFailed", m_adsFailed);
        PlayerPrefs.SetInt("AdsTimeout", m_adsTimeout);
    }

    public static void GetAdsCount()
    {
        if (m_adsCount == 0)
        {
            // The integer Random.Range excludes its upper bound, so this picks 3 or 4. A non-zero
            // count is left alone, so an unfinished countdown carries on.
            m_adsCount = UnityEngine.Random.Range(3, 5);
        }
    }

    public static void ScreenshotOnPC()
    {
        // The tick count keeps each file name distinct.
        string path = "ScreenshotOnPC" + DateTime.Now.Ticks.ToString() + ".png";
        Application.CaptureScreenshot("F:/3D Study/MyUnity/ScreenshotOnPC/TopHottestModels/" + path);
    }

    public static void GPG_PostScoreToLeaderboard(int score, int mode)
    {
    }
}
