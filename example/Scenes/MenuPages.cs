// The main menu's pages: the title page, the options page and the level browser with its challenge panel.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Dim is the half-grey, half-transparent look of a control at rest and Lit the near-opaque
    /// white it takes when touched; the flippers, the Options label and the difficulty picker below
    /// all share the pair, so they change look alike.
    /// </summary>
    static readonly Color Dim = new Color(0.5f, 0.5f, 0.5f, 0.5f), Lit = new Color(1f, 1f, 1f, 0.8f);

    /// <summary>
    /// The options page is passed in only so the Options button can switch to it; MainMenu hides
    /// that page after both pages are built.
    /// </summary>
    static void TitlePage(GameObject page, GameObject options)
    {
        // The title's letters fly in from the sides.
        var title = Add<matrixEffect>("Title", page);
        title.startDistanceMin = 2f; title.startDistanceMax = 4f; title.speed = 3f; title.delayTime = 0.3f;
        // Three letters at x 0.35, 0.5 and 0.65 sit centred on the screen's middle, each 0.12
        // wide, and are parented under the matrixEffect object.
        for (int i = 0; i < 3; i++) Tex("TitleLetter" + (i + 1), title.gameObject, 0.35f + 0.15f * i, 0.8f, 0.12f, 0.2f);

        var enter = Button("Enter", page, 0.5f, 0.45f, 0.3f, 0.12f);
        enter.gameObject.AddComponent<EnterMenu>();
        var flip = enter.gameObject.AddComponent<ButtonFlipper>();
        // The button's own texture is read back as the untouched look, so this has to run after
        // Button has created the GUITexture.
        flip.unTouched = enter.GetComponent<GUITexture>().texture;
        flip.touched = Blank("EnterDown");
        flip.unTouchedColor = Dim; flip.touchedColor = Lit;

        var optionsButton = Button("Options", page, 0.3f, 0.25f).gameObject;
        var activate = optionsButton.AddComponent<OnTouchActivate>();
        // The switch turns the options page on and this page off; sound 3 is the button sound in
        // the MenuFX list set up in Intro.
        activate.ToActivate = options; activate.ToDeActivate = page; activate.soundPlayID = 3;
        var label = optionsButton.AddComponent<ButtonFlipperText>();
        // The label sits at 0.18, just under its button at 0.25.
        label.thisGUI = Txt("OptionsLabel", optionsButton, 0.3f, 0.18f, "Options");
        label.unTouchedColor = Dim; label.touchedColor = Lit;

        var paint = Button("Paint", page, 0.5f, 0.25f);
        // Scene 6 is the bike painter, the same number MainMenu gives MainMenuManager as
        // painterLevelNum.
        paint.gameObject.AddComponent<LoadLevelOnButton>().levelToLoad = 6;
        paint.gameObject.AddComponent<ButtonSound>().ReleaseSoundID = 3;
        Button("Quit", page, 0.7f, 0.25f).gameObject.AddComponent<QuitOnButton>();
        Button("Website", page, 0.92f, 0.08f).gameObject.AddComponent<URLOpener>().URL = "https://example.com/bmx";

        // The text at 0.62 and the bar at 0.57 fill the gap between the title letters at 0.8 and
        // Enter at 0.45; the bar starts with zero width.
        Txt("CompletionText", page, 0.5f, 0.62f).gameObject.AddComponent<CompletionText>();
        Tex("CompletionBar", page, 0.5f, 0.57f, 0f, 0.02f).gameObject.AddComponent<CompletionBarManager>();

        // The beta's end: past it, the cover shows over the title page, with a close button.
        var timer = page.AddComponent<BetaTestTimmer>();
        timer.endYear = 2016; timer.endMonth = 1; timer.endDay = 1;
        // The cover is 0.6 by 0.3 around the centre, so it spans x 0.2 to 0.8 and y 0.35 to 0.65;
        // the Close button at (0.76, 0.6) lands in its top-right corner.
        timer.cover = Tex("BetaCover", page, 0.5f, 0.5f, 0.6f, 0.3f).gameObject;
        Txt("BetaText", timer.cover, 0.5f, 0.55f, "This beta test has ended");
        Button("Close", timer.cover, 0.76f, 0.6f, 0.06f, 0.08f).gameObject.AddComponent<CloseAppOnButton>();
        // This is hidden only after its text and Close button are parented to it, so all three
        // start hidden together.
        timer.cover.SetActive(false);
    }

    static void OptionsPage(GameObject page, GameObject title)
    {
        // Each on/off switch gets a small 0.05 "off" overlay at the same centre as the switch. The
        // quality switch gets a text line below it at 0.5 instead.
        var icons = page.AddComponent<OptionIconManager>();
        icons.musicSwitch = Button("Music", page, 0.3f, 0.6f);
        icons.musicOff = Tex("MusicOff", page, 0.3f, 0.6f, 0.05f, 0.05f).gameObject;
        icons.soundEffectsSwitch = Button("Effects", page, 0.5f, 0.6f);
        icons.soundOff = Tex("EffectsOff", page, 0.5f, 0.6f, 0.05f, 0.05f).gameObject;
        icons.qualitySwitch = Button("Quality", page, 0.7f, 0.6f);
        icons.qualityText = Txt("QualityText", page, 0.7f, 0.5f);
        foreach (var b in new[] { icons.musicSwitch, icons.soundEffectsSwitch, icons.qualitySwitch })
            b.gameObject.AddComponent<ButtonSound>().HitSoundActive = false;
        Button("Trash", page, 0.5f, 0.3f).gameObject.AddComponent<deleteDataOnHit>();
        var back = Button("OptionsBack", page, 0.08f, 0.9f).gameObject.AddComponent<OnTouchGoBack>();
        // The back button is given both ends: the title page to show and this page to leave.
        back.destination = title;
        back.currentTexture = page;
    }

    // The browser: a slide per level (SlidesBuilder) between the left and right buttons, the centre button
    // opening the challenge panel, the back button.
    static GameObject LevelBrowser()
    {
        // The page is a root object; MainMenu hands it to MainMenuManager as levelSelect.
        var page = Obj("LevelSelect");
        var back = Button("LevelBack", page, 0.08f, 0.9f);
        back.gameObject.AddComponent<BackToTitle>();
        var heading = Txt("BrowserTitle", page, 0.5f, 0.92f, "Select a level");
        // The centre button is 0.4 by 0.4 at the screen's middle, the same size and point as a
        // slide's screenshot at the slide start point.
        var centre = Button("Select", page, 0.5f, 0.5f, 0.4f, 0.4f);

        var slides = Add<SlidesBuilder>("Slides", page);
        slides.spacing = 0.5f; slides.snapToCenterSpeed = 8f;
        slides.buttonLogLeft = Button("Left", page, 0.08f, 0.5f);
        // Left and right mirror each other at 0.08 and 0.92.
        slides.buttonLogRight = Button("Right", page, 0.92f, 0.5f);
        slides.slideStartPoint = Obj("SlideStart", page).transform;
        slides.slideStartPoint.localPosition = new Vector3(0.5f, 0.5f, 0f);
        slides.slide = SlidePrefab();

        // The panel is built before the manager so it can be handed over, together with its
        // completion text. That text sits at (0.85, 0.12) on the panel's Play row.
        var panel = ChallengePanel(page);
        var manager = Add<LevelSelectionManager>("LevelSelectManager", page);
        manager.centerButton = centre;
        manager.sliders = slides;
        manager.Challenges = panel;
        manager.unFocusedObjects = new[] { centre.gameObject, back.gameObject, heading.gameObject };
        manager.currentVeiwedCompletion = Txt("LevelCompletion", panel, 0.85f, 0.12f);
        return page;
    }

    // The slide SlidesBuilder copies, kept under an inactive root as a prefab is: the parts found by tag.
    static GameObject SlidePrefab()
    {
        // The Prefabs root is switched off, so the template slide and its parts never show, while
        // the slide itself stays active for its copies.
        var slide = Obj("Slide", Obj("Prefabs"));
        slide.transform.parent.gameObject.SetActive(false);
        // The screenshot and the lock share the slide's centre and size, so the lock covers the
        // screenshot exactly.
        Tex("ScreenShot", slide, 0f, 0f, 0.4f, 0.4f).tag = "screenShot";
        Txt("LevelName", slide, 0f, 0.25f).tag = "levelName";
        var locked = Tex("Lock", slide, 0f, 0f, 0.4f, 0.4f).gameObject;
        locked.tag = "lockLevel";
        // The lock text is a child of the lock, so it shows and hides with the cover.
        Txt("LockText", locked, 0f, -0.1f);
        // The stamp sits 0.12 right and 0.12 down from the centre, at the screenshot's lower-right
        // corner.
        var stamp = Tex("Stamp", slide, 0.12f, -0.12f, 0.1f, 0.1f).gameObject;
        stamp.tag = "completionStamp";
        var parts = slide.AddComponent<Slide>();
        parts.LockedCover = locked;
        parts.completeStamp = stamp;
        return slide;
    }

    // The challenge panel: the level's name, a group of five challenges per difficulty (each with a filler
    // shown when complete), the difficulty buttons, the difficulty's completion stamp, the play button.
    static GameObject ChallengePanel(GameObject page)
    {
        var panel = Obj("Challenges", page);
        var picker = Add<SelectedDifficulty>("DifficultyButtons", panel);
        // One index d into names drives the buttons, labels and challenge groups, so the three
        // arrays line up by difficulty.
        string[] names = { "Easy", "Medium", "Hard" };
        picker.difficulties = new TouchButtonLogic[3];
        picker.texts = new GUIText[3];
        for (int d = 0; d < 3; d++)
        {
            // Buttons land at x 0.3, 0.5 and 0.7, each with its label 0.07 lower.
            picker.difficulties[d] = Button(names[d] + "Button", picker.gameObject, 0.3f + 0.2f * d, 0.85f);
            picker.texts[d] = Txt(names[d] + "Label", picker.gameObject, 0.3f + 0.2f * d, 0.78f, names[d]);
        }
        picker.selectedImage = Blank("DifficultySelected");
        picker.unSelectedColor = Dim; picker.selectedColor = Lit;
        picker.textDeadColor = Color.grey; picker.textSelectedColor = Color.white;

        // After the buttons: ChallengeDisplay's Start reads SelectedDifficulty.Instance.
        var display = Add<ChallengeDisplay>("ChallengeList", panel);
        display.levelName = Add<Text>("ChallengeLevelName", display.gameObject);
        display.difficultiesParent = Obj("Difficulties", display.gameObject);
        display.diffucilties = new GameObject[3];
        for (int d = 0; d < 3; d++)
        {
            // Challenges are numbered d*5+i across groups: Easy 1-5, Medium 6-10, Hard 11-15.
            var group = display.diffucilties[d] = Obj(names[d], display.difficultiesParent);
            for (int i = 1; i <= 5; i++)
            {
                var filler = Obj("filler", Add<Text>("Challenge" + (d * 5 + i), group).gameObject);
                filler.AddComponent<RectTransform>();
                filler.AddComponent<Image>();
            }
        }
        // The difficulty stamp at (0.85, 0.3) sits above the level completion text at (0.85,
        // 0.12).
        display.completionStamp = Tex("DifficultyStamp", panel, 0.85f, 0.3f, 0.1f, 0.1f).gameObject;
        var play = Button("Play", panel, 0.5f, 0.12f, 0.2f, 0.1f);
        play.gameObject.AddComponent<OnTouchLoadLevel>();
        // Play uses button sound 3, like Paint on the title page.
        play.gameObject.AddComponent<ButtonSound>().ReleaseSoundID = 3;
        return panel;
    }
}
