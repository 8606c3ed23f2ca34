// A level's flow: loading into and between levels, challenges, pause, help and restart,
// each played from the intro through the main menu as a user does.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test walks from the intro into the levels with taps and triggers, then reads screen dumps,
/// saved arrays and log lines. Saves carry between runs only where the same data folder is passed
/// in.
/// </summary>
public class LevelFlowTests
{
    // A save where these challenges (level * 15 + slot) are complete, as if played before.
    static string Seeded(params int[] done)
    {
        // A two-frame intro run makes the game write its save into a fresh folder. Run leaves that
        // folder as the data path, so the relative paths below read and rewrite that save.
        string data = Play.NewData();
        Play.Run("intro", "wait 2\n", data);
        var completes = ES2.LoadArray<bool>("data.txt?tag=completes");
        // An index at or past the array's length throws here.
        foreach (int i in done) completes[i] = true;
        ES2.Save(completes, "data.txt?tag=completes");
        return data;
    }

    [Fact]
    public void LevelsLoadThroughTheLoadingScreenAndBetweenEachOther()
    {
        // Four challenges done: level 2 (3 needed) is open.
        string output = Play.Run("intro", Play.ToLevel1 + "trigger FinishLine Bike\nwait 60\nscreen\ntap NextLevelButton\nwait 10\nscreen\nwait 60\nscreen\n"
            + "trigger FinishLine Bike\nwait 60\nscreen\ntap PrevLevelButton\nwait 60\nscreen\n"
            + "tap PauseButton\nwait 20\ntap MainMenuButton\nwait 60\nscreen\n", Seeded(0, 1, 2, 3));
        var s = Play.Screens(output);
        Assert.StartsWith("level1", s[0]);
        Assert.Contains("NextLevelButton: texture", s[0]);
        Assert.DoesNotContain("PrevLevelButton", s[0]);
        Assert.StartsWith("loadingScreen", s[1]);
        Assert.Contains("LoadingBar: texture", s[1]);
        // The load progress is a log line, not a screen entry, so the whole output is searched.
        Assert.Contains("levelLoadProgress : 0.6", output);
        Assert.StartsWith("level2", s[2]);
        Assert.Contains("MusicPlayer: sound levelTrack2", s[2]);
        Assert.Contains("PrevLevelButton: texture", s[3]);
        Assert.DoesNotContain("NextLevelButton", s[3]); // level 3 needs 10 completes
        Assert.StartsWith("level1", s[4]);
        Assert.StartsWith("mainMenu", s[5]);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ALevelAndTheBootAndSplashScenesGoOnToTheIntro()
    {
        Assert.StartsWith("intro", Play.Screens(Play.Run("level2", "wait 3\nscreen\n"))[0]);
        Assert.StartsWith("intro", Play.Screens(Play.Run("boot", "wait 3\nscreen\n"))[0]);
        var s = Play.Screens(Play.Run("splash", "wait 110\nscreen\nwait 15\nscreen\n"));
        Assert.StartsWith("splash", s[0]);
        Assert.StartsWith("intro", s[1]);
    }

    /// <summary>
    /// The trick as a script: pedal for 60 frames, then drag the trick stick 100 left in 5 steps.
    /// Keep both wheels off the ground for 45 frames, then ground them and let the stick go.
    /// </summary>
    const string Barspin = "hold PedalButton 60\nrelease\nwait 10\npress TrickStick\ndrag -100 0 5\nwait 3\n"
        + "lift FrontWheel\nlift BackWheel\nwait 45\nground FrontWheel\nground BackWheel\nrelease\nwait 30\n";

    [Fact]
    public void ALandedChallengeAndTheFinishCompleteTheLevelSaveAndUnlockMedium()
    {
        // Three easy ones done before; a barspin (the first) is landed, then the line is crossed.
        string data = Seeded(1, 2, 3);
        string output = Play.Run("intro", Play.ToLevel1 + Barspin + "screen\n"
            + "trigger FinishLine Bike\nwait 60\nscreen\nwait 300\nscreen\n", data);
        var s = Play.Screens(output);
        Assert.Contains("LandedText: text \"Trick Landed!\"", s[0]);
        Assert.Contains("FinishTitle: text \"Level complete!\"", s[1]);
        // At s[1] the unlock note is not yet fully faded; by s[2], 300 frames later, its alpha is
        // 0.
        Assert.DoesNotContain("UnlockText: text \"New challenges unlocked!\" RGBA(1.000, 1.000, 1.000, 0.000)", s[1]);
        Assert.Contains("UnlockText: text \"New challenges unlocked!\" RGBA(1.000, 1.000, 1.000, 0.000)", s[2]);
        // The display moves on to medium, now open, with none of it filled.
        Assert.Contains("Challenge6: text \"180 Barspin\"", s[1]);
        Assert.DoesNotContain("filler", s[1]);
        Assert.DoesNotContain("ResumeButton", s[1]);
        Assert.Contains("MED UNLOCK", output);
        var completes = ES2.LoadArray<bool>("data.txt?tag=completes");
        var locks = ES2.LoadArray<bool>("data.txt?tag=locks");
        // The seeded slots 1 to 3, the barspin (slot 0) and the finish (slot 4) make the first
        // five complete and leave slots 5 to 13 incomplete. Medium's locks 5 to 9 open, while 10
        // to 13 stay shut.
        Assert.True(completes.Take(5).All(c => c) && !completes.Skip(5).Take(9).Any(c => c));
        Assert.True(!locks.Skip(5).Take(5).Any(l => l) && locks.Skip(10).Take(4).All(l => l));
        Assert.Equal(5, LevelManager.Instance.GetTotalCompletes());
        Assert.Empty(EngineHost.Errors);

        // A challenge landed in a level left unfinished counts for nothing, however often it is landed.
        Play.Run("intro", Play.ToLevel1 + Barspin + "tap RestartButton\nwait 60\n" + Barspin + "tap PauseButton\nwait 20\ntap MainMenuButton\nwait 60\n");
        Assert.Equal("mainMenu", Application.loadedLevelName);
        Assert.Equal(0, LevelManager.Instance.GetTotalCompletes());
    }

    [Fact]
    public void PauseResumeHelpAndRestart()
    {
        // s[0] is the pause menu, s[1] follows the reload tap while paused, and s[2] is the
        // resumed level. s[3] opens help, s[4] follows three right taps, s[5] one left tap, s[6]
        // closes help, and s[7] comes 40 frames after the restart.
        string output = Play.Run("intro", Play.ToLevel1 + "tap PauseButton\nwait 20\nscreen\ntap ReloadButton\nwait 5\nscreen\n"
            + "tap ResumeButton\nwait 20\nscreen\ntap HelpButton\nwait 5\nscreen\ntap HelpRight\nwait 15\ntap HelpRight\nwait 15\ntap HelpRight\nwait 15\nscreen\n"
            + "tap HelpLeft\nwait 15\nscreen\ntap HelpClose\nwait 5\nscreen\ntap RestartButton\nwait 40\nscreen\n");
        var s = Play.Screens(output);
        Assert.Contains("PauseBackground", s[0]);
        Assert.Contains("Challenge1: text \"Barspin\"", s[0]);
        Assert.DoesNotContain("PedalButton", s[0]);
        Assert.Contains("PauseBackground", s[1]); // restart refused while paused
        Assert.DoesNotContain("PauseBackground", s[2]);
        Assert.Contains("PedalButton", s[2]);
        Assert.Contains("HelpPage1", s[3]);
        Assert.DoesNotContain("PedalButton", s[3]);
        Assert.Contains("HelpPage3", s[4]);
        Assert.DoesNotContain("HelpPage2", s[4]);
        Assert.Contains("HelpPage2", s[5]);
        Assert.DoesNotContain("HelpPage", s[6]);
        Assert.Contains("PedalButton", s[6]);
        Assert.Contains("FadeScreen: texture FadeScreen RGBA(0.000, 0.000, 0.000, 1.000)", s[7]); // a fresh level
        // Splitting on the log line and subtracting one gives how often it was printed.
        Assert.Equal(4, output.Split("LOAD LEVEL CALL MAN").Length - 1); // main menu, loading screen, level 1, the restart
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AFinishAfterAPauseShowsItsChallengeAndAllowsRestart()
    {
        // A pause first: the finish menu still shows the level's challenge filled.
        string output = Play.Run("intro", Play.ToLevel1 + "tap PauseButton\nwait 20\ntap ResumeButton\nwait 20\n"
            + "trigger FinishLine Bike\nwait 20\ntrigger FinishLine Bike\nwait 40\nscreen\n"
            + "tap MediumButton\nwait 5\nscreen\ntap ReplayButton\nwait 5\nscreen\n");
        var s = Play.Screens(output);
        Assert.Contains("Challenge5: text \"Complete Level\"", s[0]);
        Assert.Contains("filler: image", s[0]);
        Assert.DoesNotContain("NextLevelButton", s[0]); // level 2 needs 3 completes
        Assert.DoesNotContain("PrevLevelButton", s[0]);
        Assert.Contains("Challenge6: text \"locked\"", s[1]);
        Assert.Single(output.Split('\n'), l => l == "FINISH");
        // With only the finish complete on a fresh save, no unlock line is printed.
        Assert.DoesNotContain("UNLOCK", output);
        Assert.StartsWith("level1", s[2]);
        Assert.DoesNotContain("FinishTitle", s[2]);
        Assert.Empty(EngineHost.Errors);
    }
}
