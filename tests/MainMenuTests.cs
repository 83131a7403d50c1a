/*
 * Drives the menu scene through the test host by clicking objects by path and pressing Escape.
 * Checks the label text from Commands.ScreenText, the fader alpha, whether the map's
 * InputController takes input, and what the scripts print to the console. Each test starts from
 * TestScene.Load or Reset, so the saved statistics JSON decides which profile exists. Fades,
 * screen changes and dialogs finish only after game time passes, so every click is followed by
 * simulated frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Hero is the last profile, so Start goes straight to the map. Its single orc kill is what a
    /// synced sign-in reports as the FirstBlood achievement.
    /// </summary>
    const string Hero = "{\"sharedData\":{\"lastProfileName\":\"Hero\"},\"profiles\":{\"Hero\":{\"counters\":{\"Kill_Orc\":1}}}}";
    static string Scr => Commands.ScreenText();
    static bool In => Camera.main.GetComponent<InputController>().isInput;
    /// <summary>
    /// Searches every object by name, unlike GameObject.Find, which in Unity returns only active
    /// objects. This is how the tests read activeSelf on hidden dialogs and buttons.
    /// </summary>
    static GameObject G(string name) => Host.AllObjects().First(g => g.name == name);
    /// <summary>
    /// Clicks, then advances t seconds of frames. The default 0.2 s is enough for a plain dialog;
    /// callers pass longer times where a fade must finish.
    /// </summary>
    static void C(string path, float t = 0.2f) { Host.Click(GameObject.Find(path)); Host.RunFrames(t); }
    static void B(float t = 0.2f) { Host.PressKey(KeyCode.Escape); Host.RunFrames(t); }
    /// <summary>
    /// Loads the menu with the given statistics and presses Start; with a known last profile this
    /// ends on the map screen.
    /// </summary>
    static void Map(string json = Hero) { TestScene.Load(json); C("Map/MainScreen/StartButton"); }
    static string Log(Action a)
    {
        // The previous writer is restored in finally, so an action that throws still leaves
        // console output working for later tests.
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try { a(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    // Start: fade in, hidden dialogs, social buttons by connection (synced when signed in), title screen.
    [Fact]
    public void Start()
    {
        TestScene.Reset();
        MenuScene.Load();
        Host.RunFrame();
        // One frame after load the screen is still nearly black; three seconds later the fade-in
        // has reached alpha 0.
        Assert.True(Fader.instance.alpha > 0.9f);
        Host.RunFrames(3);
        Assert.Equal(0, Fader.instance.alpha);
        Assert.False(G("SkillTree(Clone)").activeSelf || G("Leaderboard(Clone)").activeSelf || G("SocialGC").activeSelf || G("SociaGPGSAchieve").activeSelf);
        Assert.True(G("SociaGPGS").activeSelf);
        Assert.Contains("Map/MainScreen/StartButton: Start", Scr);
        Assert.DoesNotContain("Map/MapScreen/GUI", Scr);
        string log = Log(() =>
        {
            // Inserts the connected flag into sharedData ahead of lastProfileName and signs in
            // before the scene loads. The buttons therefore start in their signed-in state, and
            // the Hero kill is reported.
            TestScene.Reset(Hero.Replace("{\"last", "{\"isGameCenterConnected\":true,\"last"));
            TheGame.gameService.signIn();
            MenuScene.Load();
            Host.RunFrames(3);
        });
        Assert.True(G("SociaGPGSAchieve").activeSelf && !G("SociaGPGS").activeSelf);
        Assert.Contains("ReportAchievement: FirstBlood", log);
    }

    // Each screen opens after the fade to black with the map closed; back or its exit button returns to the map.
    [Fact]
    public void NavigationFadesToEachScreenAndBack()
    {
        Map();
        // Checks one screen change. 1.5 s after opening, the fader is fully black and the title is
        // not yet shown; 0.6 s later the screen is up and the map is gone. Escape, or the given
        // exit button, then returns to the map within 2.1 s.
        void go(Action open, string title, string back = null)
        {
            open();
            Host.RunFrames(1.5f);
            Assert.True(Fader.instance.alpha == 1 && !Scr.Contains(title));
            Host.RunFrames(0.6f);
            Assert.Contains(title, Scr);
            Assert.DoesNotContain("Map/", Scr);
            if (back == null) B(2.1f); else C(back, 2.1f);
            Assert.Contains("Map/MapScreen/GUI/Library: Library", Scr);
            Assert.DoesNotContain(title, Scr);
        }
        Action btn(string b) => () => Host.Click(GameObject.Find("Map/MapScreen/GUI/" + b));
        go(btn("Library"), "Library/Title: Library");
        go(btn("Achievements"), "Statistics/Title: Achievements");
        go(btn("Skilltree"), "SkillTree(Clone)/Title: Skill tree");
        go(btn("Skilltree"), "SkillTree(Clone)/Title: Skill tree", "SkillTree(Clone)/GUI/ExitSceneButton");
        // Opening the leaderboard for a level shows that level's name as the title instead of the
        // general one.
        go(() => GUI_MainScene.instance.LeaderboardForLevel("Level_1_2"), "Leaderboard(Clone)/Title: Old Mill");
        go(btn("Leaderboard"), "Leaderboard(Clone)/Title: Best defenders", "Leaderboard(Clone)/ExitSceneButton");
        go(btn("Credits"), "Credits/Line1: Code: the team", "Credits/Back");
        Host.RunFrames(1.5f);
        Assert.Equal(0, Fader.instance.alpha);
        B();
        Assert.Contains("Map/MainScreen/StartButton", Scr);
    }

    // No store: a message with map input off until closed; with a store ShopOnLevel opens the shop.
    [Fact]
    public void ShopUnavailableMessageAndShopOnLevel()
    {
        Map();
        C("Map/MapScreen/GUI/Shop");
        Assert.Contains("Dialog_Message(Clone)/Text: The store is not available.", Scr);
        Assert.False(In);
        C("Dialog_Message(Clone)/CloseButton");
        Assert.True(In);
        Assert.DoesNotContain("Dialog_Message", Scr);
        TheGame.store.setAvailable(true);
        GUI_MainScene.instance.ShopOnLevel("Level_1_1");
        // ShopOnLevel needs about 3.5 s of frames for the fade and for the shop to replace the
        // map, and going back needs the same.
        Host.RunFrames(3.5f);
        Assert.Contains("Shop/Title: Shop", Scr);
        Assert.DoesNotContain("Map/", Scr);
        B(3.5f);
        Assert.Contains("Map/MapScreen/GUI/Shop", Scr);
    }

    // Options, briefing, intro and hints; map input off while the pause or mission dialog is open.
    [Fact]
    public void DialogsAndHints()
    {
        Map();
        C("Map/MapScreen/GUI/Options");
        Assert.Contains("Menu_Pause(MainMenu)(Clone)/Title: Options", Scr);
        Assert.False(In);
        C("Menu_Pause(MainMenu)(Clone)/CloseButton");
        Assert.True(In && !Scr.Contains("Menu_Pause"));
        C("Map/MapScreen/GUI/LevelHint");
        Assert.Contains("Map/MapScreen/Hint/Text: Build towers along", Scr);
        C("Map/MapScreen/Level_1_2/Briefing");
        Assert.Contains("Map/Menu_Mission_New(Clone)/Text: Wolves run fast. Slow them!", Scr);
        Assert.False(In || Scr.Contains("Hint/Text"));
        C("Map/Menu_Mission_New(Clone)/CloseButton");
        Assert.True(In && !Scr.Contains("Menu_Mission_New"));
        C("Map/MapScreen/GUI/LevelHint");
        C("Map/MapScreen/GUI/HideHint");
        Assert.DoesNotContain("Hint/Text", Scr);
        for (int i = 0; i < 2; i++)
        {
            C("Map/MapScreen/GUI/VideoIntro");
            Assert.Contains("Map/Menu_Mission_Video(Clone)/Text: The orcs are coming...", Scr);
            C("Map/Menu_Mission_Video(Clone)/CloseButton");
            Assert.DoesNotContain("Menu_Mission_Video", Scr);
        }
    }

    // A saved profile goes to the map; none or an unknown one shows the profiles; the title screen saves and hides the popup.
    [Fact]
    public void StartClickAndActivateMainScreen()
    {
        Map();
        Assert.Contains("Map/MapScreen/GUI/Library", Scr);
        Assert.DoesNotContain("Window_Profiles", Scr);
        B();
        Assert.Contains("Map/MainScreen/StartButton", Scr);
        Map("{\"sharedData\":{\"lastProfileName\":\"Ghost\"}}");
        Assert.Contains("Window_Profiles(Clone)/Title: Profiles", Scr);
        C("Window_Profiles(Clone)/CloseButton");
        // With the profiles window closed, Escape on the title screen asks to quit. That dialog is
        // left open because the next Load starts a fresh scene.
        B();
        Assert.Contains("Dialog_Message(Clone)/Text: Quit the game?", Scr);
        // Loading with no JSON gives a folder without statistics, so nothing is written until the
        // title screen is reached again.
        string file = Path.Combine(TestScene.Load(), "statistics.json");
        C("Map/MainScreen/StartButton");
        C("Window_Profiles(Clone)/PlayButton");
        Assert.Contains("Map/MapScreen/Level_1_2/Popup/Text/Words: goblins!", Scr);
        Assert.False(File.Exists(file));
        C("Map/MapScreen/GUI/MainMenu");
        Assert.True(File.Exists(file));
        Assert.Contains("Map/MainScreen/StartButton", Scr);
        Assert.DoesNotContain("Popup", Scr);
    }

    // Exit asks; Cancel keeps the menu, Yes saves and quits.
    [Fact]
    public void ExitYesSavesAndQuitsCancelKeeps()
    {
        string file = Path.Combine(TestScene.Load(), "statistics.json");
        C("Map/MainScreen/ExitButton");
        Assert.Contains("Dialog_Message(Clone)/Text: Quit the game?", Scr);
        // The quit dialog offers only Yes and Cancel, with no close button.
        Assert.DoesNotContain("CloseButton", Scr);
        C("Dialog_Message(Clone)/CancelButton");
        Assert.False(Host.quit || File.Exists(file) || Scr.Contains("Dialog_Message"));
        B();
        Assert.Contains("Exit!", Log(() => C("Dialog_Message(Clone)/YesButton")));
        Assert.True(Host.quit && File.Exists(file));
    }

    // Social buttons: sign-in failure message, achievements synced then shown, Facebook login refresh, addresses opened.
    [Fact]
    public void SocialButtons()
    {
        TestScene.Load(Hero);
        Assert.Contains("ShowAchievements", Log(GUI_MainScene.instance.onGameCenter));
        C("Map/SocialGUI/SociaGPGS");
        Assert.Contains("Dialog_Message(Clone)/Text: Could not sign in.", Scr);
        C("Dialog_Message(Clone)/CloseButton");
        string log = Log(() => C("Map/SocialGUI/SociaGPGSAchieve"));
        // The pattern binds the report's position to i, so FirstBlood must be reported before
        // achievements are shown.
        Assert.True(log.IndexOf("ReportAchievement: FirstBlood") is >= 0 and var i && log.IndexOf("ShowAchievements") > i);
        // The login button is hidden by hand so the test can see the group button turn it back on.
        G("FBLogin").SetActive(false);
        C("Map/SocialGUI/FBGroup");
        Assert.True(G("FBLogin").activeSelf);
        log = Log(() => { C("Map/SocialGUI/FBLike"); C("Map/SocialGUI/Twitter"); });
        Assert.Contains("OpenURL: https://www.facebook.com/groups/example_group", log);
        Assert.Contains("OpenURL: https://twitter.com/example_account", log);
    }
}
