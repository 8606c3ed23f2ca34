// The bike painter (mixing, painting, swatches, camera, pop menu; ColorLoader in a level) and
// the colour export to the other game.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test goes through the intro to the painter and drives it by touch. It then checks live
/// components, private fields read by reflection, and the colour files saved in its data folder.
/// </summary>
public class PainterTests
{
    // From the intro through the title page's paint button and the loading screen to the painter; a tap on the
    // tumbler then shows the pop menu (the painter opens in the showcase).
    const string ToPainter = "wait 480\ntap Paint\nwait 60\ntap Tumbler\nwait 60\n";

    static T Private<T>(object o, string field)
    {
        // Looks up a non-public instance field by name. A wrong name gives a null field and the
        // call throws; a wrong T fails the cast.
        return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static void Near(Color a, Color b)
    {
        // Compares only red, green and blue by summed absolute difference, ignores alpha, and
        // names both colours on failure.
        Assert.True(Mathf.Abs(a.r - b.r) + Mathf.Abs(a.g - b.g) + Mathf.Abs(a.b - b.b) < 0.01f, a + " is not " + b);
    }

    [Fact]
    public void PaintsAPartKeepsItAndTheLevelsBikeWearsIt()
    {
        string data = Play.NewData();
        float yaw = 0f;
        // PartRight moves the pick to Fork and both bars are dragged 96 pixels; then the part is
        // painted, a swatch is saved and Swatch4 is tapped. The probe at "# turn" records the yaw
        // just before the one-finger turn and the two-finger spread.
        string shown = Play.Run("intro", ToPainter +
            "tap PartRight\nwait 30\npress HueBar\ndrag 96 0\nrelease\npress LightnessBar\ndrag 96 0\nrelease\nwait 2\nscreen\n" +
            "tap Paint\nwait 10\nscreen\nwait 60\ntap SaveSwatch\nwait 10\nscreen\nwait 60\ntap Swatch4\nwait 5\nscreen\n" +
            "# turn\npress Tumbler\ndrag 200 0 30\nrelease\ntouch 380,350 580,350\ntouch 380,350 580,350\n" +
            "touch 360,350 600,350\ntouch 340,350 620,350\ntouch 320,350 640,350\ntouch 300,350 660,350\nrelease\nwait 5\n", data,
            at => yaw = Private<float>(Play.Live<CameraMover>(), "offsetRotY"));
        Assert.Empty(EngineHost.Errors);
        var fork = ColorMixer.HSVToRGB(0.75f, 0.5f, 0.75f);
        Assert.Contains("PartName: text \"Fork\"", shown);
        Assert.Contains("Swatch1: texture Swatch1 " + fork, shown);
        Assert.Contains("Banner: text \"Part Painted\"", shown);
        Assert.Contains("Banner: text \"Swatch Saved\"", shown);
        Assert.Contains("HueBar: texture HueBar RGBA(0.500, 0.500, 0.500, 0.000)", shown);
        string file = Path.Combine(data, "colorData.txt");
        Near(ES2.Load<Color>(file + "?tag=Fork"), fork);
        Assert.Equal(0.75f, ES2.Load<float>(file + "?tag=swatch1H"), 2);
        var mover = Play.Live<CameraMover>();
        Assert.Equal("Fork", mover.target.name);
        Assert.Equal(83.4f, Private<float>(mover, "offsetRotY") - yaw, 1);   // the finger's 100 degrees, smoothed
        // The two fingers start 200 pixels apart (380 to 580) and end 360 apart (300 to 660).
        Assert.True(mover.currentDistance < 3f, "spreading two fingers zooms in: " + mover.currentDistance);

        // Opened again, the painter shows what was kept; the back button goes to the title page.
        shown = Play.Run("intro", ToPainter + "screen\ntap Back\nwait 90\nscreen\n", data);
        Assert.Contains("Swatch1: texture Swatch1 " + fork, shown);
        string title = shown.Substring(shown.LastIndexOf("screen:"));
        Assert.StartsWith("screen: mainMenu", title);
        Assert.Contains("  Enter: texture", title);

        // In a level, ColorLoader gives the bike's materials the colours kept.
        Play.Run("level1", "", data);
        Near(Play.Live<ColorLoader>().materials.First(m => m.name == "Fork").color, fork);
    }

    [Fact]
    public void ThePainterOpensOnTheSpinningShowcaseUntilTheMenuShows()
    {
        var yaw = new List<float>();
        // The probes fire twice in the showcase, 30 frames apart, and twice in the menu. Each
        // checks the showcase flag and records the yaw.
        Play.Run("intro", "wait 480\ntap Paint\nwait 60\n# showcase\nwait 30\n# showcase\ntap Tumbler\nwait 60\n# menu\nwait 30\n# menu\n", null, at =>
        {
            var mover = Play.Live<CameraMover>();
            Assert.Equal(at == "showcase", mover.isShowCasing);
            yaw.Add(Private<float>(mover, "offsetRotY"));
        });
        // 10 degrees at 20 a second means half a second passes over the 30 frames between the two
        // probes.
        Assert.Equal(10f, yaw[1] - yaw[0], 1);   // 20 degrees a second
        Assert.Equal(yaw[2], yaw[3]);
    }

    [Fact]
    public void AMixNotPaintedLeavesThePartWhenTheMenuHides()
    {
        string data = Play.NewData();
        Play.Run("intro", ToPainter + "press HueBar\ndrag 96 0\nrelease\nwait 40\ntap Tumbler\nwait 30\ntouch 480,122\ndrag -96 0\nrelease\nwait 5\n", data);
        Assert.Empty(EngineHost.Errors);
        Assert.True(Play.Live<PopMenuControls>().IsShowCasing());
        // The mix left on the hue bar is never painted, so the frame's material keeps the saved
        // Frame colour while the bar still reads 0.75.
        Assert.Equal(ES2.Load<Color>(Path.Combine(data, "colorData.txt") + "?tag=Frame"), Play.Live<ColorMixer>().materials[0].color);
        Assert.Equal(0.75f, Play.Live<ColorMixer>().colorBar.GetPercent(), 2);
    }

    [Fact]
    public void ExportsAsTheOtherGameAllows()
    {
        // Reads every private string field of a fresh ExporterUI and sorts them by shape. The
        // rooted one without .txt is the other game's folder, the rooted .txt one is the check
        // file, and the relative one is the export path. Single fails unless each shape occurs
        // exactly once.
        var paths = typeof(ExporterUI).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(string))
            .Select(f => (string)f.GetValue(new ExporterUI())).ToArray();
        string game = paths.Single(p => p.StartsWith("/") && !p.EndsWith(".txt"));
        string check = paths.Single(p => p.StartsWith("/") && p.EndsWith(".txt"));
        string export = paths.Single(p => !p.StartsWith("/"));
        Assert.False(Directory.Exists(game));
        // The loop below climbs to the highest missing ancestor, so the finally block removes
        // every folder the test creates.
        string made = game;
        while (!Directory.Exists(Path.GetDirectoryName(made))) made = Path.GetDirectoryName(made);
        string data = Play.NewData();
        string script = ToPainter + "tap Export\nwait 5\nscreen\nwait 30\ntap Xout\nwait 60\nscreen\n";
        try
        {
            string shown = Play.Run("intro", script, data);
            Assert.Contains("NotInstalled: text \"Not installed\"", shown);
            string closed = shown.Substring(shown.LastIndexOf("screen:"));
            Assert.DoesNotContain("NotInstalled", closed);
            Assert.DoesNotContain("Xout", closed);
            Assert.False(Play.Live<PopMenuControls>().IsShowCasing());

            // With the folder present but no check file, the export is refused as not compatible.
            Directory.CreateDirectory(game);
            Assert.Contains("NotCompatible: text \"Not compatible\"", Play.Run("intro", script, data));

            // A saved Frame tag in the check file is enough for the export to go through.
            ES2.Save(Color.black, check + "?tag=Frame");
            Assert.Contains("ColorsExported: text \"Colors exported\"", Play.Run("intro", script, data));
            Assert.Empty(EngineHost.Errors);
            // Every part as kept, but the part picked (Frame), which goes out as the mix it shows.
            Assert.All(Scenes.BikeParts.Skip(1), part => Assert.Equal(ES2.Load<Color>(Path.Combine(data, "colorData.txt") + "?tag=" + part),
                ES2.Load<Color>(Path.Combine(data, export) + "?tag=" + part)));

            // Where the export file cannot be written, the panel tells so.
            data = Play.NewData();
            // A file placed where the export path's first folder must go makes the write fail.
            File.WriteAllText(Path.Combine(data, export.Split('/')[0]), "");
            string failed = Play.Run("intro", script, data);
            Assert.Contains("FailedToExport: text \"Export failed\"", failed);
            Assert.DoesNotContain("ColorsExported", failed);
        }
        finally { if (Directory.Exists(made)) Directory.Delete(made, true); }
    }
}
