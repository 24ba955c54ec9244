using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Starts the program as its start does, with the state a new process would have, and types
/// commands into it, collecting what it prints.
/// </summary>
public static class Play
{
    public static List<string> m_output = new List<string>();

    /// <summary>
    /// A new save unless a prefs file is named; returns the file.
    /// </summary>
    public static string Start(string prefsPath = null)
    {
        Global.m_currentModelNo = 0;
        Global.m_currentGameLevel = 1;
        Global.m_bMusic = true;
        Global.m_bSoundEffects = true;
        Global.m_adsCount = 0;
        Global.m_bRead = false;
        Input.acceleration = Vector3.zero;
        Advertisement.m_bReady = true;
        Advertisement.m_result = ShowResult.Finished;
        m_output.Clear();
        SceneRunner.m_output = m_output.Add;
        if (prefsPath == null)
        {
            prefsPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }
        GameHost.Start(prefsPath);
        return prefsPath;
    }

    /// <summary>
    /// Picks Camila on the title, then plays the given level from its landing on.
    /// </summary>
    public static void StartLevel(int level = 1)
    {
        Start();
        Do("tap Camila", "wait 0.3");
        if (level != 1)
        {
            Global.m_currentGameLevel = level;
            Application.LoadLevel(level);
        }
        Do("wait 1.5");
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            GameHost.Execute(command);
        }
    }

    /// <summary>
    /// A swipe from where the named object shows, moved by the given pixels.
    /// </summary>
    public static void Swipe(string name, float dx, float dy)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
        Do(string.Format(CultureInfo.InvariantCulture, "swipe {0} {1} {2} {3}", p.x, p.y, p.x + dx, p.y + dy));
    }

    public static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Animation(string name)
    {
        return Get<Animator>(name).m_stateName;
    }

    public static int Count(string text)
    {
        return m_output.FindAll(line => line.Contains(text)).Count;
    }

    public static Vector3 Position(string name)
    {
        return GameObject.Find(name).transform.position;
    }
}
