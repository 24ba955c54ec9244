/*
 * Plays levels through Play's commands and checks what the game prints and where its objects end
 * up: the landing and walk, turning, star pickups, the goal and its timing, unlocks and the next
 * level, falls and topples, the platforms and the camera. Most runs begin with a tap at 900,300
 * that starts the walk, then wait until she should have reached a given point. Digits reads a
 * timer back as text so its sprites can be compared with a clock string.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Looked up on every use, because each scene load builds a new object list and a Player held
    /// from before a reload would be stale.
    /// </summary>
    private static Player Player { get { return Play.Get<Player>("Player"); } }

    [Fact]
    public void SheLandsIdlesThenATapStartsTheWalkAndTheTimerAndTapsTurnHer()
    {
        Play.StartLevel();
        Assert.Equal(1, Play.Count("[anim] Camila plays stand-02"));
        // After landing she stands at a height of 0.5 and idles in one of three animations.
        Assert.Equal(0.5f, Play.Position("Player").y, 2);
        Assert.Contains(Play.Animation("Camila"), new[] { "02_Natural", "Get Angry", "Laugh" });

        Play.Do("tap 900 300", "wait 1");
        Assert.Equal("02_Basic Walk", Play.Animation("Camila"));
        Assert.InRange(Play.Get<Timer>("Timer").m_playTime, 0.9f, 1.1f);
        Assert.InRange(Play.Position("Player").z, 0.4f, 0.6f);

        // Each left tap turns her 10 degrees, so three give a yaw of 30. Four right taps then take
        // off 40, and 30 - 40 = -10 reads back as 350.
        Play.Do("tap 100 300", "tap 100 300", "tap 100 300");
        Assert.Equal(30.0f, Player.transform.rotation.eulerAngles.y, 1);
        Play.Do("tap 1100 300", "tap 1100 300", "tap 1100 300", "tap 1100 300");
        Assert.Equal(350.0f, Player.transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void WalkingThePathPicksUpTheThreeStars()
    {
        Play.StartLevel();
        // Thirteen seconds of walking covers all three stars. Each pickup prints its sound and
        // sparkle once and turns its key sprite white.
        Play.Do("tap 900 300", "wait 13");
        Assert.Equal(3, Global.m_starCount);
        Assert.Equal(3, Play.Count("plays Sound22"));
        Assert.Equal(3, Play.Count("[particles] PS_Sparkle plays"));
        foreach (GameObject key in Play.Get<StarKeys>("StarKeys").m_spriteObjects)
        {
            Assert.Equal(Color.white, key.GetComponent<SpriteRenderer>().color);
        }
    }

    [Fact]
    public void AtTheGoalWithThreeStarsSheStopsIsTimedRisesAndTheNextLevelLoads()
    {
        Play.StartLevel();
        Play.Do("tap 900 300", "wait 20.5");
        Assert.Equal(1, Play.Count("plays Applaud_fix01"));
        Assert.Equal("Awesome", Play.Animation("Camila"));
        float time = Global.m_bestTimeLevels[1];
        Assert.InRange(time, 19.0f, 20.5f);
        Assert.Equal(time, Play.Get<Timer>("Timer").m_playTime);
        Assert.Equal(time, PlayerPrefs.GetFloat("BestTimeLevels1"));
        Assert.Equal(Digits("Timer"), Digits("BestTimer"));
        Assert.True(Play.Get<LineRenderer>("JetEngine").enabled);
        bool flashed = false;
        // NewBestTime blinks, so a single sample could land on an off frame; ten frames are OR'ed
        // together.
        for (int i = 0; i < 10; i++)
        {
            flashed |= Play.Get<SpriteRenderer>("NewBestTime").enabled;
            SceneRunner.Frame();
        }
        Assert.True(flashed);

        Play.Do("wait 4");
        // Four seconds after the goal she has risen above 2, and her height matches that of Arc001
        // to two decimals.
        Assert.True(Play.Position("Player").y > 2.0f);
        Assert.Equal(Play.Position("Player").y - 0.5f, Play.Position("Arc001").y - 0.5f, 2);
        Play.Do("wait 4");
        Assert.Equal("Level2", SceneRunner.m_sceneName);
        Assert.Equal(2, Global.m_unlockGameLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockGameLevel"));
    }

    [Fact]
    public void WithFewerStarsTheGoalOnlyShowsItsMessage()
    {
        Play.StartLevel();
        GameObject.Find("Star2").SetActive(false);
        Play.Do("tap 900 300", "wait 19");
        Assert.True(Play.Get<SpriteRenderer>("ThreeStarsWanted").enabled);
        Assert.Equal(0, Play.Count("plays Applaud_fix01"));
        Assert.Equal(0.0f, Global.m_bestTimeLevels[1]);
        Assert.Equal("02_Basic Walk", Play.Animation("Camila"));
    }

    [Fact]
    public void TheFirstClearOfLevelFourUnlocksNiobeForTheNextLevel()
    {
        Play.StartLevel(4);
        Play.Do("tap 900 300", "wait 20.5");
        Assert.True(Play.Get<SpriteRenderer>("ModelUnlocked").enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("ModelUnlocks1"));
        Play.Do("wait 8");
        Assert.Equal("Level5", SceneRunner.m_sceneName);
        Assert.Equal(1, Global.m_currentModelNo);
        Assert.NotNull(GameObject.Find("Niobe"));
        Assert.Null(GameObject.Find("Camila"));
    }

    [Fact]
    public void AnUnlockIsGivenOnce()
    {
        Play.StartLevel(4);
        // Model 1 already counts as unlocked, so the clear shows no unlock message and the
        // selected model stays 0.
        Global.m_modelUnlocks[1] = 1;
        Play.Do("tap 900 300", "wait 20.5");
        Assert.False(Play.Get<SpriteRenderer>("ModelUnlocked").enabled);
        Play.Do("wait 8");
        Assert.Equal("Level5", SceneRunner.m_sceneName);
        Assert.Equal(0, Global.m_currentModelNo);
        Assert.NotNull(GameObject.Find("Camila"));
    }

    [Fact]
    public void ClearingLevelTenShowsItsMessageAndPlayGoesOnAtLevelOne()
    {
        Play.StartLevel(10);
        Play.Do("tap 900 300", "wait 20.5");
        Assert.True(Play.Get<SpriteRenderer>("AllLevelsCleared").enabled);
        Play.Do("wait 8");
        Assert.Equal("Level1", SceneRunner.m_sceneName);
        Assert.Equal(1, Global.m_currentGameLevel);
    }

    [Fact]
    public void ABestTimeIsReplacedOnlyByAShorterOne()
    {
        Play.StartLevel();
        // EndWalk is called directly with set timer values. The 25 is longer than the stored 20
        // and is ignored, while 15 is shorter and replaces it.
        Global.m_bestTimeLevels[1] = 20.0f;
        Player.m_timer.m_playTime = 25.0f;
        Player.EndWalk();
        Assert.Equal(20.0f, Global.m_bestTimeLevels[1]);
        Player.m_timer.m_playTime = 15.0f;
        Player.EndWalk();
        Assert.Equal(15.0f, Global.m_bestTimeLevels[1]);
    }

    [Fact]
    public void TheTimerShowsMinutesSecondsAndHundredthsUpToItsCap()
    {
        Play.StartLevel();
        Play.Get<Timer>("Timer").ShowTimer(75.456f);
        // 75.456 s is 1 minute, 15 seconds and 45 hundredths, hence 01:15:45.
        Assert.Equal("01:15:45", Digits("Timer"));

        Play.Do("tap 900 300");
        // One 4000-second frame runs the timer past its cap, which shows as 59:59:99. The static
        // frame time is set back at once so the rest of the run uses normal frames.
        SceneRunner.m_frameTime = 4000.0f;
        SceneRunner.Frame();
        SceneRunner.m_frameTime = 1.0f / 60.0f;
        Assert.Equal("59:59:99", Digits("Timer"));
    }

    [Fact]
    public void AFallEndsTheRunWithTheScreamAndTheLevelLoadsAgain()
    {
        Play.StartLevel();
        int ads = Global.m_adsCount;
        Play.Do("tap 900 300");
        // Nine left taps turn her 90 degrees, after which she is expected to fall below 0 within
        // three seconds.
        for (int i = 0; i < 9; i++)
        {
            Play.Do("tap 100 300");
        }
        Play.Do("wait 3");
        Assert.True(Play.Position("Player").y < 0.0f);
        Assert.Equal(1, Play.Count("plays SCREAM_P_fix01"));
        Assert.Equal(1, Play.Count("[scene] Level1 loaded"));
        Play.Do("wait 2");
        Assert.Equal(2, Play.Count("[scene] Level1 loaded"));
        // The reload after a fall takes one from the ad count.
        Assert.Equal(ads - 1, Global.m_adsCount);
    }

    [Fact]
    public void AToppledFigureEndsTheRunAfterASecond()
    {
        Play.StartLevel();
        Play.Do("tap 900 300", "wait 0.5");
        Player.transform.rotation = Quaternion.Euler(0, 0, 90);
        // A second toppled, then game over, whose wait counts on from that second.
        Play.Do("wait 1.9");
        Assert.Equal(1, Play.Count("[scene] Level1 loaded"));
        Play.Do("wait 0.2");
        Assert.Equal(2, Play.Count("[scene] Level1 loaded"));
        Assert.Equal(0, Play.Count("plays SCREAM_P_fix01"));
    }

    [Fact]
    public void TheRotatingPlatformCarriesHerToItsDestinationAndTheOthersSwayAndFall()
    {
        Play.StartLevel();
        // It was set up at 90 degrees and tilts one degree a second on its own.
        Assert.InRange(Play.Get<SwayingPlatform>("SwayingPlatform").transform.rotation.eulerAngles.z, 91.0f, 93.0f);
        // At 5.6 s the nine left taps turn her 90 degrees. Four seconds later the rotating
        // platform has reached (4, 0, 3), she is past x 3, and her yaw has changed between the two
        // checks.
        Play.Do("tap 900 300", "wait 5.6");
        for (int i = 0; i < 9; i++)
        {
            Play.Do("tap 100 300");
        }
        Play.Do("wait 2");
        float facing = Player.transform.rotation.eulerAngles.y;
        Play.Do("wait 2");
        Assert.Equal(new Vector3(4.0f, 0, 3.0f), Play.Position("RotatingPlatform"));
        Assert.True(Play.Position("Player").x > 3.0f);
        Assert.NotEqual(facing, Player.transform.rotation.eulerAngles.y, 0);

        Play.StartLevel();
        // The second run turns right at 13.6 s instead. After 2.5 s the falling platform has
        // dropped below -0.1, while the rotating one keeps its height of 0.
        Play.Do("tap 900 300", "wait 13.6");
        for (int i = 0; i < 9; i++)
        {
            Play.Do("tap 1100 300");
        }
        Play.Do("wait 2.5");
        Assert.True(Play.Position("FallingPlatform").y < -0.1f);
        Assert.Equal(0.0f, Play.Position("RotatingPlatform").y);
    }

    [Fact]
    public void TheCameraFollowsHerAndLooksAtHer()
    {
        Play.StartLevel();
        Play.Do("tap 900 300", "wait 6");
        Transform camera = Camera.main.transform;
        Vector3 player = Play.Position("Player");
        // The camera keeps 2.5 to 3.5 units ahead of her along z, and its forward vector stays
        // within 0.3 of the direction to her.
        Assert.InRange(camera.position.z - player.z, 2.5f, 3.5f);
        Assert.True(Vector3.Distance(camera.forward, (player - camera.position).normalized) < 0.3f);
    }

    /// <summary>
    /// Joins the digit sprites' names into a clock string, adding a colon whenever the text is two
    /// or five characters long: "0" and "1" then a colon give "01:", and so on up to "01:15:45".
    /// </summary>
    private static string Digits(string timer)
    {
        string text = string.Empty;
        foreach (GameObject digit in Play.Get<Timer>(timer).m_spriteObjects)
        {
            text += (text.Length == 2 || text.Length == 5 ? ":" : string.Empty) + digit.GetComponent<SpriteRenderer>().sprite.name;
        }
        return text;
    }
}
