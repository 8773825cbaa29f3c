/*
 * Drives Game through the same text lines as the console host and checks substrings of the status
 * line each frame returns. The cases cover menu navigation, mute, the exit and pause prompts, key
 * and arrow handling, and the three obstacles. The constructor resets the statics the scenes touch
 * and builds a fresh menu scene. Run feeds lines as consecutive frames and keeps only the last
 * reply, and InGame prefixes a Start click so the remaining lines run in the game scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and AJControl keep their state in statics, so the tests stay in one class,
// which xunit runs one test at a time, and each starts from a new process's state.
public class GameTests
{
    Game game;

    /// <summary>
    /// Statics survive between tests: without these resets, a muted volume, held keys, a quit flag
    /// or AJControl's flags would leak into the next test, and clearing GameObject.all keeps the
    /// old scene's behaviours out of the new Game's frames.
    /// </summary>
    public GameTests()
    {
        Application.quitAsked = false;
        Input.Hold(new KeyCode[0]);
        AudioListener.volume = 1;
        AJControl.run = AJControl.walk = AJControl.moveBack = AJControl.hit = AJControl.trip = false;
        GameObject.all.Clear();
        game = new Game();
    }

    /// <summary>
    /// Each line is one frame on the same game, so state carries from call to call within a test.
    /// </summary>
    string Run(params string[] lines) => lines.Select(game.Frame).ToArray().Last();

    string InGame(params string[] lines) => Run(new[] { "click Start" }.Concat(lines).ToArray());

    [Fact]
    public void MenuPagesOpenAndGoBackOneStep()
    {
        // Options hides the three main buttons; each page then replaces the one before, and Back
        // or Escape returns exactly one level, first to Options and then to the main buttons.
        Assert.Contains("optionsMenu=True howtoplayMenu=False creaditsMenu=False exitMenu=False start=False options=False exit=False", Run("click Options"));
        Assert.Contains("optionsMenu=False howtoplayMenu=True", Run("click HowToPlay"));
        Assert.Contains("optionsMenu=True howtoplayMenu=False", Run("click Back"));
        Assert.Contains("optionsMenu=False howtoplayMenu=False creaditsMenu=True", Run("click Credits"));
        Assert.Contains("optionsMenu=True howtoplayMenu=False creaditsMenu=False", Run("Escape"));
        Assert.Contains("optionsMenu=False howtoplayMenu=False creaditsMenu=False exitMenu=False start=True options=True exit=True", Run("click Back"));
    }

    [Fact]
    public void BackAndEscapeWithNothingOpenAndMainButtonsUnderAnOverlayDoNothing()
    {
        // With nothing open, Back fails its check and Escape has nothing to close, so those frames
        // print the same line as an empty one.
        var closed = Run("");
        Assert.Equal(closed, Run("click Back", "Escape"));
        // Exit and Start are disabled under the options page, so neither opens the prompt nor
        // loads the game scene.
        Assert.Contains("optionsMenu=True howtoplayMenu=False creaditsMenu=False exitMenu=False", Run("", "click Options", "click Exit", "click Start"));
    }

    [Fact]
    public void MuteTogglesVolumeAndTheLabelThatFollowsItAtStart()
    {
        // Volume is static, so a new menu scene built after muting starts with volume 0 and the
        // Unmute label; pressing Mute again restores 1 and the Mute label.
        Assert.EndsWith("muteText=Unmute volume=0", Run("click Options", "click Mute"));
        GameObject.all.Clear();
        game = new Game();
        Assert.EndsWith("muteText=Unmute volume=0", Run(""));
        Assert.EndsWith("muteText=Mute volume=1", Run("click Options", "click Mute"));
    }

    [Fact]
    public void ExitPromptClosesWithNoOrEscapeAndQuitsWithYes()
    {
        // No and Escape both close the exit prompt and re-enable the main buttons, while Yes ends
        // the run with the quit reply.
        Assert.Contains("exitMenu=True start=False options=False exit=False", Run("click Exit"));
        Assert.Contains("exitMenu=False start=True options=True exit=True", Run("click No"));
        Assert.Contains("optionsMenu=False howtoplayMenu=False creaditsMenu=False exitMenu=False start=True", Run("click Exit", "Escape"));
        Assert.Equal("quit", Run("click Exit", "click Yes"));
    }

    [Fact]
    public void StartLoadsTheGameScene()
    {
        // The Start click loads the scene within the same frame, and the animator opens in idle.
        Assert.StartsWith("game Walk=False Run=False MoveBack=False TurnLeft=False TurnRight=False state=idle pauseMenu=False", Run("click Start"));
    }

    [Fact]
    public void KeysDriveTheAnimator()
    {
        // Holding W, LeftShift, S, A and D in the first game frame sets both turn flags but not
        // Walk, Run or MoveBack; the next frame with W, LeftShift and S sets those three and
        // clears the turns, and two empty frames clear them again.
        Assert.Contains("Walk=False Run=False MoveBack=False TurnLeft=True TurnRight=True", InGame("W LeftShift S A D"));
        Assert.Contains("Walk=True Run=True MoveBack=True TurnLeft=False TurnRight=False", Run("W LeftShift S"));
        Assert.Contains("Walk=False Run=False MoveBack=False", Run("", ""));
    }

    [Fact]
    public void ArrowsTurnTheCamera()
    {
        // Each arrow held for one 0.1 s frame turns the camera by 2: Up and Down move x by -2 and
        // +2, Left and Right move y by -2 and +2, giving (-2,-2,0), then (0,0,0), then (0,2,0).
        Assert.Contains("cam=(-2,-2,0)", InGame("LeftArrow UpArrow"));
        Assert.Contains("cam=(0,2,0)", Run("RightArrow DownArrow", "RightArrow"));
    }

    [Fact]
    public void PausePromptStopsInputUntilNoAndQuitsWithYes()
    {
        Assert.Contains("pauseMenu=True", InGame("Escape"));
        // While paused, movement, turning and camera keys do nothing and a trip touch plays no
        // sound; both trip clips come out in the frame where No is clicked.
        var paused = Run("W A LeftArrow", "W A LeftArrow touch trip");
        Assert.Contains("Walk=False Run=False MoveBack=False TurnLeft=False TurnRight=False", paused);
        Assert.EndsWith("pauseMenu=True cam=(0,0,0) player=(0,0,0) played=", paused);
        Assert.EndsWith("pauseMenu=False cam=(0,0,0) player=(0,0,0) played=ouch,tripsound", Run("click No"));
        // Flags set before a pause are clear again after resuming.
        Assert.Contains("Walk=False Run=False MoveBack=False", Run("W LeftShift S", "W LeftShift S Escape", "", "click No", ""));
        Assert.Equal("quit", Run("Escape", "click Yes"));
    }

    [Fact]
    public void HitPlaysOuchOnceInHitEffectAndTripsoundLater()
    {
        // The hit shows hitEffect at once, ouch plays in the next frame as the state returns to
        // idle, and tripsound follows in the fifth frame after the touch.
        Assert.EndsWith("state=hitEffect pauseMenu=False cam=(0,0,0) player=(0,0,0) played=", InGame("touch hit"));
        Assert.EndsWith("state=idle pauseMenu=False cam=(0,0,0) player=(0,0,0) played=ouch", Run(""));
        Assert.EndsWith("played=", Run("", "", ""));
        Assert.EndsWith("played=tripsound", Run(""));
    }

    [Fact]
    public void TripPlaysBothAtOnceButCountsAsAHitWhileWalkingBack()
    {
        // A trip plays both clips in its own frame; walking back puts the animator in backWords,
        // where a trip touch becomes a hit and plays only ouch, one frame later.
        Assert.EndsWith("state=trip pauseMenu=False cam=(0,0,0) player=(0,0,0) played=ouch,tripsound", InGame("touch trip"));
        Assert.Contains("state=backWords", Run("S", "S"));
        Assert.EndsWith("state=hitEffect pauseMenu=False cam=(0,0,0) player=(0,0,0) played=", Run("S touch trip"));
        Assert.EndsWith("played=ouch", Run("S"));
    }

    [Fact]
    public void KitchenLiftsThePlayerThenLowersThem()
    {
        // Debug.Log writes to Console.Out, so a StringWriter swapped in captures the kitchen's
        // output; carriage returns are removed so the check holds under either newline convention.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        // The first touch lifts the player to y 1 and the second sets it back to 0, each printing
        // HI.
        var lifted = InGame("touch kitchen");
        var lowered = Run("touch kitchen");
        Console.SetOut(console);
        Assert.Contains("player=(0,1,0)", lifted);
        Assert.Contains("player=(0,0,0)", lowered);
        Assert.Equal("HI\nHI\n", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void ObstaclesIgnoreAColliderWithoutTheTag()
    {
        InGame("");
        // The player is the only object carrying that tag, so untagging it makes every obstacle
        // ignore the touch: no state change, sound or movement.
        GameObject.FindGameObjectWithTag("AJColider").tag = "Untagged";
        Assert.EndsWith("state=idle pauseMenu=False cam=(0,0,0) player=(0,0,0) played=", Run("touch hit touch trip touch kitchen"));
    }
}
