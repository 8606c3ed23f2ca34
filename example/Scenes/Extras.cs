// Scenes outside the build list, started by name: the touch inputs the game's scenes do not use, the small
// components, the touch kit demo and the poster menu. A Readout shows what no script of the scene shows.
using System;
using System.Linq;
using AmplifyColor;
using RootMotion.FinalIK;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The host's readout: after each frame's updates its GUIText shows `show()`.
public class Readout : MonoBehaviour
{
    public Func<string> show;
    void LateUpdate() { GetComponent<GUIText>().text = show(); }
}

public static partial class Scenes
{
    static int readouts;

    static void Shows(string name, Func<string> show)
    {
        Txt(name, null, 0.5f, 0.97f - 0.04f * readouts++).gameObject.AddComponent<Readout>().show = show;
    }

    static string Pulses(bool hit, bool held, bool released, Vector2 hold, Vector2 release)
    {
        return "hit " + hit + " held " + held + " at " + hold.ToString("0") + " released " + released + " at " + release.ToString("0");
    }

    // The touch inputs no scene of the game uses, each on its own spot; FingerSlider and filgerSlideX share a pad, the stick drags its own inset.
    static void TouchInput()
    {
        readouts = 0;
        var revised = Tex("Revised", null, 0.15f, 0.8f, 0.2f, 0.2f).gameObject.AddComponent<TouchButtonRevised>();
        var canvas = Add<TouchButtonLogicCanvas>("Canvas");
        canvas.hitFeild = canvas.gameObject.AddComponent<RawImage>();
        canvas.hitFeild.texture = Blank("Canvas");
        canvas.screenHitRect = new Rect(300f, 448f, 160f, 128f);

        var pad = Button("SlidePad", null, 0.3f, 0.15f, 0.4f, 0.2f);
        var slider = pad.gameObject.AddComponent<FingerSlider>();
        slider.hitButton = slider.holdButton = pad;
        var slideX = pad.gameObject.AddComponent<filgerSlideX>();
        slideX.hitButton = slideX.holdButton = pad;
        slideX.sliderTrans = Obj("Knob").transform;
        slideX.sliderDir = new Vector2(1f, 0f);
        slideX.slideSpeed = 0.05f;
        var stick = Button("Stick", null, 0.8f, 0.2f, 0.15f, 0.15f).gameObject.AddComponent<fingerSliderMover>();

        var box = Add<ScreenColisionBox>("Box");
        box.transform.position = new Vector3(0.8f, 0.8f, 0f);
        box.SetTopCorner(new Vector2(828f, 552f));
        box.SetBottomCorner(new Vector2(708f, 472f));

        // Right updates before Left but follows it among the manager's buttons: when Left's finger, the first,
        // lifts while Right's hit still pulses, Right's touch index shifts down to the first.
        var multi = Add<MultiTouchLogicManager>("MultiTouch");
        var right = Button("Right", null, 0.65f, 0.5f);
        var left = Button("Left", multi.gameObject, 0.35f, 0.5f);
        right.transform.SetParent(multi.transform, false);
        left.NeedsMultiTouch = right.NeedsMultiTouch = true;

        Shows("RevisedState", () => Pulses(revised.IsHit(), revised.IsHeld(), revised.IsReleased(), revised.GetHoldPos(), revised.GetReleasePos()));
        Shows("CanvasState", () => Pulses(canvas.IsHit(), canvas.IsHeld(), canvas.IsReleased(), canvas.GetHoldPos(), canvas.GetReleasePos()));
        Shows("SlideState", () => "sliding " + slider.IsSliding() + " delta " + slider.DeltaMove().ToString("0")
            + " knob x " + slideX.sliderTrans.localPosition.x.ToString("0.00"));
        Shows("StickState", () => "inset " + stick.GetComponent<GUITexture>().pixelInset.position.ToString("0"));
        Shows("BoxState", () => Input.touchCount == 0 ? "no touch" : "touch in box " + box.TestHit(Input.GetTouch(0).position));
        Shows("MultiState", () => "ids " + left.GetTouchID() + " " + right.GetTouchID() + " held " + left.IsHeld() + " " + right.IsHeld());
    }
}

public static partial class Scenes
{
    // The small components, each on an object of its own; keys A and B jump the scroll group, H hides
    // the spline node (as the road tool's editor does), GUI buttons at the top left log clicks.
    static void Components()
    {
        readouts = 0;
        var scaled = Obj("Scaled").AddComponent<HoldScale>();
        scaled.transform.localScale = new Vector3(2f, 3f, 1f);
        var turned = Obj("Turned", Obj("TurnedParent")).AddComponent<HoldZeroRotation>();
        turned.transform.parent.eulerAngles = new Vector3(0f, 30f, 0f);
        turned.transform.localEulerAngles = new Vector3(0f, 45f, 10f);

        var title = Add<Text>("Title");
        title.text = "Super long trick";
        title.fontSize = 20;
        var sizer = title.gameObject.AddComponent<TextSizer>();
        sizer.maxCharacters = 10; sizer.smallSize = 12;
        Add<Text>("TitleShadow").gameObject.AddComponent<ShadowText>().Parent = title;

        var path = Txt("DataPath", null, 0.5f, 0.1f);
        path.gameObject.AddComponent<EasySaveTest>().frameTest = new Material { color = new Color(1f, 0.5f, 0f, 1f) };
        Txt("DataPathShadow", null, 0.5f, 0.08f).gameObject.AddComponent<ShdowGuiText>().Parent = path;
        var poster = Obj("Poster 1");
        poster.AddComponent<SetTextToNameOFParent>();
        Txt("PosterLabel", poster, 0.5f, 0.3f);

        var scroll = Obj("ScrollControl").AddComponent<ScrollController>();
        scroll.transform.position = new Vector3(0.3f, 0.5f, 0f);
        scroll.PosterScrollGroup = Obj("PosterScrollGroup");

        var road = Obj("Road");
        road.AddComponent<GSDRoadSystem>(); road.AddComponent<GSDRoad>(); road.AddComponent<GSDTerrain>();
        var spline = Obj("Spline", road);
        spline.AddComponent<GSDSplineC>(); spline.AddComponent<GSDSplineF>(); spline.AddComponent<GSDSplineI>();
        var node = Obj("Node", spline).AddComponent<GSDSplineN>();
        var body = Obj("RoadBody");
        body.AddComponent<Rigidbody>();
        body.AddComponent<GSDRigidBody>();

        Add<buttonTest>("ButtonTest").btnTexture = Blank("button");
        Add<LevelInfo>("LevelInfo").levelID = 2;

        Shows("HoldState", () => "scale " + scaled.transform.localScale.ToString("0") + " rotation " + turned.transform.localEulerAngles.ToString("0"));
        Shows("ScrollState", () => "scroll group " + scroll.PosterScrollGroup.transform.position.ToString("0.00"));
        Shows("RoadState", () =>
        {
            if (Input.GetKeyDown(KeyCode.H)) node.ToggleHideFlags(node.hideFlags == HideFlags.None);
            return "enabled " + string.Join(",", road.GetComponentsInChildren<MonoBehaviour>().Where(m => m.enabled).Select(m => m.GetType().Name)) + " node " + node.hideFlags + " "
                + node.transform.hideFlags + " rigidbody " + (body.GetComponent<Rigidbody>() ? "kept" : "removed");
        });
        Shows("LevelInfoState", () => "level " + LevelInfo.Instance.GetLevelID());

        // The asset pieces: two constraints pull an object by their weights each frame; the colour volume's flags from a
        // field and from reflection; a clip saved through Easy Save under a tag and loaded back.
        var pulled = Obj("Pulled").transform;
        var pullTo = new ConstraintPosition(pulled) { position = new Vector3(4f, 0f, 0f), weight = 0.1f };
        var turnTo = new ConstraintRotation(pulled) { rotation = Quaternion.Euler(0f, 90f, 0f), weight = 0.1f };
        Shows("ConstraintState", () =>
        {
            pullTo.UpdateConstraint(); turnTo.UpdateConstraint();
            return "pulled to " + pulled.position.ToString("0.00") + " turned " + pulled.eulerAngles.y.ToString("0");
        });
        var flags = new[] { new VolumeEffectFieldFlags(new VolumeEffectField { fieldName = "exposure", fieldType = "System.Single" }),
            new VolumeEffectFieldFlags(typeof(VolumeEffectField).GetField("fieldName")) };
        Shows("FlagsState", () => string.Join(", ", flags.Select(f => f.fieldName + " " + f.fieldType + " blend " + f.blendFlag)));
        ES2Init.Init();
        ES2.Save(Clip("ring", 0.5f), "components.txt?tag=ring");
        var loaded = ES2.Load<AudioClip>("components.txt?tag=ring");
        Shows("ClipState", () => "clip " + loaded.name + " samples " + loaded.samples + " frequency " + loaded.frequency);
    }
}

public static partial class Scenes
{
    static TouchController Controller(string name, ControllerType type, Rect area)
    {
        var c = Add<TouchController>(name);
        c.myName = name; c.type = type; c.area = area;
        c.transform.position = new Vector3(area.center.x, area.center.y, 0f);
        return c;
    }

    // The touch kit demo: the steering wheel (left) and joystick (right) drive the car, the joystick also
    // turns the 2D player, the shoot button fires a rocket from its gun. The rocket prefab waits under an
    // inactive holder, as an asset outside the scene.
    static void TouchKit()
    {
        readouts = 0;
        Add<TouchControlsKit.SpriteRender.TouchManagerSpriteRenderer>("TouchManager");
        Controller("steeringWheel", ControllerType.SteeringWheel, new Rect(0.05f, 0.05f, 0.3f, 0.4f));
        Controller("moveJoystick", ControllerType.Joystick, new Rect(0.65f, 0.05f, 0.3f, 0.4f));
        Controller("shootButton", ControllerType.Button, new Rect(0.8f, 0.6f, 0.15f, 0.2f));

        var car = Obj("Car");
        car.AddComponent<CharacterController>();
        car.AddComponent<CarMove>();

        var player = Obj("Player");
        var anim = player.AddComponent<Animator>();
        var facing = player.AddComponent<TwoDPlayerControl>();
        var gun = Obj("Gun", player).AddComponent<Examples.TwoDGun>();
        gun.transform.localPosition = new Vector3(0.5f, 0f, 0f);
        var prefabs = Obj("Prefabs");
        prefabs.SetActive(false);
        gun.rocket = Obj("Rocket", prefabs).AddComponent<Rigidbody2D>();
        gun.rocket.gameObject.AddComponent<rocketLifetime>();

        Shows("CarState", () => "car at " + car.transform.position.ToString("0.00") + " heading " + car.transform.eulerAngles.y.ToString("0"));
        Shows("PlayerState", () => "facing " + (facing.facingRight ? "right" : "left") + " shots " + anim.triggers.Count(t => t == "Shoot")
            + " rockets" + string.Concat(Object.FindObjectsOfType<rocketLifetime>().Select(r => " " + r.transform.position.x.ToString("0.0"))));
    }

    // The poster menu: up and down move between the difficulty posters, a tap on the poster zooms in to
    // the level view (paths, play, back), play starts the path picked. Started by name, it first makes what the
    // intro makes (the kept managers) less its logo and splash timer.
    static void PosterMenu()
    {
        Intro();
        foreach (var name in new[] { "Logo", "LogoFade", "Splash" }) Object.DestroyImmediate(Host.Find(name));

        var view = Obj("LevelView");
        var launch = Add<levelLaunchScript>("Paths", view);
        for (int i = 0; i < 3; i++) Button("Path" + (i + 1), launch.gameObject, 0.25f + 0.2f * i, 0.15f);
        launch.playButton = Button("Play", view, 0.88f, 0.15f);
        var back = Button("Back", view, 0.1f, 0.9f);

        var scroll = Add<LevelScrollScript>("Posters");
        scroll.levelView = view;
        scroll.backButton = back;
        scroll.mainMenu = Obj("PosterMenu");
        scroll.posterUp = Button("PosterUp", scroll.mainMenu, 0.88f, 0.75f);
        scroll.posterDown = Button("PosterDown", scroll.mainMenu, 0.88f, 0.35f);
        scroll.posterSelect = Button("PosterSelect", scroll.mainMenu, 0.5f, 0.55f, 0.3f, 0.5f);
        string[] names = { "EasyPoster", "MediumPoster", "HardPoster" };
        scroll.posters = new Transform[3];
        scroll.targets = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            scroll.posters[i] = Tex(names[i], scroll.gameObject, 0.5f, 0.55f - 0.7f * i, 0.3f, 0.5f).transform;
            scroll.targets[i] = Obj("Target" + i).transform;
            scroll.targets[i].position = new Vector3(0f, 0.7f * i, 0f);
        }
        scroll.scaleToLerpTo = new Vector3(0.45f, 0.75f, 1f);
        scroll.zoomPosToLerpTo = new Vector3(0f, 0.1f, 0f);
    }
}
