/*
 * Drives the title scene: the stage that turns between the three models, picking one to start
 * level one, the music and sound-effect switches, and saved data read back by a fresh start. Taps
 * at 1100,360 and 180,360 hit the right and left of the screen. Each is followed by the 1.3 s a
 * turn needs.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void PickAModelTurnsTheStageAndStartsLevelOneWithAnUnlockedModel()
    {
        Play.Start();
        Play.Do("wait 0.1");
        Assert.Equal(1, Play.Count("[sound] Music plays bgm_maoudamashii_cyber"));
        Assert.Equal("02_Basic Walk", Play.Animation("Camila"));
        Assert.Equal("stand-02", Play.Animation("Niobe"));
        Assert.Equal("stand-02", Play.Animation("Paris"));

        // A right tap from model 0 wraps back to model 2 and brings Paris to z -1.6.
        Play.Do("tap 1100 360");
        Assert.Equal(1, Play.Count("plays Sound01"));
        Play.Do("wait 1.3");
        Assert.Equal(2, Global.m_currentModelNo);
        Assert.Equal(-1.6f, Play.Position("Paris").z, 2);

        // A left tap from 2 wraps to 0. Picking Camila plays Sound02, and the title stays up for
        // at least 0.1 s before Level1 loads by 0.25 s.
        Play.Do("tap 180 360", "wait 1.3", "tap Camila");
        Assert.Equal(1, Play.Count("plays Sound02"));
        Play.Do("wait 0.1");
        Assert.Equal("Title", SceneRunner.m_sceneName);
        Play.Do("wait 0.15");
        Assert.Equal("Level1", SceneRunner.m_sceneName);
        Assert.Equal(1, Global.m_currentGameLevel);
        Assert.Equal("Camila", Global.m_ModelNames[Global.m_currentModelNo]);
    }

    [Fact]
    public void TheStageTurnsOneModelATimeWrappingEachWayAndALockedModelIsRefused()
    {
        Play.Start();
        // A second tap while the stage turns starts no second turn.
        Play.Do("tap 180 360", "tap 180 360", "wait 1.3");
        Assert.Equal(1, Global.m_currentModelNo);
        // Left taps count up 1, 2, then wrap to 0; right taps count down from 0 to 2, then 1.
        Play.Do("tap 180 360", "wait 1.3");
        Assert.Equal(2, Global.m_currentModelNo);
        Play.Do("tap 180 360", "wait 1.3");
        Assert.Equal(0, Global.m_currentModelNo);
        Play.Do("tap 1100 360", "wait 1.3", "tap 1100 360", "wait 1.3");
        Assert.Equal(1, Global.m_currentModelNo);

        // Niobe is locked in a new save, so tapping her plays no sound and keeps the title.
        Play.Do("tap Niobe", "wait 0.5");
        Assert.Equal(0, Play.Count("plays Sound02"));
        Assert.Equal("Title", SceneRunner.m_sceneName);
    }

    [Fact]
    public void TheSwitchesTurnMusicAndSoundEffectsOffAndOn()
    {
        Play.Start();
        Play.Do("wait 0.1", "tap MusicSwitch");
        Assert.Equal(1, Play.Count("[sound] Music stops"));
        Assert.True(Play.Get<MusicSwitch>("MusicSwitch").m_rendererX.enabled);
        Play.Do("tap MusicSwitch");
        // Two plays are counted: the one at start and the one after switching the music back on.
        Assert.Equal(2, Play.Count("[sound] Music plays"));
        Assert.False(Play.Get<MusicSwitch>("MusicSwitch").m_rendererX.enabled);

        // With sound effects off, a stage turn plays no Sound01.
        Play.Do("tap SoundEffectsSwitch", "tap 1100 360", "wait 1.3");
        Assert.True(Play.Get<SoundEffectsSwitch>("SoundEffectsSwitch").m_rendererX.enabled);
        Assert.Equal(0, Play.Count("plays Sound01"));
        Play.Do("tap SoundEffectsSwitch", "tap 1100 360");
        Assert.False(Play.Get<SoundEffectsSwitch>("SoundEffectsSwitch").m_rendererX.enabled);
        Assert.Equal(1, Play.Count("plays Sound01"));

        // Each switch turns its back on the camera, so its front faces the player.
        foreach (string name in new[] { "MusicSwitch", "SoundEffectsSwitch" })
        {
            Transform sprite = GameObject.Find(name).transform;
            Vector3 away = (sprite.position - Camera.main.transform.position).normalized;
            Assert.True(Vector3.Distance(sprite.forward, away) < 0.01f, name + " faces " + sprite.forward);
        }
    }

    [Fact]
    public void WhatWasSavedIsReadByTheNextStart()
    {
        string prefs = Play.Start();
        Global.m_unlockGameLevel = 3;
        Global.m_bestTimeLevels[2] = 42.5f;
        Global.m_modelUnlocks[1] = 1;
        Global.m_adsFinished = 2;
        Global.m_adsTimeout = 1;
        Global.SaveData();
        GameHost.Quit();
        Assert.True(File.Exists(prefs));

        // Cleared in memory so the checks below can only pass if the restart reads the values from
        // the file.
        Global.m_unlockGameLevel = 1;
        Global.m_bestTimeLevels[2] = 0;
        Global.m_modelUnlocks[1] = 0;
        Global.m_adsFinished = 0;
        Global.m_adsTimeout = 0;
        Play.Start(prefs);
        Play.Do("wait 0.1");

        Assert.Equal(3, Global.m_unlockGameLevel);
        Assert.Equal(42.5f, Global.m_bestTimeLevels[2]);
        Assert.Equal(1, Global.m_modelUnlocks[1]);
        Assert.Equal(2, Global.m_adsFinished);
        Assert.Equal(1, Global.m_adsTimeout);
        // After the restart Niobe is expected to show the walk animation.
        Assert.Equal("02_Basic Walk", Play.Animation("Niobe"));
    }
}
