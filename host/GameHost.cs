/*
 * Runs the game headless on the stub engine: Start poses as a 1280×720 Android device, opens the
 * prefs file, gives SceneRunner the scene names and builders from Scenes and loads scene 0.
 * Execute turns each typed line into input by filling the Input stub's touch, key and mouse fields
 * or the Advertisement stub's ready flag and result, then steps SceneRunner so the scripts see it.
 * Point turns either two numbers or an object's name into a screen position through the main
 * camera. Look writes a report from Global and the active objects, with Shown choosing what each
 * object adds. Quit only saves the prefs, so it belongs after Start.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Does the engine's part: sets up the phone, loads scene 0, turns typed commands into input and
/// frames, and prints what a player would see.
/// </summary>
public static class GameHost
{
    public static void Start(string prefsPath)
    {
        // Point checks whether a position is on screen against these two values, so they are set
        // before anything can ask for a point.
        Screen.width = 1280;
        Screen.height = 720;
        Application.platform = RuntimePlatform.Android;
        // The prefs are opened before the first scene is built, so whatever that scene reads from
        // them comes from the file.
        PlayerPrefs.Open(prefsPath);
        // Both tables must be in place before Load; index 0 is "Title", the first name that
        // Scenes.Names adds.
        SceneRunner.m_sceneNames = Scenes.Names();
        SceneRunner.m_builders = Scenes.Builders();
        SceneRunner.Load(0);
    }

    public static void Quit()
    {
        // Main calls this once its loop ends, whether by quit or by the end of input.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Carries out one command; false once the player quits.
    /// </summary>
    public static bool Execute(string line)
    {
        // Runs of spaces and tabs count as one gap, so "  tap   Player " gives the words tap and
        // Player. A blank line has no words and runs no frame.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }

        Vector3 from, to;
        switch (words[0])
        {
            case "tap":
                // Words after the point are ignored. With no moves, Touch runs two frames: Began
                // and then Ended at the same spot.
                if (Point(words, 1, out from))
                {
                    Touch(from, from, 0);
                }
                break;
            case "swipe":
                if (words.Length == 5 && Point(words, 1, out from) && Point(words, 3, out to))
                {
                    // "swipe 100 200 400 200" gives Began at (100, 200), Moved at a quarter, a
                    // half and three quarters of the way, (175, 200), (250, 200) and (325, 200),
                    // and Ended at (400, 200): five frames in all.
                    Touch(from, to, 3);
                }
                else if (words.Length != 5)
                {
                    // A Point that fails has already printed why, so only a wrong word count
                    // reaches this usage line.
                    SceneRunner.Print("swipe takes X1 Y1 X2 Y2");
                }
                break;
            case "click":
                if (Point(words, 1, out from))
                {
                    // The mouse moves to the point before the frame that carries the Mouse0 press.
                    Input.mousePosition = from;
                    Press(KeyCode.Mouse0);
                }
                break;
            case "rclick":
                // With no words after rclick the press goes through. With words, the point must
                // resolve, but it is not stored and the mouse stays where it was.
                if (words.Length == 1 || Point(words, 1, out from))
                {
                    Press(KeyCode.Mouse1);
                }
                break;
            case "key":
                KeyCode key;
                // The match ignores case, so "key space" and "key Space" both give KeyCode.Space.
                // Enum.TryParse also accepts a number such as 13 as the enum value with that
                // number.
                if (words.Length == 2 && Enum.TryParse(words[1], true, out key))
                {
                    Press(key);
                }
                else
                {
                    SceneRunner.Print("no key named " + (words.Length > 1 ? words[1] : string.Empty));
                }
                break;
            case "wait":
                float seconds;
                // Invariant culture reads "0.5" as a half whatever the machine's locale is.
                if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    SceneRunner.Frames(seconds);
                }
                else
                {
                    SceneRunner.Print("wait takes SECONDS");
                }
                break;
            case "ad":
                ShowResult result;
                // "none" is checked first because it is not a ShowResult name; it makes
                // Advertisement.isReady return false. Any result name, in any case, makes the stub
                // ready and sets what the next Show reports.
                if (words.Length == 2 && words[1] == "none")
                {
                    Advertisement.m_bReady = false;
                }
                else if (words.Length == 2 && Enum.TryParse(words[1], true, out result))
                {
                    Advertisement.m_bReady = true;
                    Advertisement.m_result = result;
                }
                else
                {
                    SceneRunner.Print("ad takes finished, skipped, failed or none");
                }
                break;
            case "gizmos":
                // The editor's part: it asks every script to draw its gizmos.
                SceneRunner.Broadcast("OnDrawGizmos");
                break;
            case "look":
                SceneRunner.Print(Look());
                break;
            case "quit":
                return false;
            default:
                SceneRunner.Print("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    /// <summary>
    /// A finger down at the first point, moved over that many frames, lifted at the second.
    /// </summary>
    private static void Touch(Vector3 from, Vector3 to, int moves)
    {
        // Each phase is added just before the frame that should see it.
        Input.m_touches.Add(new Touch(new Vector2(from.x, from.y), TouchPhase.Began));
        SceneRunner.Frame();
        for (int i = 1; i <= moves; i++)
        {
            // t is i / (moves + 1), so the moved points fall strictly between the two ends and
            // never repeat them.
            Vector3 p = Vector3.Lerp(from, to, (float)i / (moves + 1));
            Input.m_touches.Add(new Touch(new Vector2(p.x, p.y), TouchPhase.Moved));
            SceneRunner.Frame();
        }
        Input.m_touches.Add(new Touch(new Vector2(to.x, to.y), TouchPhase.Ended));
        SceneRunner.Frame();
    }

    private static void Press(KeyCode key)
    {
        // The key is put in m_keysDown for the one frame that follows.
        Input.m_keysDown.Add(key);
        SceneRunner.Frame();
    }

    /// <summary>
    /// A pixel given as X Y, or where the named object shows on screen.
    /// </summary>
    private static bool Point(string[] words, int index, out Vector3 point)
    {
        // Set first so the out value is defined on every return, including a failed one.
        point = Vector3.zero;
        float x, y;
        // Two numbers are needed from index on. "tap 100" has too few words and so is read as the
        // name 100.
        if (words.Length >= index + 2 &&
            float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out x) &&
            float.TryParse(words[index + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
        {
            point = new Vector3(x, y, 0);
            return true;
        }

        // Only the one word at index is taken as a name, so a name that contains a space cannot be
        // given.
        string name = words.Length > index ? words[index] : string.Empty;
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            SceneRunner.Print("no object named " + name + " on screen");
            return false;
        }
        BoxCollider box = go.GetComponent<BoxCollider>();
        // Where there is a box collider, its centre in world space is the target; otherwise the
        // pivot is. A Player at (0, 1, 0), unturned and unscaled, with its box centre at (0, 0.8,
        // 0), is aimed at (0, 1.8, 0).
        point = Camera.main.WorldToScreenPoint(box != null ? go.transform.TransformPoint(box.center) : go.transform.position);
        // A z at or below 0 lies behind the camera. x must lie in 0 to 1280 and y in 0 to 720,
        // ends included.
        if (point.z <= 0 || point.x < 0 || point.x > Screen.width || point.y < 0 || point.y > Screen.height)
        {
            SceneRunner.Print(name + " is not on screen");
            return false;
        }
        return true;
    }

    /// <summary>
    /// The scene, the game's state, and each active object with something to show.
    /// </summary>
    public static string Look()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine("scene " + SceneRunner.m_sceneName);
        text.AppendFormat("level {0}, unlocked level {1}, model {2}, stars {3}, paused {4}, music {5}, sound {6}, ads in {7} runs (finished {8}, skipped {9}, failed {10}, timed out {11})",
            Global.m_currentGameLevel, Global.m_unlockGameLevel, Global.m_ModelNames[Global.m_currentModelNo], Global.m_starCount,
            Global.m_bPause, Global.m_bMusic ? "on" : "off", Global.m_bSoundEffects ? "on" : "off", Global.m_adsCount,
            Global.m_adsFinished, Global.m_adsSkipped, Global.m_adsFailed, Global.m_adsTimeout);
        text.AppendLine();
        text.Append("best times:");
        // Levels run from 1 to MAX_GAME_LEVEL inclusive, and only times above 0 are listed. A best
        // time of 41.2 for level 3 prints " level 3 41.20 s;".
        for (int level = 1; level <= Global.MAX_GAME_LEVEL; level++)
        {
            if (Global.m_bestTimeLevels[level] > 0)
            {
                text.AppendFormat(CultureInfo.InvariantCulture, " level {0} {1:F2} s;", level, Global.m_bestTimeLevels[level]);
            }
        }
        text.AppendLine();

        foreach (GameObject go in SceneRunner.Objects)
        {
            Transform parent = go.transform.parent;
            // Children of a Timer are skipped because the Timer's own line already shows their
            // digits.
            if (!go.activeInHierarchy || (parent != null && parent.GetComponent<Timer>() != null))
            {
                continue;
            }
            string shown = Shown(go);
            if (shown != null)
            {
                text.AppendLine(go.name + " at " + go.transform.position + " facing " + go.transform.forward + shown);
            }
        }
        // TrimEnd drops the last line break along with any other trailing white space.
        return text.ToString().TrimEnd();
    }

    private static string Shown(GameObject go)
    {
        // Only the first match counts, checked in this order: Timer, Animator, SpriteRenderer,
        // LineRenderer, then plain collider, rigidbody or camera objects.
        Timer timer = go.GetComponent<Timer>();
        if (timer != null)
        {
            StringBuilder digits = new StringBuilder();
            foreach (GameObject digit in timer.m_spriteObjects)
            {
                // A colon goes in when 2 or 5 characters are already there, so six one-character
                // digit names 0, 1, 2, 3, 4 and 5 read "01:23:45".
                digits.Append(digits.Length == 2 || digits.Length == 5 ? ":" : string.Empty);
                digits.Append(digit.GetComponent<SpriteRenderer>().sprite.name);
            }
            return ", shows " + digits;
        }

        Animator animator = go.GetComponent<Animator>();
        if (animator != null)
        {
            return ", animation " + animator.m_stateName;
        }

        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            // Color declares no Equals of its own, so its fields are compared exactly and any tint
            // at all is printed.
            string color = sprite.color.Equals(Color.white) ? string.Empty : " in " + sprite.color;
            return (sprite.enabled ? ", shows " : ", hides ") + (sprite.sprite != null ? sprite.sprite.name : "its sprite") + color;
        }

        LineRenderer line = go.GetComponent<LineRenderer>();
        if (line != null)
        {
            // A disabled line gives null, which leaves the object out of the report. An enabled
            // one reports its first two positions.
            return line.enabled ? ", flame from " + line.m_positions[0] + " to " + line.m_positions[1] : null;
        }

        // An object with a collider, rigidbody or camera but none of the above gets a line with no
        // extra text. Any other object gives null and is not listed.
        if (go.GetComponent<Collider>() != null || go.GetComponent<Rigidbody>() != null || go.GetComponent<Camera>() != null)
        {
            return string.Empty;
        }
        return null;
    }
}
