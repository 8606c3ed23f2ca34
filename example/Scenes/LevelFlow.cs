// A level's pause, help and finish menus, the finish line, the unlock notice and the loading effects; the
// extra scenes "boot" and "splash" that go on to the intro.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void LevelFlow(int number, GameObject hud)
    {
        Add<LoadMainAtuo>("AutoLoad");
        var fade = Tex("FadeScreen", null, 0.5f, 0.5f, 1f, 1f).gameObject.AddComponent<LoadLevelEffect>();
        fade.GetComponent<GUITexture>().color = Color.black;
        fade.fadeSpeed = fade.fadeSpeedOut = 2f;

        var finishLine = Add<BoxCollider>("FinishLine");
        finishLine.transform.position = new Vector3(0f, 1f, -900f);
        finishLine.size = new Vector3(20f, 10f, 1f);
        finishLine.isTrigger = true;
        finishLine.gameObject.AddComponent<TriggerFinsh>();

        var unlock = Obj("UnlockFade").AddComponent<challengeUnlockFade>();
        unlock.panel = Add<Image>("UnlockPanel", unlock.gameObject);
        unlock.text = Add<Text>("UnlockText", unlock.gameObject);
        unlock.text.text = "New challenges unlocked!";

        // The menus come before PauseControl so their scripts start before it hides them.
        var pause = PauseMenu();
        var help = HelpMenu();
        var finish = Obj("FinishMenu");
        Txt("FinishTitle", finish, 0.5f, 0.45f, "Level complete!");
        var buttons = finish.AddComponent<NextLevelButtonActive>();
        buttons.nextLevelObj = Button("NextLevelButton", finish, 0.85f, 0.3f).gameObject;
        buttons.nextLevelObj.AddComponent<OnTouchLoadNextLevel>();
        buttons.PRevLevelObj = Button("PrevLevelButton", finish, 0.15f, 0.3f).gameObject;
        buttons.PRevLevelObj.AddComponent<OnTouchLoadPrev>();
        Button("ReplayButton", finish, 0.5f, 0.3f).gameObject.AddComponent<RestartOnTouch>();

        var control = Add<PauseControl>("PauseControl");
        control.pauseMenu = pause;
        control.helpMenu = help;
        control.finishMenu = finish;
        control.difficultySelection = pause.GetComponentInChildren<SelectedDifficulty>();
        control.XOutButon = pause.transform.Find("ResumeButton").gameObject;
        control.hud = hud;
        control.menueButton = hud; // the HUD holds the menu buttons (pause, help, restart)
    }

    // The pause menu: the level's name, the difficulty tabs, five challenges per difficulty (each with a filler
    // shown when complete), the difficulty's completion stamp, resume, restart and main menu.
    static GameObject PauseMenu()
    {
        var menu = Obj("PauseMenu");
        Tex("PauseBackground", menu, 0.5f, 0.5f, 0.9f, 0.9f).color = new Color(0f, 0f, 0f, 0.6f);
        string[] names = { "Easy", "Medium", "Hard" };
        var picker = Add<SelectedDifficulty>("DifficultyButtons", menu);
        picker.difficulties = new TouchButtonLogic[3];
        picker.texts = new GUIText[3];
        for (int d = 0; d < 3; d++)
        {
            picker.difficulties[d] = Button(names[d] + "Button", picker.gameObject, 0.3f + 0.2f * d, 0.8f);
            picker.texts[d] = Txt(names[d] + "Label", picker.gameObject, 0.3f + 0.2f * d, 0.73f, names[d]);
        }
        picker.textDeadColor = Color.grey;
        picker.textSelectedColor = Color.white;

        var display = menu.AddComponent<PauseDisplay>();
        display.levelName = Add<Text>("PauseLevelName", menu);
        display.difficultiesParent = Obj("Difficulties", menu);
        display.diffucilties = new GameObject[3];
        for (int d = 0; d < 3; d++)
        {
            var group = display.diffucilties[d] = Obj(names[d], display.difficultiesParent);
            for (int i = 1; i <= 5; i++)
            {
                var filler = Obj("filler", Add<Text>("Challenge" + (d * 5 + i), group).gameObject);
                filler.AddComponent<RectTransform>();
                filler.AddComponent<Image>();
            }
        }
        display.completeStamp = Tex("CompleteStamp", menu, 0.85f, 0.55f, 0.1f, 0.1f).gameObject;

        Button("ResumeButton", menu, 0.9f, 0.88f).gameObject.AddComponent<XoutResume>();
        Button("ReloadButton", menu, 0.35f, 0.12f).gameObject.AddComponent<OnTouchReLoadLevel>();
        Button("MainMenuButton", menu, 0.65f, 0.12f).gameObject.AddComponent<ReturnToMainMenu>().pauseMenu = menu;
        return menu;
    }

    // The help menu: three pages flipped by the arrows, the first showing, and its close button.
    static GameObject HelpMenu()
    {
        var menu = Obj("HelpMenu");
        var pages = menu.AddComponent<HelpPageSelection>();
        pages.pages = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            pages.pages[i] = Tex("HelpPage" + (i + 1), menu, 0.5f, 0.5f, 0.7f, 0.7f).gameObject;
            pages.pages[i].SetActive(i == 0);
        }
        pages.leftArrow = Button("HelpLeft", menu, 0.07f, 0.5f);
        pages.rightArrow = Button("HelpRight", menu, 0.93f, 0.5f);
        Button("HelpClose", menu, 0.93f, 0.9f).gameObject.AddComponent<XoutHelp>();
        return menu;
    }

    // Extra scenes, started by name (loadedLevel -1 there): each loads the scene after its own, the intro,
    // "boot" on its first frame, "splash" once its logo has shown two seconds.
    static void Boot() { Add<LoadNextlLevel>("LoadNext"); }

    static void Splash()
    {
        Tex("SplashLogo", null, 0.5f, 0.5f, 0.5f, 0.4f);
        Add<loadNextLevelAfterTime>("LoadAfterTime").waitTime = 2f;
    }
}
