/*
 * Covers the pause menu, the replay and title buttons, the back key, the ad scene with skipped and
 * timed-out results, screenshots, gizmo drawing, swipe and shake input, and the overlay sprites.
 * Commands such as "tap SpriteResume", "key Escape" and "ad skipped" go through Play to the host.
 * Application.platform is static, so each test here that changes it sets it back to Android.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class PauseAdsTests
{
    private static bool Shown(string name)
    {
        return Play.Get<SpriteRenderer>(name).enabled;
    }

    [Fact]
    public void ThePauseMenuHoldsPlayAndResumeGoesOnFromWhereItStood()
    {
        Play.StartLevel();
        Play.Do("tap 900 300", "wait 1", "tap SpriteSign");
        Assert.Equal(1, Play.Count("plays Sound01"));
        // Pausing plays Sound01, sets the pause flag and swaps the pause sign for the four menu
        // sprites, and SpritePause's scale keeps changing from frame to frame.
        Assert.True(Global.m_bPause);
        Assert.False(Shown("SpriteSign"));
        Assert.True(Shown("SpritePause") && Shown("SpriteResume") && Shown("SpriteReplay") && Shown("SpriteMain"));
        Vector3 scale = Play.Get<SpritePause>("SpritePause").transform.localScale;
        SceneRunner.Frame();
        Assert.NotEqual(scale, Play.Get<SpritePause>("SpritePause").transform.localScale);

        Vector3 position = Play.Position("Player");
        float time = Play.Get<Timer>("Timer").m_playTime;
        Play.Do("wait 1");
        Assert.Equal(position, Play.Position("Player"));
        Assert.Equal(time, Play.Get<Timer>("Timer").m_playTime);
        // While paused the player does not move, the timer stands still and her body is kinematic.
        Assert.True(Play.Get<Rigidbody>("Player").isKinematic);

        // Cleared so the counts below only see what the resume prints.
        Play.m_output.Clear();
        Play.Do("tap SpriteResume");
        Assert.Equal(1, Play.Count("plays Sound02"));
        Play.Do("wait 0.5");
        Assert.False(Global.m_bPause);
        Assert.True(Shown("SpriteSign"));
        Assert.False(Shown("SpritePause") || Shown("SpriteResume") || Shown("SpriteReplay") || Shown("SpriteMain"));
        // Of the half second waited, the test expects only 0.1 to 0.3 s to reach the timer.
        Assert.InRange(Play.Get<Timer>("Timer").m_playTime, time + 0.1f, time + 0.3f);
        Assert.True(Play.Position("Player").z > position.z);
    }

    [Fact]
    public void ReplayLoadsTheLevelAgainAndMainLoadsTheTitle()
    {
        Play.StartLevel();
        Play.Do("tap SpriteSign", "tap SpriteReplay", "wait 0.5");
        Assert.Equal(2, Play.Count("[scene] Level1 loaded"));
        Play.Do("wait 1", "tap SpriteSign", "tap SpriteMain", "wait 0.5");
        Assert.Equal("Title", SceneRunner.m_sceneName);
    }

    [Fact]
    public void TheBackKeyReturnsToTheTitleOnAPhoneOnly()
    {
        Play.StartLevel();
        // Home returns to the title from the pause menu without any platform being set here.
        Play.Do("tap SpriteSign", "key Home");
        Assert.Equal("Title", SceneRunner.m_sceneName);

        Play.StartLevel();
        // On the editor Escape is ignored. On Android it returns to the title, and setting Android
        // again leaves the platform as the other tests expect.
        Application.platform = RuntimePlatform.WindowsEditor;
        Play.Do("key Escape");
        Assert.Equal("Level1", SceneRunner.m_sceneName);
        Application.platform = RuntimePlatform.Android;
        Play.Do("key Escape");
        Assert.Equal("Title", SceneRunner.m_sceneName);
    }

    [Fact]
    public void WhenAFallUsesUpTheAdCountTheAdIsShownCountedAndTheLevelLoadsAgain()
    {
        Play.StartLevel();
        // A fall uses up an ad count of 1, and the "ad skipped" command makes the shown ad end as
        // skipped; afterwards the count is refilled to 3 or 4.
        Global.m_adsCount = 1;
        Play.Do("ad skipped", "tap 900 300");
        for (int i = 0; i < 9; i++)
        {
            Play.Do("tap 100 300");
        }
        Play.Do("wait 6");
        Assert.Equal(1, Play.Count("[scene] UnityAds loaded"));
        Assert.True(Advertisement.isInitialized);
        Assert.Equal(1, Play.Count("[ad] an ad is shown and ends Skipped"));
        Assert.Equal(1, Global.m_adsSkipped);
        Assert.Equal(1, PlayerPrefs.GetInt("AdsSkipped"));
        Assert.InRange(Global.m_adsCount, 3, 4);
        Assert.Equal("Level1", SceneRunner.m_sceneName);
    }

    [Fact]
    public void WithNoAdReadyTheTimeoutIsCountedAfterTwoSecondsAndWithNoAdsTheLevelLoadsAtOnce()
    {
        Play.StartLevel();
        Play.Do("ad none");
        Application.LoadLevel("UnityAds");
        // With no ad ready the ad scene waits: it is still there at 1.9 s and gone by 2.1 s, with
        // the timeout counted, saved and printed.
        Play.Do("wait 1.9");
        Assert.Equal("UnityAds", SceneRunner.m_sceneName);
        Play.Do("wait 0.2");
        Assert.Equal(1, Global.m_adsTimeout);
        Assert.Equal(1, PlayerPrefs.GetInt("AdsTimeout"));
        Assert.Equal(1, Play.Count("[error] The ad timeout.1"));
        Assert.Equal("Level1", SceneRunner.m_sceneName);

        // Where ads are not supported, the ad scene hands straight back to the level.
        Application.platform = RuntimePlatform.WindowsEditor;
        Application.LoadLevel("UnityAds");
        Play.Do("wait 0.1");
        // Restored before the assertion, so a failure cannot leave later tests on the editor
        // platform.
        Application.platform = RuntimePlatform.Android;
        Assert.Equal("Level1", SceneRunner.m_sceneName);
    }

    [Fact]
    public void ARightClickWritesAScreenshotUnderTheWorkingDirectory()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        string saved = Directory.GetCurrentDirectory();
        // Screenshots go under the working directory, so it points at a fresh temp folder and is
        // restored in finally whatever the outcome.
        Directory.SetCurrentDirectory(folder);
        try
        {
            Play.StartLevel();
            Play.Do("rclick");
            Global.ScreenshotOnPC();
            string shots = Path.Combine(folder, "F:/3D Study/MyUnity/ScreenshotOnPC/TopHottestModels");
            // One file is expected from the right click and one from ScreenshotOnPC; 0x89 is the
            // first byte of the PNG signature.
            Assert.Single(Directory.GetFiles(shots, "Screenshot6*.png"));
            string[] onPC = Directory.GetFiles(shots, "ScreenshotOnPC*.png");
            Assert.Single(onPC);
            Assert.Equal(0x89, File.ReadAllBytes(onPC[0])[0]);
        }
        finally
        {
            Directory.SetCurrentDirectory(saved);
        }
    }

    [Fact]
    public void TheGizmosCommandDrawsTheGoalPadsBox()
    {
        Play.StartLevel();
        Play.Do("gizmos");
        // The goal pad's box is drawn green at half alpha, centred at (0, 0.45, 10), 1.6 by 0.1 by
        // 1.6.
        Assert.Equal(1, Play.Count("[gizmo] cube RGBA(0.00, 1.00, 0.00, 0.50) at (0.00, 0.45, 10.00) size (1.60, 0.10, 1.60)"));
    }

    [Fact]
    public void CheckInputSendsTheSwipeCodesAndATapToggles()
    {
        Play.Start();
        Play.Do("wait 0.1");
        CheckInput input = Camera.main.GetComponent<CheckInput>();
        // Each move, in pixels from the switch, pairs with its expected code: left 200 gives 3,
        // right 200 gives 4, up 200 gives 1 and up 55 gives 5.
        float[][] moves = { new[] { -200f, 0 }, new[] { 200f, 0 }, new[] { 0, 200f }, new[] { 0, 55f } };
        int[] codes = { 3, 4, 1, 5 };
        for (int i = 0; i < moves.Length; i++)
        {
            Play.Swipe("MusicSwitch", moves[i][0], moves[i][1]);
            Assert.Equal(codes[i], input.m_lastSwipeDir);
        }
        Assert.True(Global.m_bMusic);
        // None of the four swipes above changes the music. A 200-pixel swipe down gives code 0 and
        // turns the music off.
        Play.Swipe("MusicSwitch", 0, -200f);
        Assert.Equal(0, input.m_lastSwipeDir);
        Assert.False(Global.m_bMusic);
    }

    [Fact]
    public void ATouchThatMissesEveryLayerFiveObjectIsAScreenTouch()
    {
        Play.StartLevel();
        // Star1 is not on layer five, so tapping it counts as a touch of the screen and starts the
        // walk.
        Play.Do("tap Star1", "wait 0.5");
        Assert.Equal("02_Basic Walk", Play.Animation("Camila"));
    }

    [Fact]
    public void AnOverlayAlphaOutOfRangeLeavesItAsItWas()
    {
        Play.StartLevel();
        DarkScreen dark = Play.Get<DarkScreen>("DarkScreen");
        // An alpha outside 0 to 255 leaves the overlay off. The default alpha is 128, or 128/255
        // as a colour, with sorting order 59.
        dark.Enable(300);
        Assert.False(dark.renderer.enabled);
        dark.Enable();
        Assert.Equal(128 / 255.0f, dark.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(59, dark.renderer.sortingOrder);
        dark.Disable();
        Assert.False(dark.renderer.enabled);

        WhiteScreen white = Play.Get<WhiteScreen>("WhiteScreen");
        white.Enable(-1);
        Assert.False(white.renderer.enabled);
        // Alpha 255 gives 1.0, and the second argument sets the sorting order.
        white.Enable(255, 80);
        Assert.Equal(1.0f, white.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(80, white.renderer.sortingOrder);
    }

    [Fact]
    public void ASuddenJoltOverTheThresholdIsAShake()
    {
        Play.Start();
        CheckInput input = Camera.main.GetComponent<CheckInput>();
        // A reading held steady for a second is no shake. Jumping to (0, 3, -1) in one frame moves
        // it by 3, and that is.
        Input.acceleration = new Vector3(0, 0, -1);
        Play.Do("wait 1");
        Assert.False(input.IsDeviceShaking());
        Input.acceleration = new Vector3(0, 3, -1);
        SceneRunner.Frame();
        Assert.True(input.IsDeviceShaking());
    }
}
