// Scenes 0-2: the intro (the managers kept for the whole run, the logo fade, the splash timer), the loading
// screen (its bar) and the main menu (title page, level browser with the challenge panel, options, black cover).
using UnityEngine;

public static partial class Scenes
{
    static void Intro()
    {
        Add<ES2Init>("ES2");
        var managers = Kept("GameManager");
        var levels = managers.AddComponent<LevelManager>();
        levels.LevelStartOffset = 3; levels.numOfNonLevels = 4; levels.levelTopOffset = 1;
        managers.AddComponent<GameEffectsManager>();
        managers.AddComponent<LevelPreLoader>();

        // Track 0 is the menu's, tracks 1-3 the levels'.
        var music = Kept("MusicPlayer");
        music.AddComponent<AudioSource>();
        var player = music.AddComponent<MusicPlayer>();
        player.tracks = new[] { Clip("menuTrack", 120f), Clip("levelTrack1", 120f), Clip("levelTrack2", 120f), Clip("levelTrack3", 120f) };
        player.trackLevelIDS = new[] { 1, 2, 3 };
        player.MenuVolume = 0.5f; player.playVolume = 0.35f;

        // MenuFX sounds: 0 select, 1 close, 2 slide, 3 button, 4 challenge landed.
        var fx = Kept("MenuFX");
        fx.AddComponent<AudioSource>();
        fx.AddComponent<MenuFX>().clips = new[] { Clip("select", 0.2f), Clip("close", 0.2f), Clip("slide", 0.2f), Clip("button", 0.2f), Clip("landed", 0.5f) };

        Tex("Logo", null, 0.5f, 0.5f, 0.5f, 0.4f);
        var cover = Tex("LogoFade", null, 0.5f, 0.5f, 1f, 1f);
        cover.color = Color.black;
        cover.gameObject.AddComponent<FadeIn>().fadeInTime = 1.5f;
        var splash = Add<SplashSceneManager>("Splash");
        splash.levelToLoad = "mainMenu";
        splash.splashTime = 3f;
    }

    // A root object kept through loads, tagged by its name so a second copy is dropped.
    static GameObject Kept(string name)
    {
        var go = Obj(name);
        go.tag = name;
        go.AddComponent<DontDestroyOnLoad>();
        go.AddComponent<SingletonDuplicateFix>();
        return go;
    }

    static void LoadingScreen()
    {
        Add<LoadMainAtuo>("AutoLoad");
        Tex("LoadingBackground", null, 0.5f, 0.5f, 1f, 1f).color = Color.black;
        Txt("LoadingText", null, 0.5f, 0.3f, "Loading...");
        Tex("LoadingBar", null, 0.5f, 0.2f, 0f, 0.03f).gameObject.AddComponent<LoadingBar>();
    }

    static void MainMenu()
    {
        Add<LoadMainAtuo>("AutoLoad");
        MenuStage();
        GameObject title = Obj("TitlePage"), options = Obj("OptionsPage");
        TitlePage(title, options);
        OptionsPage(options, title);
        options.SetActive(false);
        var levels = LevelBrowser();
        var black = Tex("BlackCover", null, 0.5f, 0.5f, 1f, 1f);
        black.color = Color.black;
        // Last, so the pages' scripts start before it switches them.
        var manager = Add<MainMenuManager>("MenuManager");
        manager.titlePage = title;
        manager.levelSelect = levels;
        manager.blackCover = black.gameObject;
        manager.painterLevelNum = 6;
    }

    // The 3D stage behind the pages: the camera flies to the level view (key A) and back (S), the
    // selector following; the menu bike sways.
    static void MenuStage()
    {
        var cam = Add<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        var titleView = Obj("TitleView").transform;
        titleView.position = new Vector3(0f, 1f, -10f);
        var levelView = Obj("LevelView").transform;
        levelView.position = new Vector3(8f, 1.5f, -6f);
        levelView.eulerAngles = new Vector3(10f, 40f, 0f);
        cam.transform.position = titleView.position;
        var flight = cam.gameObject.AddComponent<MenuPosManager>();
        flight.cameraTrans = cam.transform;
        flight.menuTranforms = new[] { levelView, titleView };
        Add<selectorFlyer>("Selector").levelSelectTrans = levelView;
        var bike = Obj("MenuBike");
        var sway = bike.AddComponent<Ossiclate>();
        sway.YAmplitude = 0.2f; sway.YSpeed = 1.5f; sway.XAmplitude = 0.1f; sway.XSpeed = 0.7f; sway.XPhase = 1f;
        var turn = bike.AddComponent<OsscilateRot>();
        turn.yAmp = 25f; turn.ySpeed = 0.5f; turn.zAmp = 3f; turn.zSpeed = 1.3f;
    }
}
