// The extra scenes: the touch inputs the game's scenes do not use, the small components with the asset pieces, the touch
// kit demo and the poster menu.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts one scene through Play.Run, drives it with a touch script and checks the text
/// each `screen` step dumps, indexed in script order, along with an empty engine error list.
/// </summary>
public class ExtraTests
{
    [Fact]
    public void TouchInputsTrackHitsHoldsSlidesAndTheBox()
    {
        // The screens come in script order: s[0] while Revised is still held, s[1] after its
        // release, s[2] after the Canvas tap, s[3] mid-drag on the slide pad, and s[4] and s[5]
        // after the touches at 768,512 and 600,600.
        var s = Play.Screens(Play.Run("touchInput", "wait 2\nhold Revised 3\nscreen\nrelease\nscreen\ntap Canvas\nscreen\n"
            + "press SlidePad\nwait 2\ndrag 120 0 6\nscreen\nrelease\npress Stick\nwait 2\ndrag -50 30 5\nrelease\nwait 2\ntap Stick\n"
            + "touch 768,512\nscreen\ntouch 600,600\nscreen\n"));
        Assert.Contains("RevisedState: text \"hit False held True at (144, 512)", s[0]);
        Assert.Contains("held False at (0, 1) released True at (144, 512)", s[1]);
        Assert.Contains("CanvasState: text \"hit True held False at (0, 0) released True at (380, 512)", s[2]);
        // The expected x delta of 20 is the 120 of the drag step divided by its 6.
        Assert.Contains("SlideState: text \"sliding True delta (20, 0, 0) knob x 0.10", s[3]);
        Assert.Contains("StickState: text \"inset (-50, 30)", s[4]); // a tap after the drag leaves the stick where it was
        // The point 768,512 lies inside the box; 600,600, dumped in s[5], lies outside it.
        Assert.Contains("BoxState: text \"touch in box True", s[4]);
        Assert.Contains("BoxState: text \"touch in box False", s[5]);
        Assert.Empty(EngineHost.Errors);
    }

    // The first finger (on Left) lifts while the second (on Right) stays: the touches behind it move down one index.
    [Fact]
    public void FirstFingerLiftingShiftsTheNextButtonsTouchIndex()
    {
        // One finger goes down and a second joins; then "-" drops the first while the second
        // stays, and a bare `touch` ends every touch, so both ids fall to -1.
        var s = Play.Screens(Play.Run("touchInput", "wait 1\ntouch 336,320\ntouch 336,320 624,320\nscreen\n"
            + "touch - 624,320\ntouch 624,320\nscreen\ntouch\nscreen\n"));
        Assert.Contains("MultiState: text \"ids 0 1 held True True", s[0]);
        Assert.Contains("MultiState: text \"ids -1 0 held False True", s[1]);
        Assert.Contains("MultiState: text \"ids -1 -1 held False False", s[2]);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SmallComponentsHoldMirrorSizeScrollAndDisableThemselves()
    {
        // The folder is made here so the DataPath label can be compared with its exact path.
        string data = Play.NewData();
        string output = Play.Run("components", "wait 2\nkey A\nwait 1\nkey H\nwait 1\nscreen\nunkey A\nkey B\nwait 1\nscreen\n"
            + "touch 35,605\nrelease\ntouch 35,555\nrelease\n", data);
        var s = Play.Screens(output);
        Assert.Contains("Title: text \"Super long \\ntrick \"", s[0]);
        Assert.Contains("TitleShadow: text \"Super long \\ntrick \"", s[0]);
        Assert.Equal(12, Host.Find("TitleShadow").GetComponent<UnityEngine.UI.Text>().fontSize);
        Assert.Contains("DataPath: text \"" + data + "\" RGBA(1.000, 0.500, 0.000, 1.000)", s[0]);
        Assert.Contains("DataPathShadow: text \"" + data + "\"", s[0]);
        Assert.Contains("PosterLabel: text \"Poster 1\"", s[0]);
        Assert.Contains("HoldState: text \"scale (1, 1, 1) rotation (0, 0, 0)", s[0]);
        // s[0] is taken with A and H down, and s[1] after A is let go and B is pressed. Only the
        // middle component of the scroll group moves, from 1.00 to -0.05.
        Assert.Contains("ScrollState: text \"scroll group (0.30, 1.00, 0.00)", s[0]);
        Assert.Contains("ScrollState: text \"scroll group (0.30, -0.05, 0.00)", s[1]);
        Assert.Contains("RoadState: text \"enabled GSDRoadSystem node HideInHierarchy HideInHierarchy rigidbody removed", s[0]);
        Assert.Contains("LevelInfoState: text \"level 2", s[0]);
        var pulled = Host.Find("Pulled").transform;   // the asset pieces: the constraints pull it
        // The constraints move Pulled, so its position and yaw are only checked within loose
        // ranges.
        Assert.True(pulled.position.x > 1f && pulled.position.x < 4f && pulled.eulerAngles.y > 20f && pulled.eulerAngles.y < 90f);
        Assert.Contains("FlagsState: text \"exposure System.Single blend True, fieldName System.String blend False", s[0]);
        Assert.Contains("ClipState: text \"clip ring samples 22050 frequency 44100", s[0]);
        // The last two touches come after the final screen, so their clicks are checked in the raw
        // output, with the image button first.
        Assert.Contains("Clicked the button with an image\nClicked the button with text\n", output);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TouchKitDrivesTheCarAndFiresRocketsTheWayThePlayerFaces()
    {
        // s[0] follows one touch at 250,160 and s[1] the right-side touches at two heights. s[2]
        // follows the two-finger touches, s[3] and s[4] come 5 and 65 frames after the shoot tap,
        // and s[5] follows 30 frames of the Vertical axis at 1.
        var s = Play.Screens(Play.Run("touchKit", "wait 2\ntouch 250,160\nwait 30\nscreen\ntouch\n"
            + "touch 768,160\ntouch 768,260\nwait 60\nscreen\ntouch 768,260 192,160\ntouch 768,260 250,160\nwait 60\nscreen\n"
            + "touch 700,160\ntouch\ntap shootButton\nwait 5\nscreen\nwait 60\nscreen\naxis Vertical 1\nwait 30\nscreen\n"));
        Assert.Contains("car at (0.00, 0.00, 0.00) heading 0", s[0]);
        Assert.Contains("car at (0.00, 0.00, 3.97) heading 0", s[1]);
        Assert.Contains("car at (0.85, 0.00, 7.88) heading 25", s[2]);
        // Between s[2] and s[3], the touch at 700,160 and the shoot tap leave the player facing
        // left with one shot, and the rocket is listed at -1.5.
        Assert.Contains("facing right shots 0 rockets\"", s[2]);
        Assert.Contains("facing left shots 1 rockets -1.5\"", s[3]);
        Assert.Contains("facing left shots 1 rockets\"", s[4]);
        Assert.Contains("car at (1.89, 0.00, 10.16) heading 25", s[5]);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PosterMenuZoomsIntoAPosterAndStartsThePathPicked()
    {
        // PosterDown moves from the first poster to the medium one before the select zooms in.
        // After Path3 and Play, the run's last 60 frames leave the loading screen for level3.
        var s = Play.Screens(Play.Run("posterMenu", "wait 5\ntap PosterDown\nwait 60\ntap PosterSelect\nwait 120\nscreen\n"
            + "tap Path3\ntap Play\nwait 2\nscreen\nwait 60\n"));
        Assert.Contains("MediumPoster: texture", s[0]);
        Assert.DoesNotContain("EasyPoster", s[0]);
        Assert.DoesNotContain("PosterDown", s[0]);
        Assert.Contains("Path3: texture", s[0]);
        Assert.StartsWith("loadingScreen", s[1]);
        Assert.Equal("level3", Application.loadedLevelName);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PosterMenuStopsAtTheFirstPosterAndBackRestoresTheMenu()
    {
        // PosterUp on the first poster leaves it there. s[0] is the menu restored by Back, and
        // s[1] follows a second select, which zooms into the easy poster again.
        var s = Play.Screens(Play.Run("posterMenu", "wait 5\ntap PosterUp\nwait 60\ntap PosterSelect\nwait 120\ntap Back\nwait 120\nscreen\n"
            + "tap PosterSelect\nwait 120\nscreen\n"));
        Assert.Contains("EasyPoster: texture", s[0]);
        Assert.Contains("HardPoster: texture", s[0]);
        Assert.Contains("PosterSelect: texture", s[0]);
        Assert.DoesNotContain("Back: texture", s[0]);
        Assert.Contains("EasyPoster: texture", s[1]);
        Assert.DoesNotContain("MediumPoster", s[1]);
        Assert.Empty(EngineHost.Errors);
    }
}
