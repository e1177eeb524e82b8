/*
 * Pins down the rules under the features, using the same Game host and helpers as the feature
 * tests. Each theory runs one scenario per row, so a row lists its inputs followed by the expected
 * outcome. The local Win helper also takes the match length and waits 61 seconds per minute, so a
 * timer match is surely over.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules, branches and error paths that the features rest on.</summary>
public class RuleTests
{
    [Theory]
    [InlineData(null)]
    [InlineData("{\"Goalcount\":")]
    public void MissingOrMalformedSaveKeepsTheSceneValues(string save)
    {
        using Game game = new Game(save);
        // A missing save and one cut off mid-value both start without failing and keep 5 goals,
        // volume 1 and 0 coins.
        Assert.Equal(5f, Options.Goalcount);
        Assert.Equal(1f, Options.volumelevel);
        Assert.Equal(0, Options.coins);
    }

    /// <summary>Keeper 1 with the stick still, a slight or a strong drag; keeper 2's automatic rule.</summary>
    [Theory]
    [InlineData(1, 0f, 0f, -17f, -30f, 3f, -1f)]
    [InlineData(1, 0f, 0f, -10f, -3f, 3f, 1f)]
    [InlineData(1, 0f, 0f, -10f, -10f, 3f, 5f)]
    [InlineData(1, 0.4f, 0f, -10f, -30f, 3f, 10f)]
    [InlineData(1, 0.6f, 0f, -10f, -30f, 0.6f, 10f)]
    [InlineData(1, 0f, -2f, -10f, -30f, 3f, 1f)]
    [InlineData(1, 0f, 2f, -10f, -30f, 3f, 2f)]
    [InlineData(2, 0f, 0f, 17f, 30f, 3f, 1f)]
    [InlineData(2, 0f, 0f, 10f, 3f, 3f, -1f)]
    [InlineData(2, 0f, 0f, 10f, 10f, 3f, -5f)]
    public void KeeperDeflection(int keeper, float dx, float dy, float ballZ, float speedZ, float x, float z)
    {
        using Game game = new Game();
        string area = keeper == 1 ? "ButtonImage1" : "ButtonImageAI";
        // The row's dx and dy are the second touch's offset from the first touch at 500, 300.
        game.Play("Player2").Run("put Ball 0 1 " + ballZ, "push Ball 6 0 " + speedZ, "touch 500 300", "hold " + area);
        game.Run("touch " + (500f + dx) + " " + (300f + dy), "enter Ball GK" + keeper + "Trigger");
        Assert.Equal(x, Ball.velocity.x, 3);
        Assert.Equal(z, Ball.velocity.z, 3);
    }

    [Fact]
    public void KeeperStopsAtItsSlideAndTurnLimits()
    {
        using Game game = new Game();
        // From y 300 to 360 keeper 1 stops at z -14.01. A 100-unit turn reaches 269.99 with the
        // sound at volume 1, where the feature test's 60-unit step gave 0.6. Turning further is
        // silent and moves nothing.
        game.Play("Player2").Run("touch 500 300", "hold ButtonImage1", "touch 500 360");
        Assert.Equal(-14.01f, Position("GoalKeeper01").z, 3);
        Assert.Contains("sound GKFImpact at volume 1", game.Said(() => game.Run("touch 400 360")));
        Assert.Equal(269.99f, Angles("GoalKeeper01").z, 2);
        Assert.DoesNotContain("GKFImpact", game.Said(() => game.Run("touch 350 360")));
        Assert.Equal(269.99f, Angles("GoalKeeper01").z, 2);
        game.Run("let ButtonImage1", "enter Ball GK1Trigger");
        Assert.Equal(0f, GoalKeeperControls.GKCS.Xnew1);
    }

    /// <summary>Goals mode ends at 2 goals; timer mode at the end of one minute.</summary>
    [Theory]
    [InlineData("Player1", "Normal", 0, 1, 2, "YouLoseImg", 2)]
    [InlineData("Player2", "", 0, 1, 2, "P2WinsImg", 1)]
    [InlineData("Player2", "", 0, 2, 0, "P1WinsImg", 0)]
    [InlineData("Player1", "Hard", 1, 1, 2, "YouLoseImg", 3)]
    [InlineData("Player1", "Normal", 1, 1, 1, "DrawImg", 2)]
    [InlineData("Player2", "", 1, 1, 1, "DrawImg", 0)]
    [InlineData("Player2", "", 1, 2, 1, "P1WinsImg", 0)]
    public void ResultsPayCoinsByDifficultyAndResult(string players, string difficulty, int minutes, int goals1, int goals2, string image, int coins)
    {
        using Game game = new Game();
        game.Play(players, difficulty, goals: 2, minutes: minutes).Goal(1, goals1).Goal(2, goals2).Run("wait " + minutes * 61);
        Assert.True(Active(image));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(coins, Options.coins);
        Assert.Equal(coins > 0 || players == "Player1", Active("CoinImage"));
    }

    [Fact]
    public void AGoalCountsOnceUntilTheBallIsReset()
    {
        using Game game = new Game();
        game.Play().Run("enter Ball GTrigger1", "exit Ball GTrigger1", "enter Ball GTrigger1");
        Assert.Equal("1", Text("P1Score"));
    }

    /// <summary>The third pitch costs 300; once both are bought, wins pay nothing.</summary>
    [Fact]
    public void StylishPitchUnlocksAt300AndWinsStopPayingOnceAllAreBought()
    {
        using Game game = new Game();
        // 59 Hard goals at 5 coins each make 295, and 4 Easy goals make 299, one coin short.
        Win(game, "Hard", 59, 4);
        Win(game, "Easy", 4, 1);
        game.Run("tap Player2", "tap FieldLeft");
        Assert.Equal("299/300", Text("LockedText"));
        Assert.False(Active("Unlocked3Button"));
        game.Run("tap FieldRight", "tap CtrlBack");
        // One more coin buys Stylish and leaves 0, so the following 40 Hard goals pay exactly
        // Modern's 200.
        Win(game, "Easy", 1, 1);
        game.Run("tap Player2", "tap FieldLeft", "tap Unlocked3Button", "tap FieldRight", "tap CtrlBack");
        Assert.True(Options.Field3unlocked);
        Win(game, "Hard", 40, 3);
        game.Run("tap Player2", "tap FieldRight", "tap Unlocked2Button", "tap FieldRight", "tap PlayButton", "wait 0.1");
        Assert.True(Active("FieldSet3"));
        Assert.Equal("Field3Mat", Obj("FieldBase").GetComponent<Renderer>().material.name);
        Assert.Equal(new[] { "Figure", "GreenT", "Figure", "Figure" }, Obj("PlayerA1").GetComponent<Renderer>().materials.Select(m => m.name));
        // On this pitch a ball at the corner (12, 1, 19) comes back for a goal kick at z 14 within
        // 3.1 seconds.
        game.Run("put Ball 12 1 19", "wait 3.1");
        Assert.Equal(new Vector3(0f, 1.17f, 14f), Position("Ball"));
        game.Run("tap PauseButton", "tap Quit", "wait 0.1").Play("Player1", "Hard", minutes: 1).Goal().Run("wait 61");
        Assert.True(Active("YouWinImg"));
        Assert.False(Active("CoinImage"));
        Assert.Equal(0, Options.coins);
    }

    static void Win(Game game, string difficulty, int goals, int minutes)
    {
        game.Play("Player1", difficulty, minutes: minutes).Goal(1, goals).Run("wait " + minutes * 61);
        Assert.True(Active("YouWinImg"));
        game.Run("tap EndQuit", "wait 0.1");
    }

    [Fact]
    public void OnlyRodTriggersHoldTheBallAndTwoPlayerGamesTellNoAi()
    {
        using Game game = new Game();
        // A keeper trigger does not hold the ball even after a second. A rod in a two-player match
        // still tags it and prints no exception.
        game.Play("Player2").Run("enter Ball GK1Trigger", "wait 1");
        Assert.Equal("Ball", Obj("Ball").tag);
        string said = game.Said(() => game.Run("exit Ball GK1Trigger", "enter Ball B2Rig", "wait 0.6"));
        Assert.Equal("B2Rig", Obj("Ball").tag);
        Assert.DoesNotContain("Exception", said);
    }

    [Theory]
    [InlineData("Hard", "A4Rig", 200f)]
    [InlineData("Easy", "A4Rig", 180f)]
    [InlineData("Normal", "A7Rig", 180f)]
    public void AiKeeperPresetsByDifficulty(string difficulty, string rig, float angle)
    {
        using Game game = new Game();
        game.Play("Player1", difficulty).Run("put Ball 0 1 -3", "enter Ball " + rig, "wait 2");
        Assert.Equal(rig, Obj("Ball").tag);
        Assert.Equal(angle, Angles("GoalKeeper02").z, 1);
    }

    [Fact]
    public void CornerExitIsAGoalKickAndAStuckBallIsResetAfterThreeSeconds()
    {
        using Game game = new Game();
        game.Play().Run("put Ball 15 1 19", "wait 2.1");
        Assert.Equal(new Vector3(0f, 1.17f, 14f), Position("Ball"));
        // Moving the ball back into play restarts the count, so a ball left at z -20 still sits
        // there after 2.9 seconds and is reset by 3.1.
        game.Run("put Ball 0 1 -20", "wait 1", "put Ball 0 1 5", "wait 3");
        Assert.Equal(new Vector3(0f, 1f, 5f), Position("Ball"));
        game.Run("put Ball 0 1 -20", "wait 2.9");
        Assert.Equal(-20f, Position("Ball").z);
        game.Run("wait 0.2");
        Assert.Equal(new Vector3(0f, 1.17f, -14f), Position("Ball"));
    }

    [Fact]
    public void RollingSoundIsClamped()
    {
        using Game game = new Game();
        // Speed 100 clamps volume to 1 and pitch to 1.1. Speed 1 gives pitch 0.25 and keeps
        // playing, unlike the speed of 0.5 in the feature test, which stops the sound.
        game.Play().Run("hit Ball FieldBase", "push Ball 100 0 0", "wait 0.1");
        AudioSource source = Obj("FieldBase").GetComponent<AudioSource>();
        Assert.Equal(1f, source.volume);
        Assert.Equal(1.1f, source.pitch, 4);
        game.Run("push Ball 1 0 0", "wait 0.1");
        Assert.Equal(0.25f, source.pitch, 4);
        Assert.True(source.isPlaying);
    }
}
