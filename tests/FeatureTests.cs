/*
 * Plays the game end to end through the Game host, with one test per feature. Each test builds a
 * Game, optionally from a saved-settings JSON string or a screen size, and drives it with text
 * commands such as tap, slide, touch, put and wait. It then checks scene objects, the Options
 * object that outlives scene loads, the saved JSON and the text the host printed. The static
 * helpers Options, Active, Text, Obj, Position, Angles and Ball come from Game through using
 * static. Each Game is disposed by its using declaration when the test ends.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>One test for each feature of the game, played through the host's scenes.</summary>
public class FeatureTests
{
    [Fact]
    public void SettingsLoadAtStartSurviveSceneLoadsAndSave()
    {
        using Game game = new Game("{\"volumelevel\":0.5,\"Goalcount\":8,\"Timecount\":4,\"VibrationSend\":0,\"scoreVStime\":1,\"coins\":0}");
        // The save gives 8 goals and volume 0.5, where a game without a save starts at 5 and 1
        // (see RuleTests), so these asserts prove the save was read at start.
        Assert.Equal(8f, Options.Goalcount);
        Assert.Equal(0.5f, AudioListener.volume);
        VolumeSingletonScript first = Options;
        // Quitting a two-player match reloads the menu, which must keep the very same options
        // object and leave exactly one object carrying it.
        game.Play("Player2").Run("tap PauseButton", "tap Quit", "wait 0.1");
        Assert.True(Active("MainMenu"));
        Assert.Same(first, Options);
        Assert.Single(Engine.Objects, o => o.GetComponent<VolumeSingletonScript>() != null);
        // Only the goal slider changes, so the saved text must hold the new 6 alongside the loaded
        // Timecount of 4.
        game.Run("tap OptionsBtn", "slide GoalSlider 6", "tap OptionsBack");
        Assert.Contains("\"Goalcount\":6", game.Saved);
        Assert.Contains("\"Timecount\":4", game.Saved);
    }

    [Fact]
    public void MenuNavigatesBetweenPanelsAndQuits()
    {
        using Game game = new Game();
        game.Run("tap Player1");
        Assert.True(Active("DiffMenu"));
        game.Run("tap Normal");
        Assert.True(Active("ControlChoice"));
        Assert.Equal(2, Options.diffLevel);
        game.Run("tap CtrlBack");
        Assert.True(Active("DiffMenu"));
        game.Run("key escape");
        Assert.True(Active("MainMenu"));
        game.Run("tap Player2");
        Assert.True(Active("ControlChoice"));
        // Reached straight from Player2, the control panel steps back to the main menu on escape,
        // not to the difficulty panel as it does after Player1.
        game.Run("key escape");
        Assert.True(Active("MainMenu"));
        // Escape on the main menu quits, and the quit line must be the last thing printed.
        Assert.EndsWith("quit\n", game.Said(() => game.Run("key escape")));
        Assert.Contains("quit", game.Said(() => game.Run("tap ExitBtn")));
    }

    [Fact]
    public void OptionsShowTheStoredSettingsAndBackSaves()
    {
        using Game game = new Game();
        game.Run("tap OptionsBtn");
        // Without a save the screen shows 5 goals, 3 minutes and goals mode, and the timer slider
        // is hidden while goals mode is on.
        Assert.Equal("5", Text("GoalTextBox"));
        Assert.Equal("3 min", Text("TimeTextBox"));
        Assert.Equal("Goals", Text("scoreVtimeText"));
        Assert.False(Active("TimerSlider"));
        // Sound off makes the volume slider non-interactive, and switching to Timer swaps which
        // slider is shown.
        game.Run("tap SoundToggle", "tap VibrationToggle", "tap ModeSwitch", "slide TimerSlider 7");
        Assert.False(Obj("VolumeSlider").GetComponent<Slider>().interactable);
        Assert.Equal("Timer", Text("scoreVtimeText"));
        Assert.False(Active("GoalSlider"));
        Assert.Equal("7 min", Text("TimeTextBox"));
        game.Run("tap OptionsBack");
        Assert.True(Obj("GoalSlider").activeSelf && Active("MainMenu"));
        // The whole save is compared. Sound off stores volume 0, timer mode stores scoreVStime 2,
        // the untouched goal count stays 5 and both pitch flags are written false.
        Assert.Equal("{\"volumelevel\":0,\"Goalcount\":5,\"Timecount\":7,\"VibrationSend\":0,\"scoreVStime\":2,\"coins\":0,\"Field2unlocked\":false,\"Field3unlocked\":false}", game.Saved);
    }

    [Fact]
    public void ControlTypeSwitchesWithItsImages()
    {
        using Game game = new Game();
        game.Run("tap Player2", "tap ControlButton");
        Assert.Equal("Type 2", Text("ControlText"));
        Assert.True(Active("JoystickImage"));
        Assert.False(Active("FingerImage"));
        game.Run("tap ControlButton");
        Assert.Equal(1, Options.ControlType);
        Assert.True(Active("FingerImage"));
    }

    /// <summary>Timer matches won on Hard pay 5 coins a goal; a locked pitch is bought with them.</summary>
    [Fact]
    public void PitchesCycleAndALockedPitchIsBoughtWithWonCoins()
    {
        using Game game = new Game();
        // The first tap right shows the second pitch, locked at 0 of 200 coins, with play disabled
        // and its image dimmed to a red of 0.4.
        game.Run("tap Player2", "tap FieldRight");
        Assert.Equal("Modern", Text("FieldText"));
        Assert.Equal("0/200", Text("LockedText"));
        Assert.False(Obj("PlayButton").GetComponent<Button>().interactable);
        Assert.Equal(0.4f, Obj("FieldImage2").GetComponent<Image>().color.r);
        // Pitches wrap around. From Modern, right, right, left lands on Stylish, the third pitch,
        // and the two lefts after it return to the first.
        game.Run("tap FieldRight", "tap FieldRight", "tap FieldLeft");
        Assert.Equal("Stylish", Text("FieldText"));
        game.Run("tap FieldLeft", "tap FieldLeft", "tap CtrlBack");

        // 39 Hard goals at 5 coins each make 195, and 4 Easy goals bring the total to 199, one
        // coin short of the price.
        Win(game, "Hard", 39);
        Win(game, "Easy", 4);
        game.Run("tap Player2", "tap FieldRight");
        Assert.Equal("199/200", Text("LockedText"));
        Assert.False(Active("Unlocked2Button"));
        game.Run("tap FieldLeft", "tap CtrlBack");
        Win(game, "Easy", 1);
        game.Run("tap Player2", "tap FieldRight");
        Assert.Equal("200/200", Text("LockedText"));
        // With 200 coins, the pitch 2 buy button is still off while Stylish is shown.
        game.Run("tap FieldRight");
        Assert.False(Obj("Unlocked2Button").activeSelf);
        game.Run("tap FieldLeft", "tap Unlocked2Button");
        Assert.Equal(0, Options.coins);
        Assert.True(Obj("PlayButton").GetComponent<Button>().interactable);
        Assert.Contains("\"coins\":0,\"Field2unlocked\":true", game.Saved);
        game.Run("tap PlayButton", "wait 0.1");
        Assert.True(Active("FieldSet2"));
        Assert.Equal("Field2Mat", Obj("FieldBase").GetComponent<Renderer>().material.name);
    }

    /// <summary>
    /// Plays a three-minute single-player match, scores the given goals for player 1 and waits the
    /// full 180 seconds. It then checks the win and quits back to the menu.
    /// </summary>
    static void Win(Game game, string difficulty, int goals)
    {
        game.Play("Player1", difficulty, minutes: 3).Goal(1, goals).Run("wait 180");
        Assert.True(Active("YouWinImg"));
        game.Run("tap EndQuit", "wait 0.1");
    }

    [Fact]
    public void PlayShowsTheInterstitialAndAppliesTheSettingsOnTheField()
    {
        using Game game = new Game();
        // Starting a match shows an interstitial. Passing minutes 0 leaves TimeTillEnd at 3, the
        // default shown on the options screen.
        string said = game.Said(() => game.Play("Player2", goals: 3, minutes: 0));
        Assert.Contains("interstitial shown", said);
        Assert.Equal(3, Options.GoalsToWin);
        Assert.Equal(3, Options.TimeTillEnd);
        Assert.False(Active("AI"));
        Assert.True(Active("ButtonImageAI"));
    }

    [Fact]
    public void MenuButtonsAndCameraFollowTheScreenAspect()
    {
        using Game wide = new Game(width: 1080, height: 1920);
        // At 1080 by 1920 the buttons are 380 wide and the exit button sits at -190, half that
        // width. The match camera is at height 43, against 50 on the narrower screen below.
        Assert.Equal(380f, Obj("OptionsBtn").GetComponent<RectTransform>().sizeDelta.x);
        Assert.Equal(-190f, Obj("ExitBtn").GetComponent<RectTransform>().anchoredPosition.x);
        wide.Play();
        Assert.Equal(43f, Camera.main.transform.position.y);
        using Game narrow = new Game(width: 720, height: 1600);
        Assert.Equal(354f, Obj("OptionsBtn").GetComponent<RectTransform>().sizeDelta.x);
        narrow.Play();
        Assert.Equal(50f, Camera.main.transform.position.y);
    }

    [Fact]
    public void SongCreditScrollsLeftAndHides()
    {
        using Game game = new Game();
        game.Run("wait 4");
        Assert.InRange(Obj("SongText").transform.localPosition.x, -410f, -390f);
        game.Run("wait 4.2");
        Assert.False(Active("SongImg"));
    }

    [Fact]
    public void FieldSetAndTeamColoursAreApplied()
    {
        using Game game = new Game();
        game.Play();
        // The default pitch uses field set 1. Team A wears GreenT and team B wears RedT, and a
        // keeper body keeps Figure after its team colour.
        Assert.True(Active("FieldSet1"));
        Assert.False(Active("FieldSet2"));
        Assert.All(Obj("PlayerA4").GetComponent<Renderer>().materials, m => Assert.Equal("GreenT", m.name));
        Assert.All(Obj("PlayerB10").GetComponent<Renderer>().materials, m => Assert.Equal("RedT", m.name));
        Assert.Equal("RedT", Obj("SphereB1").GetComponent<Renderer>().material.name);
        Assert.Equal(new[] { "GreenT", "Figure" }, Obj("GoalKeeper01Body").GetComponent<Renderer>().materials.Select(m => m.name));
    }

    [Fact]
    public void CameraButtonCyclesThreeViewsAndIsHiddenForTwoPlayers()
    {
        using Game game = new Game();
        // The first tap gives z -9 tilted to 80 degrees, the second z -18 and the third z 0.
        game.Play().Run("tap CameraButton");
        Assert.Equal(-9f, Camera.main.transform.position.z);
        Assert.Equal(80f, Camera.main.transform.eulerAngles.x, 3);
        game.Run("tap CameraButton");
        Assert.Equal(-18f, Camera.main.transform.position.z);
        game.Run("tap CameraButton");
        Assert.Equal(0f, Camera.main.transform.position.z);
        game.Run("tap PauseButton", "tap Quit", "wait 0.1").Play("Player2");
        Assert.False(Active("CameraButton"));
    }

    [Fact]
    public void KeepersFollowTheirOwnFingers()
    {
        using Game game = new Game();
        game.Play("Player2");
        Assert.DoesNotContain("Exception", game.Said(() => game.Run("hold ButtonImage1", "hold ButtonImageAI", "let ButtonImageAI")));
        // Moving the touch from y 300 to 340 slides keeper 1 to z -14.5.
        game.Run("touch 500 300", "touch 500 340");
        Assert.Equal(-14.5f, Position("GoalKeeper01").z, 3);
        // Moving it 40 across turns the keeper to 140 degrees. A further 60 reaches 90.01 and
        // plays the impact sound at volume 0.6.
        game.Run("touch 540 340");
        Assert.Equal(140f, Angles("GoalKeeper01").z, 2);
        Assert.Contains("sound GKFImpact at volume 0.6", game.Said(() => game.Run("touch 600 340")));
        Assert.Equal(90.01f, Angles("GoalKeeper01").z, 2);

        // With two fingers down and both areas held, BothTouched is set. Each finger then moves
        // only its own keeper, and keeper 2 mirrors keeper 1 at z 14.5.
        game.Run("touch 500 340 500 1600", "hold ButtonImageAI");
        Assert.True(CnControls.SimpleJoystick.JoystickScript.BothTouched);
        game.Run("touch 500 280 500 1560");
        Assert.Equal(-16.49f, Position("GoalKeeper01").z, 3);
        Assert.Equal(14.5f, Position("GoalKeeper02").z, 3);
        game.Run("let ButtonImage1");
        Assert.True(CnControls.SimpleJoystick.JoystickScript.BothTouched);
        game.Run("let ButtonImageAI");
        Assert.False(CnControls.SimpleJoystick.JoystickScript.BothTouched);
    }

    [Fact]
    public void KeeperSendsTheBallBack()
    {
        using Game game = new Game();
        // A ball at z -10 moving at (6, 0, -30) into keeper 1's trigger leaves at (3, 0, 10): x is
        // halved and z is sent back at 10, with the sound at volume 0.104.
        game.Play("Player2").Run("put Ball 0 1 -10", "push Ball 6 0 -30");
        string said = game.Said(() => game.Run("enter Ball GK1Trigger"));
        Assert.Equal(new Vector3(3f, 0f, 10f), Ball.velocity);
        Assert.Contains("sound GKImpact at volume 0.104", said);
        // A ball stopped inside the trigger is pushed out at z 10 within 0.1 seconds.
        game.Run("push Ball 0 0 0", "wait 0.1");
        Assert.Equal(10f, Ball.velocity.z);
        game.Run("exit Ball GK1Trigger", "put Ball 0 1 10", "push Ball 0 0 30", "enter Ball GK2Trigger");
        Assert.Equal(-10f, Ball.velocity.z);
    }

    [Fact]
    public void BallHeldOnARodIsTaggedAndTheAiIsTold()
    {
        using Game game = new Game();
        // Entering a rod trigger has not tagged the ball at 0.4 seconds but has by 0.6. While the
        // ball is held, angular drag is 8 and the AI keeper gets the rod's tag.
        game.Play().Run("enter Ball A3Rig", "wait 0.4");
        Assert.Equal("Ball", Obj("Ball").tag);
        game.Run("wait 0.2");
        Assert.Equal("A3Rig", Obj("Ball").tag);
        Assert.Equal(8f, Ball.angularDrag);
        Assert.Equal("A3Rig", GKAIscript.GKAI.OpPlayerTag);
        game.Run("exit Ball A3Rig");
        Assert.Equal("Ball", Obj("Ball").tag);
        Assert.Equal(0.05f, Ball.angularDrag);

        game.Run("push Ball 5 0 0");
        // At speed 5 each surface plays its own clip, all at volume 0.05.
        string said = game.Said(() => game.Run("hit Ball FieldBase", "hit Ball Floor", "hit Ball Box", "hit Ball Goal2", "hit Ball PlayerA1"));
        foreach (string clip in new[] { "FieldImpact", "FloorImpact", "BoxImpact", "GoalImpact", "PlayerImpact" })
            Assert.Contains("sound " + clip + " at volume 0.05", said);
    }

    [Fact]
    public void AiKeeperTracksTheBallAndAiFiguresShoot()
    {
        using Game game = new Game();
        game.Play("Player1", "Hard").Run("put Ball 1 2.15 15", "push Ball 0 0 0", "wait 2");
        Assert.InRange(Angles("GoalKeeper02").z, 133f, 137f);

        // With A6Rig holding the ball, the Hard keeper sits at 135 degrees. A B5Rig hold leads
        // within 5 seconds to a Spring sound and a shot toward negative z.
        game.Run("put Ball 0 1 -3", "enter Ball A6Rig", "wait 2");
        Assert.Equal(135f, Angles("GoalKeeper02").z, 1);
        game.Run("exit Ball A6Rig", "put Ball 0 1 3", "enter Ball B5Rig", "wait 0.6");
        Assert.Equal("B5Rig", Obj("Ball").tag);
        string said = game.Said(() => game.Run("wait 5"));
        Assert.Contains("sound Spring", said);
        Assert.True(Ball.velocity.z < 0f && Ball.velocity.y < 30f);
    }

    [Fact]
    public void GoalsScoreAndTheLastOneWinsTheMatch()
    {
        using Game game = new Game();
        game.Play("Player1", "Normal", goals: 2);
        string said = game.Said(() => game.Run("enter Ball GTrigger1", "exit Ball GTrigger1"));
        Assert.Equal("1", Text("P1Score"));
        Assert.Contains("vibrate", said);
        Assert.True(Active("GoalImg"));
        // The ball is gone 1.5 seconds after the goal and is back at (0.25, 1.073, 9.9) by 3
        // seconds.
        game.Run("wait 1.5");
        Assert.False(Active("Ball"));
        game.Run("wait 1.5");
        Assert.True(Active("Ball"));
        Assert.Equal(new Vector3(0.25f, 1.073f, 9.9f), Position("Ball"));
        // The second goal ends the match with a win, +6 coins for Normal goals mode, time stopped,
        // a banner and the coins saved.
        said = game.Said(() => game.Run("enter Ball GTrigger1"));
        Assert.True(Active("YouWinImg") && Active("EndGameScreen"));
        Assert.Equal("+6", Text("CoinText"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("banner shown", said);
        Assert.Contains("\"coins\":6", game.Saved);
    }

    [Fact]
    public void TimerCountsDownTurnsRedAndEndsTheMatchOnce()
    {
        using Game game = new Game();
        game.Play("Player1", "Hard", minutes: 1);
        Assert.True(Active("theTimer"));
        Assert.Equal("1:00", Text("TimerText"));
        // After a goal and 47 seconds the clock reads 0:10 at full alpha. One second later its red
        // component is 200.
        game.Goal().Run("wait 47");
        Assert.Equal("0:10", Text("TimerText"));
        Assert.Equal(1f, Obj("TimerText").GetComponent<Text>().color.a);
        game.Run("wait 1");
        Assert.Equal(200f, Obj("TimerText").GetComponent<Text>().color.r);
        // At zero the single goal wins and pays +5 on Hard. Waiting on must not end the match
        // again, so exactly one banner line is printed.
        string said = game.Said(() => game.Run("wait 10"));
        Assert.True(Active("YouWinImg"));
        Assert.False(Active("Ball"));
        Assert.Equal("+5", Text("CoinText"));
        Assert.Equal(0f, Time.timeScale);
        game.Run("wait 1");
        Assert.Equal(5, Options.coins);
        Assert.Single(said.Split('\n'), l => l.StartsWith("banner shown"));
    }

    [Fact]
    public void BallLeavingThePitchIsPutBackInPlay()
    {
        using Game game = new Game();
        game.Play();
        Assert.Equal(80f, Ball.velocity.y);
        // A ball out at x 15 comes back within 2.1 seconds at x 14, height 10 and the same z,
        // rolling toward the centre at x -1.
        game.Run("put Ball 15 1 5", "wait 2.1");
        Assert.Equal(new Vector3(14f, 10f, 5f), Position("Ball"));
        Assert.Equal(new Vector3(-1f, 0f, 0f), Ball.velocity);
        // Past the end at z -22 it is placed for a goal kick at (0, 1.17, -14).
        game.Run("put Ball -3 1 -22", "wait 2.1");
        Assert.Equal(new Vector3(0f, 1.17f, -14f), Position("Ball"));
    }

    [Fact]
    public void RollingSoundFollowsTheBallOnThePitch()
    {
        using Game game = new Game();
        game.Play().Run("push Ball 5 0 0");
        // Touching the pitch at speed 5 plays the rolling sound at volume 0.1 and pitch 0.5.
        // RuleTests checks the clamped ends.
        Assert.Contains("sound RollingBall plays", game.Said(() => game.Run("hit Ball FieldBase")));
        AudioSource source = Obj("FieldBase").GetComponent<AudioSource>();
        Assert.Equal(0.1f, source.volume, 4);
        Assert.Equal(0.5f, source.pitch, 4);
        game.Run("push Ball 0.5 0 0", "wait 0.1");
        Assert.False(source.isPlaying);
        game.Run("push Ball 5 0 0", "wait 0.1");
        Assert.True(source.isPlaying);
        Assert.Contains("sound RollingBall stops", game.Said(() => game.Run("part Ball FieldBase")));
    }

    [Fact]
    public void PauseMenuPausesResumesRestartsAndQuits()
    {
        using Game game = new Game();
        game.Play().Goal();
        Assert.Contains("banner shown", game.Said(() => game.Run("tap PauseButton")));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("PauseMenu"));
        Assert.Contains("banner hidden", game.Said(() => game.Run("tap Resume")));
        Assert.Equal(1f, Time.timeScale);
        // Restart and quit each show an interstitial and leave time at 1, and restart also clears
        // the goal scored earlier.
        Assert.Contains("interstitial shown", game.Said(() => game.Run("tap PauseButton", "tap Restart", "wait 0.1")));
        Assert.Equal("0", Text("P1Score"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("interstitial shown", game.Said(() => game.Run("tap PauseButton", "tap Quit", "wait 0.1")));
        Assert.True(Active("MainMenu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AdsShowHideAndLogLoadFailures()
    {
        using Game game = new Game();
        // Right after start, the output holds exactly one banner shown at the bottom followed by
        // it being hidden.
        Assert.Equal("banner shown at the bottom: blank ad\nbanner hidden\n", game.Output.ToString());
        // LoadError is static, so the finally block clears it to keep the failure out of later
        // tests.
        GoogleMobileAds.Api.AdNetwork.LoadError = "No fill";
        try
        {
            string said = game.Said(() => game.Run("tap Player2", "tap PlayButton", "wait 0.1"));
            Assert.Contains("Ad failed to load: No fill", said);
            Assert.DoesNotContain("interstitial shown", said);
        }
        finally
        {
            GoogleMobileAds.Api.AdNetwork.LoadError = null;
        }
    }
}
