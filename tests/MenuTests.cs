// The intro and its managers, progress and its save, the main menu's pages and buttons, the level browser,
// the options and the loading bar, all from scene 0.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts at the intro, or at a scene that falls back to it. It then reads screen dumps,
/// saved files, the live camera and audio, and the log lines printed for the site and quit calls.
/// </summary>
public class MenuTests
{
    // From the intro to the title page (the splash takes 3 s, the challenge panel behind the cover 3 s more).
    const string ToTitle = "wait 400\n";

    [Fact]
    public void IntroFadesTheLogoInAndOpensTheMenuWithTheManagersKept()
    {
        // The dumps come at frames 30, 230 and 400: the logo mid-fade, the menu under its black
        // cover, then the title page.
        var s = Play.Screens(Play.Run("intro", "wait 30\nscreen\nwait 200\nscreen\nwait 170\nscreen\n"));
        Assert.Empty(EngineHost.Errors);
        Assert.StartsWith("intro", s[0]);
        Assert.Contains("LogoFade: texture LogoFade RGBA(0.000, 0.000, 0.000, 0.667)", s[0]);
        // First the challenge panel behind the black cover, then the title page.
        Assert.StartsWith("mainMenu", s[1]);
        Assert.Contains("BlackCover: texture", s[1]);
        Assert.Contains("ChallengeLevelName: text \"Dirt Yard\"", s[1]);
        Assert.DoesNotContain("Enter:", s[1]);
        Assert.DoesNotContain("BlackCover", s[2]);
        Assert.Contains("Enter: texture", s[2]);
        Assert.Contains("CompletionText: text \"Completion: 0 / 27\"", s[2]);
        Assert.Contains("BetaCover: texture", s[2]);
        // One object per tag after the scene change means the intro's managers were kept and not
        // duplicated.
        foreach (var tag in new[] { "GameManager", "MusicPlayer", "MenuFX" }) Assert.Single(GameObject.FindGameObjectsWithTag(tag));
        Assert.Equal("GameManager", LevelManager.Instance.name);
    }

    [Fact]
    public void ASceneStartedWithoutTheManagersGoesToTheIntro()
    {
        foreach (var scene in new[] { "mainMenu", "loadingScreen" })
        {
            // After one frame, either scene has already moved to the intro, and ToTitle then
            // reaches the title page as it does from a normal start.
            var s = Play.Screens(Play.Run(scene, "wait 1\nscreen\n" + ToTitle + "screen\n"));
            Assert.StartsWith("intro", s[0]);
            Assert.Contains("Enter: texture", s[1]);
        }
    }

    [Fact]
    public void ProgressIsCreatedCountedUnlocksLevelsAndIsDeleted()
    {
        // Paths here are absolute, built from the data folder, rather than relative to the current
        // data path.
        string data = Play.NewData(), file = Path.Combine(data, "data.txt");
        Play.Run("intro", "wait 10\n", data);
        Assert.Empty(EngineHost.Errors);
        var locks = ES2.LoadArray<bool>(file + "?tag=locks");
        // 45 entries at 15 slots a level cover three levels. In level 1, slot 4 starts open and
        // slot 5 locked.
        Assert.Equal(45, locks.Length);
        Assert.False(locks[4]);
        Assert.True(locks[5]);
        Assert.True(LevelManager.Instance.IsLevelLocked(1));

        // Level 1 complete: 14 challenges (its empty slot is not one), level 2 opens; viewing it is recorded.
        var completes = new bool[45];
        for (int i = 0; i < 15; i++) completes[i] = true;
        ES2.Save(completes, file + "?tag=completes");
        // s[0] is the title page, s[1] the level the browser shows first, and s[2] the challenges
        // of the level to its right. The later Left, LevelBack, Options and Trash steps print no
        // screens and are checked through the files.
        var s = Play.Screens(Play.Run("intro", ToTitle + "screen\ntap Enter\nwait 30\nscreen\ntap Right\nwait 30\ntap Select\nwait 5\nscreen\n" +
            "tap Left\nwait 20\ntap LevelBack\nwait 5\ntap Options\nwait 5\ntap Trash\nwait 5\n", data));
        Assert.Empty(EngineHost.Errors);
        Assert.Contains("Completion: 14 / 27", s[0]);
        // The bar's x scale is checked to three decimals against 14 of 42, while the text counts
        // out of 27.
        Assert.Equal(14f / 42f, Play.Live<CompletionBarManager>().transform.localScale.x, 3);
        Assert.Contains("Stamp: texture", s[1]);
        Assert.DoesNotContain("More Challenge", s[1]);
        Assert.Contains("ChallengeLevelName: text \"Skate Park\"", s[2]);
        Assert.Contains("Challenge1: text \"Manny\"", s[2]);
        // The viewed level is kept in stateData.txt, apart from the progress file, and still reads
        // 1 after the later Left.
        Assert.Equal(1, ES2.Load<int>(Path.Combine(data, "stateData.txt") + "?tag=lastViewedLevel"));
        Assert.False(File.Exists(file));
    }

    [Fact]
    public void TitlePageButtonsSwitchPagesFlyTheCameraOpenTheSiteAndQuit()
    {
        // s[0] is the browser, s[1] the title after LevelBack, and s[2] the options. s[3] is the
        // title again after OptionsBack and 120 frames of key A; Website and Quit add no screen.
        string shown = Play.Run("intro", ToTitle + "tap Enter\nwait 5\nscreen\ntap LevelBack\nwait 5\nscreen\ntap Options\nwait 5\nscreen\n" +
            "tap OptionsBack\nwait 5\nkey A\nwait 120\nscreen\ntap Website\ntap Quit\nwait 5\nscreen\n");
        Assert.Empty(EngineHost.Errors);
        var s = Play.Screens(shown);
        Assert.Equal(4, s.Length);
        Assert.Contains("BrowserTitle: text \"Select a level\"", s[0]);
        Assert.Contains("Enter: texture", s[1]);
        Assert.Contains("Trash: texture", s[2]);
        Assert.DoesNotContain("Enter:", s[2]);
        Assert.Contains("Enter: texture", s[3]);
        var view = Host.Find("LevelView").transform;   // key A flies the camera all the way to the level view
        // After 120 frames the camera must be within 0.2 units and 1 degree of LevelView.
        Assert.True((Camera.main.transform.position - view.position).magnitude < 0.2f && Quaternion.Angle(Camera.main.transform.rotation, view.rotation) < 1f);
        Assert.Contains("OpenURL https://example.com/bmx", shown);
        Assert.Contains("Application.Quit", shown);
        // A held button shows its pressed texture; the expired beta's cover closes the game on a release over
        // its button of a press begun there, not when the press slides off and another ends on it.
        shown = Play.Run("intro", ToTitle + "press Enter\nwait 1\nscreen\ndrag 400 0 5\nrelease\nwait 2\nscreen\n" +
            "press Close\ndrag 150 0 5\nrelease\ntouch 880,384\ntouch 730,384\nrelease\nwait 5\nscreen\ntap Close\nwait 5\nscreen\n");
        s = Play.Screens(shown);
        Assert.Contains("Enter: texture EnterDown RGBA(1.000, 1.000, 1.000, 0.800)", s[0]);
        Assert.Contains("Enter: texture Enter RGBA(0.500, 0.500, 0.500, 0.500)", s[1]);
        Assert.Equal(3, s.Length);
        Assert.Contains("Application.Quit", shown);
    }

    [Fact]
    public void BrowserSlidesBetweenLevelsAndShowsAnUnlockedLevelsChallenges()
    {
        // s[0] shows the first level in the browser, locked with 3 challenges to go, and s[1]
        // follows Right and Select with no challenge panel. s[2] follows Left and Select, and s[3]
        // shows the hard tab.
        var s = Play.Screens(Play.Run("intro", ToTitle + "tap Enter\nwait 30\nscreen\ntap Right\nwait 30\ntap Select\nwait 5\nscreen\n" +
            "tap Left\nwait 30\ntap Select\nwait 5\nscreen\ntap HardButton\nwait 5\nscreen\n"));
        Assert.Empty(EngineHost.Errors);
        Assert.Contains("LevelName: text \"Dirt Yard\"", s[0]);
        Assert.Contains("ScreenShot: texture level2", s[0]);
        Assert.Contains("LockText: text \"3 More Challenges\"", s[0]);
        Assert.DoesNotContain("Stamp:", s[0]);
        Assert.DoesNotContain("ChallengeLevelName", s[1]);
        Assert.Contains("ChallengeLevelName: text \"Dirt Yard\"", s[2]);
        Assert.Contains("Challenge1: text \"Barspin\"", s[2]);
        Assert.Contains("Challenge5: text \"Complete Level\"", s[2]);
        Assert.Contains("LevelCompletion: text \"0.0%\"", s[2]);
        Assert.DoesNotContain("Challenge11:", s[2]);
        Assert.Contains("Challenge11: text \"locked\"", s[3]);
        Assert.Contains("HardLabel: text \"Hard\" RGBA(1.000, 1.000, 1.000, 1.000)", s[3]);
        Assert.DoesNotContain("Challenge1: ", s[3]);
        var fx = Play.Live<MenuFX>().GetComponent<AudioSource>();
        Assert.Equal(4, fx.oneShotCount);
        Assert.Equal("slide", fx.lastOneShot.name);
    }

    [Fact]
    public void PlayLoadsTheViewedLevelThroughTheLoadingBar()
    {
        Play.Run("intro", ToTitle + "tap Enter\nwait 5\ntap Select\nwait 5\ntap Play\n");
        Assert.Equal("loadingScreen", Application.loadedLevelName);
        var widths = new List<float>();
        // Run returns while the loading screen is still up, so the test steps up to 60 frames
        // itself. It records the bar's width each frame while build index 1 stays loaded.
        for (int i = 0; i < 60 && Application.loadedLevel == 1; i++)
        {
            EngineHost.Frame();
            if (Application.loadedLevel == 1) widths.Add(Host.Find("LoadingBar").transform.localScale.x);
        }
        // The loop ends on build index 3, the level whose music is levelTrack1 at 0.35 volume.
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(0f, widths[0]);
        // The first width is 0 and at least one lies strictly between 0 and 1, so the bar fills
        // over several frames rather than jumping straight to full.
        Assert.Contains(widths, w => w > 0f && w < 1f);
        var music = Play.Live<MusicPlayer>().GetComponent<AudioSource>();
        Assert.Equal("levelTrack1", music.clip.name);
        Assert.Equal(0.35f, music.volume);
    }

    [Fact]
    public void OptionsSwitchAndMuteAndAreKeptForTheNextRun()
    {
        string data = Play.NewData();
        const string ToOptions = ToTitle + "tap Options\nwait 5\n";
        // s[0] shows the options as first opened; s[1] follows taps on Music, Effects and Quality.
        var s = Play.Screens(Play.Run("intro", ToOptions + "screen\ntap Music\nwait 10\ntap Effects\nwait 30\ntap Quality\nwait 10\nscreen\n", data));
        Assert.Empty(EngineHost.Errors);
        Assert.Contains("MusicPlayer: sound menuTrack volume 0.50", s[0]);
        Assert.Contains("QualityText: text \"Quality : 1\"", s[0]);
        Assert.DoesNotContain("Off: texture", s[0]);
        Assert.Contains("MusicOff: texture", s[1]);
        Assert.Contains("EffectsOff: texture", s[1]);
        Assert.Contains("QualityText: text \"Quality : 2\"", s[1]);
        Assert.DoesNotContain("MusicPlayer: sound", s[1]);
        Assert.True(Play.Live<MenuFX>().GetComponent<AudioSource>().mute);
        Assert.Equal(0, QualitySettings.GetQualityLevel());

        // The same data folder is passed, so this fresh run must read the switched options back
        // from the save.
        s = Play.Screens(Play.Run("intro", ToOptions + "screen\n", data));
        Assert.Contains("MusicOff: texture", s[0]);
        Assert.Contains("EffectsOff: texture", s[0]);
        Assert.Contains("QualityText: text \"Quality : 2\"", s[0]);
        Assert.True(Play.Live<MusicPlayer>().GetComponent<AudioSource>().mute);
        Assert.True(Play.Live<MenuFX>().GetComponent<AudioSource>().mute);
    }
}
