/*
 * Checks GamePlay through the scene Program builds, one freshly built scene per Load. Load sets
 * MainMenu's statics, resets prefs and time scale, clears the engine's objects and pending
 * Invokes, and then rebuilds. Run advances whole 0.02 s frames. Parallel runs are turned off
 * because every fact shares static state: Engine's lists, Time, PlayerPrefs, MainMenu, Application
 * and the AudioListener flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GamePlayTests {
    static GamePlay Load(int level, int car = 1, bool boolcar1 = false)
    {
        MainMenu.Level = level;
        MainMenu.CarSelected = car;
        MainMenu.boolcar1 = boolcar1;
        // PlayerPrefs keeps values between facts, so each load starts from the same three prefs.
        PlayerPrefs.SetInt("removeads", 1);
        PlayerPrefs.SetInt("music", 0);
        PlayerPrefs.SetInt("levels", 0);
        // A fact that ends paused would otherwise leave timeScale at 0 for the next one.
        Time.timeScale = 1;
        Engine.Clear();
        return Program.BuildScene();
    }
    static void Run(float seconds)
    {
        // Adding 0.5 rounds to the nearest frame count against float error: Run(25.5) gives
        // (int)(1275 + 0.5) = 1275 frames.
        for (int i = (int)(seconds / 0.02f + 0.5f); i > 0; i--) Engine.Frame(0.02f);
    }

    [Fact]
    public void LevelStartPlacesCarPlayerAndInstructions()
    {
        // Level 2 with car 3: only the third car is active, and the player stands on
        // playerPosition[1], x = 20.
        var game = Load(2, 3);
        Assert.Equal(new[] { false, false, true }, game.CarsToEnable.ConvertAll(c => c.activeSelf));
        Assert.Equal(game.playerPosition[1].transform.position, GameObject.FindGameObjectWithTag("Player").transform.position);
        Assert.Equal(30, game.timer);
        // The scene waits paused until Ok.
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.Instructions_Text[2].activeSelf);
        Assert.True(game.Civ[0].GetComponent<SkinnedMeshRenderer>().enabled);
        Assert.True(Load(8).Civ[1].GetComponent<MeshRenderer>().enabled);
        // With boolcar1 set, the first car is expected active even though car 3 was chosen.
        Assert.True(Load(1, 3, true).CarsToEnable[0].activeSelf);
        Assert.DoesNotContain(Load(1, 0).CarsToEnable, c => c.activeSelf);
        // Level 11 is expected to count down with no Ok, from 100 to 99 after one second.
        game = Load(11);
        Run(1);
        Assert.Equal("99", game.text.text);
    }

    [Fact]
    public void OkStartsTheCountdown()
    {
        var game = Load(1);
        game.Ok();
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(game.GamePlay_Button.activeSelf);
        Assert.DoesNotContain(game.Instructions_Text, o => o.activeSelf);
        Run(5);
        Assert.Equal("20", game.text.text);
        PlayerPrefs.SetInt("music", 1);
        // With the music pref at 1, Ok is expected to leave audio paused.
        game.Ok();
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void FailingShowsThePanelAfterTheDelay()
    {
        var game = Load(1);
        game.Ok();
        // The failed panel must still be hidden at 25.5 s and shown by 26.5 s.
        Run(25.5f);
        Assert.False(game.Level_Failed.activeSelf);
        Run(1);
        Assert.True(game.Level_Failed.activeSelf);
        Assert.False(game.CarsToEnable[0].activeSelf);
        Assert.Equal(0, Time.timeScale);
        game = Load(1, 0);
        game.Ok();
        // With no car and the slider at 0, the failed panel must appear between 0.9 and 1.0 s.
        game.slider1.value = 0;
        Run(0.9f);
        Assert.False(game.Level_Failed.activeSelf);
        Run(0.1f);
        Assert.True(game.Level_Failed.activeSelf);
    }

    [Fact]
    public void CompletingKeepsTheHighestLevel()
    {
        var game = Load(3);
        game.Complete_Panel();
        Assert.True(game.Level_Complete.activeSelf);
        Assert.False(game.CarsToEnable[0].activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("levels"));
        game = Load(2);
        // With 3 already stored, completing level 2 must not lower the pref.
        PlayerPrefs.SetInt("levels", 3);
        game.Complete_Panel();
        Assert.Equal(3, PlayerPrefs.GetInt("levels"));
    }

    [Fact]
    public void PauseAndResumeFollowTheMusicPref()
    {
        var game = Load(1);
        game.Ok();
        game.Pause();
        Assert.True(game.Level_Pause.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        game.Resume();
        Assert.False(game.Level_Pause.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        PlayerPrefs.SetInt("music", 1);
        game.Pause();
        game.Resume();
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void RestartHomeAndNextLoadScenes()
    {
        var loads = new List<int>();
        // Records every load but rebuilds only index 2, so Home and Next load 0 and 1 without
        // building anything.
        Application.onLoadLevel = index => { loads.Add(index); if (index == 2) Program.BuildScene(); };
        Application.loadedLevel = 2;
        var game = Load(1);
        game.Ok();
        Run(2);
        game.Restart();
        Assert.NotSame(game, GamePlay.ins);
        Assert.Equal(0, Time.timeScale);
        Assert.True(GamePlay.ins.Instructions_Text[1].activeSelf);
        GamePlay.ins.Home();
        // Home left loadedLevel at 0, so it is set back to 2 before Next is called.
        Application.loadedLevel = 2;
        game.Next();
        Assert.True(GamePlay.isnext);
        Assert.Equal(new[] { 2, 0, 1 }, loads);
    }

    [Fact]
    public void CivilianWalksToItsTargetAndStops()
    {
        var civilian = Load(11).Civ[0].transform;
        // The civilian starts at x = 0 with speed 2, so a 0.5 s frame moves it 1 unit. With
        // timeScale 0 the frame's step is 0 and it stays put. A 100 s frame overshoots, and
        // MoveTowards stops it on the target at x = 40.
        Engine.Frame(0.5f);
        Assert.Equal(1, civilian.position.x, 3);
        Time.timeScale = 0;
        Engine.Frame(0.5f);
        Assert.Equal(1, civilian.position.x, 3);
        Time.timeScale = 1;
        Engine.Frame(100);
        Assert.Equal(40, civilian.position.x);
    }
}
