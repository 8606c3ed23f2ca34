// Scene 6: the bike painter. The pop menu's four areas (part picker on top, swatches left, paint/export/back
// right, hue/lightness/saturation sliders at the bottom) slide off for the showcase; the centre is the
// tumbler (one finger turns the camera, two pinch, a tap shows or hides the menu); the export panels.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Painter()
    {
        // Started without the intro's managers the painter goes to the intro (its back button needs LevelPreLoader);
        // the ES2 prefab lets ColorMixer's Awake read and save before that.
        Add<LoadMainAtuo>("AutoLoad");
        Add<ES2Init>("ES2");

        // The camera orbits the part picked (a view point per BikeParts entry) or the bike's showcase point.
        var cam = Add<Camera>("Main Camera");
        // The tag lets Camera.main find this camera.
        cam.gameObject.tag = "MainCamera";
        var mover = cam.gameObject.AddComponent<CameraMover>();
        var bike = Obj("Bike");
        // The showcase point is a child of the bike, 0.6 above the origin.
        mover.showCaseTarget = Obj("ShowCase", bike).transform;
        mover.showCaseTarget.position = new Vector3(0f, 0.6f, 0f);
        mover.distanceAnchor = cam.transform;
        mover.showCaseXRot = 20f; mover.showCaseRotSpeed = 20f; mover.changeXRotSpeed = 5f;
        // The chained assignment gives all three lerp speeds 5.
        mover.rotLerpSpeed = mover.posLerpSpeed = mover.lookLerpSpeed = 5f;
        mover.minDist = 1f; mover.maxDist = 5f; mover.minYPos = 0.2f;
        mover.returnOffsetLerpSpeed = 5f; mover.returnOffsetTime = 0.5f;
        var views = Obj("CameraPositions", bike);
        // One view per BikeParts entry lies on an ellipse 0.6 across and 0.3 deep, rising 0.05
        // each. For example, i=2 gives (0.32, 0.4, 0.25) facing yaw 60.
        for (int i = 0; i < BikeParts.Length; i++)
        {
            var view = Obj(BikeParts[i], views).transform;
            view.position = new Vector3(Mathf.Cos(i * 0.5f) * 0.6f, 0.3f + 0.05f * i, Mathf.Sin(i * 0.5f) * 0.3f);
            view.rotation = Quaternion.Euler(15f, i * 30f, 0f);
        }

        var menu = Add<PopMenuControls>("PopMenu");
        // Each area has its own hide point, offset from the origin: top up 0.3, bottom down 0.3,
        // left and right out 0.2.
        menu.topArea = Obj("Top", menu.gameObject).transform;
        menu.leftArea = Obj("Left", menu.gameObject).transform;
        menu.rightArea = Obj("Right", menu.gameObject).transform;
        menu.bottomArea = Obj("Bottom", menu.gameObject).transform;
        menu.topAreaHidePos = Obj("TopHide", menu.gameObject).transform;
        menu.topAreaHidePos.position = new Vector3(0f, 0.3f, 0f);
        menu.leftAreaHidePos = Obj("LeftHide", menu.gameObject).transform;
        menu.leftAreaHidePos.position = new Vector3(-0.2f, 0f, 0f);
        menu.rightAreaHidePos = Obj("RightHide", menu.gameObject).transform;
        menu.rightAreaHidePos.position = new Vector3(0.2f, 0f, 0f);
        menu.bottomAreaHidePos = Obj("BottomHide", menu.gameObject).transform;
        menu.bottomAreaHidePos.position = new Vector3(0f, -0.3f, 0f);
        GameObject top = menu.topArea.gameObject, left = menu.leftArea.gameObject, right = menu.rightArea.gameObject;

        var parts = Add<PartsButtons>("Parts", top);
        parts.leftButton = Button("PartLeft", top, 0.35f, 0.93f);
        parts.rightButton = Button("PartRight", top, 0.65f, 0.93f);
        parts.partName = Txt("PartName", top, 0.5f, 0.93f);
        parts.listCenter = bike.transform;
        parts.cameraPositions = views;
        // listSize equals the number of views made above, so part index i matches the view named
        // BikeParts[i].
        parts.listSize = BikeParts.Length;

        var mixer = Add<ColorMixer>("Mixer");
        mixer.materials = BikeMaterials();
        mixer.paintButton = Button("Paint", right, 0.93f, 0.75f);
        mixer.saveSwatch = Button("SaveSwatch", left, 0.06f, 0.27f);
        // There are four swatches and four highlight images, but only three selected bars, filled
        // by the i < 3 test below.
        mixer.swatches = new Swatch[4];
        mixer.swatchSelectedImg = new GameObject[4];
        mixer.selectedBars = new GUITexture[3];
        var swatchButtons = new TouchButtonLogic[4];
        for (int i = 0; i < 4; i++)
        {
            // Swatch rows fall 0.12 apart: y 0.75, 0.63, 0.51, 0.39. Each highlight is made first,
            // slightly larger than its button (0.085 by 0.12 against 0.07 by 0.1), at the same
            // centre.
            float y = 0.75f - 0.12f * i;
            mixer.swatchSelectedImg[i] = Tex("SwatchSelected" + (i + 1), left, 0.06f, y, 0.085f, 0.12f).gameObject;
            swatchButtons[i] = Button("Swatch" + (i + 1), left, 0.06f, y, 0.07f, 0.1f);
            mixer.swatches[i] = swatchButtons[i].gameObject.AddComponent<Swatch>();
            if (i < 3) mixer.selectedBars[i] = Tex("SelectedBar" + (i + 1), left, 0.115f, y, 0.01f, 0.1f);
        }
        // Only the fourth swatch gets a colour here: white.
        mixer.swatches[3].col = Color.white;
        mixer.swatch1 = swatchButtons[0]; mixer.swatch2 = swatchButtons[1];
        mixer.swatch3 = swatchButtons[2]; mixer.swatch4 = swatchButtons[3];
        // Each MySlider is shared by the pop menu and the mixer. The bars stack 0.07 apart at y
        // 0.19, 0.12 and 0.05.
        menu.HueSlider = mixer.colorBar = Slider("Hue", menu.bottomArea.gameObject, 0.19f);
        menu.LightnessSlider = mixer.greyBar = Slider("Lightness", menu.bottomArea.gameObject, 0.12f);
        menu.saturationSlider = mixer.saturationBar = Slider("Saturation", menu.bottomArea.gameObject, 0.05f);
        mixer.saturationBarGUI = mixer.saturationBar.GetComponent<GUITexture>();
        var banner = Txt("Banner", null, 0.5f, 0.8f);
        // The banner starts at alpha 0, so it is invisible until its fader raises it.
        banner.color = new Color(1f, 1f, 1f, 0f);
        banner.gameObject.AddComponent<GUITexture>();
        mixer.textFader = banner.gameObject.AddComponent<FadeInFadeOutColor>();
        mixer.textFader.fadeInTime = 0.3f;
        mixer.textFader.fadeOutTime = 0.6f;
        Button("Back", right, 0.93f, 0.27f).gameObject.AddComponent<ReturnToMainMenu>();

        // The tumbler spans x 0.15 to 0.85 and y 0.25 to 0.85. That clears the swatches (up to x
        // 0.095), the right-hand buttons at 0.93, the part row at 0.93 and the Hue bar's top at
        // 0.215.
        var tumbler = Button("Tumbler", null, 0.5f, 0.55f, 0.7f, 0.6f);
        var tubler = tumbler.gameObject.AddComponent<Tubler>();
        // One touch button serves as both hit and hold input.
        tubler.hitButton = tubler.holdButton = tumbler;
        tubler.squeezer = tumbler.gameObject.AddComponent<touchButtonSqueeze>();
        tubler.camTumblerGyro = cam.transform;
        tubler.tumbleOrigin = bike.transform;
        tubler.tumbleSpeed = 30f; tubler.tumbleLerp = 10f; tubler.returnLerp = 5f; tubler.zoomSpeed = 0.6f;

        var export = Add<ExporterUI>("Exporter");
        export.exportButton = Button("Export", right, 0.93f, 0.6f);
        export.XoutButton = Button("Xout", export.gameObject, 0.93f, 0.9f, 0.07f, 0.1f);
        export.XoutObj = export.XoutButton.gameObject;
        export.notInstalled = Txt("NotInstalled", export.gameObject, 0.5f, 0.6f, "Not installed").gameObject;
        export.notCompatible = Txt("NotCompatible", export.gameObject, 0.5f, 0.6f, "Not compatible").gameObject;
        export.colorsExported = Txt("ColorsExported", export.gameObject, 0.5f, 0.6f, "Colors exported").gameObject;
        export.failedToExport = Txt("FailedToExport", export.gameObject, 0.5f, 0.6f, "Export failed").gameObject;
        // Only the export button, in the right area, stays visible; the close button and the four
        // result messages start hidden.
        foreach (var panel in new[] { export.XoutObj, export.notInstalled, export.notCompatible, export.colorsExported, export.failedToExport })
            panel.SetActive(false);

        // A pad or keys pick a colour too: the handle slides along the bar with the Horizontal axis.
        var bar = Add<RectTransform>("PickerBar");
        bar.sizeDelta = new Vector2(200f, 20f);
        bar.gameObject.AddComponent<RawImage>().texture = Blank("PickerBar");
        var handle = Add<RectTransform>("PickerHandle");
        handle.sizeDelta = new Vector2(20f, 20f);
        // Both rects sit at the origin, so x -100 puts the handle at the left end of the 200-wide
        // bar.
        handle.localPosition = new Vector3(-100f, 0f, 0f);
        handle.gameObject.AddComponent<RawImage>();
        var picker = handle.gameObject.AddComponent<SliderColorSelector>();
        picker.selectionBar = bar;
        picker.slideDirection = Vector3.right;
        picker.slideSpeed = 4f;
        // "Horizontal" is the axis name Unity's default input setup maps to pad sticks and arrow
        // keys.
        picker.input = "Horizontal";
    }

    // A colour bar (MySlider on the bar's touch button) whose handle follows the finger from 0.3 to 0.7 of the screen.
    static MySlider Slider(string name, GameObject parent, float y)
    {
        // The 0.4-wide bar centred on 0.5 spans 0.3 to 0.7, exactly minPos to maxPos.
        var bar = Button(name + "Bar", parent, 0.5f, y, 0.4f, 0.05f);
        var handle = Tex(name + "Handle", parent, 0.5f, y, 0.015f, 0.06f);
        var slider = bar.gameObject.AddComponent<MySlider>();
        slider.hitButton = slider.holdButton = bar;
        slider.barGUI = bar.GetComponent<GUITexture>();
        slider.sliderGUI = handle;
        slider.sliderTrans = handle.transform;
        slider.minPos = new Vector2(0.3f, y);
        slider.maxPos = new Vector2(0.7f, y);
        slider.sliderDir = new Vector2(1f, 0f);
        // Speed is read from the screen width when built: on a 1200-pixel-wide screen it is 0.05.
        slider.slideSpeed = 60f / UnityEngine.Screen.width;
        return slider;
    }
}
