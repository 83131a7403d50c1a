/*
 * Builds the menu scene in code. Load hands Host.LoadScene a callback that first registers the
 * prefabs, then creates the cameras and the game root with its library data and tips. It then
 * builds the map with its title and map screens, and the hidden Library, Statistics, Credits and
 * Shop screens, and wires them into GUI_MainScene. Small helpers create objects under a parent at
 * a local position; prefab either registers an object under a resource path or passes it to
 * Host.MakePrefab. main must be set before library and statistics run, since their Back buttons
 * target it, and towerList must be filled before library reads it.
 */
using System;
using UnityEngine;

// The menu scene and the prefabs it loads, as Unity would read them from the scene and prefab files.
public static class MenuScene
{
    /// <summary>
    /// Resource paths linking the prefabs registered in prefabs() with their users: word is each
    /// parser's textGO, portraits each enemy's portraitPref, and tipImages the gold tip's imgPref.
    /// </summary>
    const string word = "GUI/Text/Word", portraits = "GUI/Portraits/Enemies", tipImages = "GUI/Tips/Images";
    /// <summary>
    /// Order matters: towers() uses the index as the TowerType and to choose the tower class, and
    /// the avatar circle and icon animations follow the same order.
    /// </summary>
    static readonly string[] kinds = { "Archer", "IceMage", "PoisonMage", "Demonessa" };
    /// <summary>
    /// Set in Load right after prefabs() and before library and statistics, which pass it as the
    /// target of their Back buttons.
    /// </summary>
    static GUI_MainScene main;

    /// <summary>
    /// Keys such as "[GUI/Back]" go through the game's localization.
    /// </summary>
    static string L(string key) => TheGame.localization.getLocalizedString(key);

    /// <summary>
    /// The parent is attached before localPosition is set, so x and y are relative to it; z is
    /// always 0.
    /// </summary>
    static GameObject make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each component gets its own new object named name.
    /// </summary>
    static T add<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component => make(name, parent, x, y).AddComponent<T>();

    static SpriteText text(string name, GameObject parent, string key, float x = 0, float y = 0)
    {
        SpriteText t = add<SpriteText>(name, parent, x, y);
        t.Text = L(key);
        return t;
    }

    /// <summary>
    /// A click calls method by name on script; script and method may be null, as for the avatar and
    /// ExitSceneButton buttons. A label puts a SpriteText on the button itself, so the screen dump
    /// lists the label under the button's path.
    /// </summary>
    static UIButton button(string name, GameObject parent, MonoBehaviour script, string method, string label = null, float x = 0, float y = 0)
    {
        UIButton b = add<UIButton>(name, parent, x, y);
        b.scriptWithMethodToInvoke = script;
        b.methodToInvoke = method;
        if (label != null) b.gameObject.AddComponent<SpriteText>().Text = L(label);
        return b;
    }

    /// <summary>
    /// One UVAnimation per name, with only the name set; its index in anims is its index in
    /// animations.
    /// </summary>
    static PackedSprite sprite(string name, GameObject parent, params string[] anims)
    {
        PackedSprite s = add<PackedSprite>(name, parent);
        s.animations = Array.ConvertAll(anims, a => new UVAnimation { name = a });
        return s;
    }

    /// <summary>
    /// Three child sprites Left, Center and Right; the width goes to both defaultWidth and width,
    /// and the height is fixed at 40.
    /// </summary>
    static T panel<T>(string name, GameObject parent, float width, string label = null) where T : GUI_NinePath_Panel
    {
        T p = add<T>(name, parent);
        foreach (string part in new[] { "Left", "Center", "Right" }) sprite(part, p.gameObject);
        if (label != null) p.gameObject.AddComponent<SpriteText>().Text = L(label);
        p.defaultWidth = width;
        p.width = width;
        p.height = 40;
        return p;
    }

    /// <summary>
    /// Words appear under a child named output ("Text" unless given), which the screen dump treats
    /// as an output object and joins into lines.
    /// </summary>
    static T parser<T>(string name, GameObject parent, float width, string output = "Text") where T : HintParser
    {
        T p = add<T>(name, parent);
        p.outputObject = make(output, p.gameObject);
        p.curTextFormat.textGO = word;
        p.width = width;
        return p;
    }

    /// <summary>
    /// A null path passes the object to Host.MakePrefab for prefabs held in fields; otherwise it is
    /// registered under path, which Resources.Load callers such as Dialog_Message and Achievements
    /// use. Returning root lets calls chain.
    /// </summary>
    static GameObject prefab(string path, GameObject root)
    {
        if (path == null) Host.MakePrefab(root);
        else Host.RegisterPrefab(path, root);
        return root;
    }

    // A dialog prefab: Title, Text and the named buttons ("Name:method").
    static GameObject dialog<T>(string path, params string[] buttons) where T : MonoBehaviour
    {
        // The root takes the last path segment as its name, e.g.
        // "GUI/Dialogs/Menu_Pause(MainMenu)" gives "Menu_Pause(MainMenu)".
        GameObject root = make(path.Substring(path.LastIndexOf('/') + 1));
        T d = root.AddComponent<T>();
        // Dialog_Message looks these children up by the names Title and Text.
        text("Title", root, "", 0, 100);
        text("Text", root, "", 0, 50);
        // "YesButton:onYesClick" makes a button YesButton that calls onYesClick on the dialog
        // component, labelled "[GUI/YesButton]"; every button sits at (0, -100).
        foreach (string b in buttons) button(b.Split(':')[0], root, d, b.Split(':')[1], "[GUI/" + b.Split(':')[0] + "]", 0, -100);
        return prefab(path, root);
    }

    static void tab(string name, GameObject parent, string label, float x)
    {
        // A tab sits at y 200 and holds a clickable ActiveButton and a DisabledButton panel, both
        // 120 wide with the same label.
        GameObject t = make(name, parent, x, 200);
        panel<GUI_NinePath_Button>("ActiveButton", t, 120, label);
        panel<GUI_NinePath_Panel>("DisabledButton", t, 120, label);
    }

    // A library avatar: Avatar (renderer), Button, Circle, Inner, Icon sprites and the Selection mark.
    static GameObject avatar(string name, GameObject parent, string method)
    {
        GUI_AvatarSelector s = add<GUI_AvatarSelector>(name, parent);
        s.avatar = make("Avatar", s.gameObject);
        s.avatar.AddComponent<Renderer>();
        s.button = button("Button", s.gameObject, null, method);
        s.circle = sprite("Circle", s.gameObject, Array.ConvertAll(kinds, k => k + "Color"));
        s.inner = sprite("Inner", s.gameObject);
        s.icon = sprite("Icon", s.gameObject, Array.ConvertAll(kinds, k => k + "Icon"));
        // Grows the icon's four kind animations to five, adding "Unknown" at index 4.
        Array.Resize(ref s.icon.animations, 5);
        s.icon.animations[4] = new UVAnimation { name = "Unknown" };
        // The selection mark starts inactive.
        make("Selection", s.gameObject, 0, 0, false);
        return s.gameObject;
    }

    /// <summary>
    /// Returned as a prefab held by reference, not by path.
    /// </summary>
    static GameObject enemy(string name, int health, int damage, float speed, int reward, float phys, float mag)
    {
        EnemyBase e = make(name).AddComponent<EnemyBase>();
        e.portraitPref = portraits;
        e.originalHealth = e.health = health;
        e.damage = damage;
        // Integer halving, e.g. Troll damage 25 gives ranged 12.
        e.rangedDamage = damage / 2;
        // Only health above 1000 gives power 5; of the enemies built in Load, only Dragon (3000)
        // qualifies.
        e.power = health > 1000 ? 5 : 1;
        e.reward = reward;
        e.speed = speed;
        e.physicalResistance = phys;
        e.magicResistance = mag;
        return prefab(null, e.gameObject);
    }

    static GameObject unit(string name, int health, int damage)
    {
        AlliedUnit u = make(name).AddComponent<AlliedUnit>();
        u.originalHealth = u.health = health;
        u.damage = damage;
        // Same halving as enemies, e.g. Footman 6 gives 3.
        u.rangedDamage = damage / 2;
        return prefab(null, u.gameObject);
    }

    // Twelve towers: each kind's three levels, lvl1 upgrading to lvl2 to lvl3.
    static GameObject[] towers()
    {
        GameObject[] result = new GameObject[12];
        // Built from index 11 down, so result[i + 1], the next level of the same kind, already
        // exists when levels 1 and 2 are made; level 3 reads nothing, so no index crosses kinds or
        // runs past the end.
        for (int i = 11; i >= 0; i--)
        {
            // E.g. i = 7 gives k = 2 (PoisonMage) and lvl = 2.
            int k = i / 3, lvl = i % 3 + 1;
            GameObject go = make(kinds[k] + "_lvl" + lvl);
            // The layer_0 child moves with the level: x is 2 * lvl and z is 10 + lvl.
            make("layer_0", go).transform.localPosition = new Vector3(2 * lvl, 0, 10 + lvl);
            TowerBase t = k == 0 ? go.AddComponent<TowerBase>() : k == 1 ? go.AddComponent<IceMageTower>() : k == 2 ? go.AddComponent<PoisonMageTower>() : go.AddComponent<DemonessTower>();
            t.towerType = (TowerBase.TowerType)k;
            // For i = 7: Damage (6 + 8) * 2 = 28, ReloadTime 1 + 2 + 0.5 = 3.5, Cost 70 + 20 + 40
            // = 130.
            t.Damage = (6 + 4 * k) * lvl;
            t.ReloadTime = 1 + k + 0.5f * (3 - lvl);
            t.Cost = 70 + 10 * k + 40 * (lvl - 1);
            if (t is IceMageTower ice) { ice.icePercent = 0.25f * lvl; ice.iceDuration = 1 + lvl; }
            if (t is PoisonMageTower poison) { poison.poisonDamage = 2 * lvl; poison.poisonDuration = 2 + lvl; }
            // At lvl 3: buffedTime 5, abilityPower about 0.3, slowdownMod 1 - 0.75 = 0.25.
            if (t is DemonessTower demon) { demon.buffedTime = 2 + lvl; demon.abilityPower = 0.1f * lvl; demon.slowdownMod = 1 - 0.25f * lvl; }
            BuildOrder b = go.AddComponent<BuildOrder>();
            b.circleType = b.buttonIcon = kinds[k];
            // Level 3 towers get an empty array, so they offer no further upgrade.
            b.towersToBuild = lvl == 3 ? new GameObject[0] : new[] { result[i + 1] };
            // The result holds Archer levels 1 to 3 first, then IceMage, PoisonMage and Demonessa.
            result[i] = prefab(null, go);
        }
        return result;
    }

    static void prefabs()
    {
        // The word template that every parser's textGO names.
        prefab(word, make("Word").AddComponent<SpriteText>().gameObject);
        string[] enemies = { "Orc", "Goblin", "Wolf", "Troll", "Dragon" };
        string[] anims = new string[10];
        // Indices 0 to 4 hold the enemy names and 5 to 9 their "_small" forms, e.g. index 7 is
        // "Wolf_small".
        for (int i = 0; i < 5; i++) { anims[i] = enemies[i]; anims[i + 5] = enemies[i] + "_small"; }
        prefab(portraits, sprite("Portrait", null, anims).gameObject);
        prefab(tipImages, sprite("TipImage", null, "Tip_Gold").gameObject);
        GameObject icon = make("AchievementIcon");
        // One animation per achievement ident on the icon's only child, which setAchievementIcon
        // reads through GetChild(0) and plays by ident.
        sprite("Sprite", icon, Achievements.instance.ToList().ConvertAll(a => a.ident).ToArray());
        prefab("GUI/AchievementIcon", icon);
        // These prefab roots are saved inactive.
        dialog<Window_Mission>("GUI/Dialogs/Menu_Mission_New", "CloseButton:close").SetActive(false);
        dialog<Window_Mission_Intro>("GUI/Dialogs/Menu_Mission_Video", "CloseButton:close").transform.Find("Text").GetComponent<SpriteText>().Text = L("[GUI/Intro]");
        GameObject pause = dialog<Menu_Pause>("GUI/Dialogs/Menu_Pause(MainMenu)", "CloseButton:close");
        pause.transform.Find("Title").GetComponent<SpriteText>().Text = L("[GUI/Options]");
        pause.SetActive(false);
        GameObject profiles = dialog<Window_Profiles>("GUI/Dialogs/Window_Profiles", "CloseButton:close", "PlayButton:onPlayClick");
        profiles.transform.Find("Title").GetComponent<SpriteText>().Text = L("[GUI/Profiles]");
        profiles.transform.Find("Text").GetComponent<SpriteText>().Text = L("[GUI/NewProfile]");
        // All three buttons exist in the prefab; OpenNewDialog shows only those of the chosen
        // mode.
        dialog<Dialog_Message>("GUI/Dialogs/Dialog_Message", "CloseButton:close", "YesButton:onYesClick", "CancelButton:close");
        GameObject skt = make("SkillTree");
        skt.AddComponent<GUI_SKTDialog>();
        text("Title", skt, "[GUI/Skilltree]", 0, 300);
        text("Points", skt, "[GUI/SkillPoints]", 0, 250);
        // In the skill tree, the exit button sits under a "GUI" child; in the leaderboard below,
        // it sits directly under the root.
        button("ExitSceneButton", make("GUI", skt), null, null, "[GUI/Back]", 0, -300);
        prefab("GUI/Dialogs/SkillTree", skt);
        GameObject board = make("Leaderboard");
        board.AddComponent<GUI_LeaderboardDialog>();
        text("Title", board, "", 0, 300);
        text("Empty", board, "[GUI/NoLeaders]");
        button("ExitSceneButton", board, null, null, "[GUI/Back]", 0, -300);
        prefab("GUI/Dialogs/Leaderboard", board);
    }

    static void library(GameObject lib, Tips tips)
    {
        LibraryController c = lib.AddComponent<LibraryController>();
        lib.AddComponent<MaterialLoader>().materialPaths = new[] { "Materials/Library" };
        text("Title", lib, "[GUI/Library]", 0, 300);
        // Back returns through main.Play.
        button("Back", lib, main, "Play", "[GUI/Back]", 0, -300);
        tab("EnemiesButton", lib, "[GUI/Enemies]", -150);
        tab("TowersButton", lib, "[GUI/Towers]", 0);
        tab("HintsButton", lib, "[GUI/Hints]", 150);
        // Found by name, so these strings must match the tab names made just above.
        c.enemiesButton = lib.transform.Find("EnemiesButton").gameObject;
        c.towersButton = lib.transform.Find("TowersButton").gameObject;
        c.hintsButton = lib.transform.Find("HintsButton").gameObject;
        // Enemies page: a grid of avatars and the chosen one's description.
        c.enemies = make("Enemies", lib);
        GUI_EnemiesList el = c.enemies.AddComponent<GUI_EnemiesList>();
        // The visible area is 300 by 400.
        add<UIScrollList>("EnemiesListScroll", c.enemies, -200, 0).viewableArea = new Vector2(300, 400);
        sprite("HidePanelTop", c.enemies);
        sprite("HidePanelBottom", c.enemies);
        el.enemyDescriptionObject = parser<GUI_TipsParser>("Description", c.enemies, 250);
        el.enemyDescriptionObject.transform.localPosition = new Vector3(150, 0, 0);
        make("AvatarBrd", el.enemyDescriptionObject.gameObject, 0, 100);
        // The avatar is made without a parent and kept only as a prefab; its button calls
        // selectorClick with no script set.
        el.smallAvatarGO = prefab(null, avatar("EnemyAvatar", null, "selectorClick"));
        // Towers page: the upgrade trees and the chosen tree's three levels.
        c.towers = make("Towers", lib, 0, 0, false);
        GUI_TowersList tl = add<GUI_TowersList>("TowersList", c.towers, -200, 0);
        tl.scrollList = add<UIScrollList>("TowersScroll", tl.gameObject);
        tl.towerDescrGO = make("TowersDescription", c.towers, 150, 0);
        GameObject title = text("Title", tl.towerDescrGO, "", 0, 150).gameObject;
        title.AddComponent<LocalText>();
        // The three level parsers stack at y 50, -50 and -150.
        for (int i = 1; i <= 3; i++)
        {
            GUI_TowerHintParser h = parser<GUI_TowerHintParser>("TowerDescription_lvl" + i, tl.towerDescrGO, 160);
            h.transform.localPosition = new Vector3(0, 150 - 100 * i, 0);
            panel<GUI_NinePath_Panel>("Back", h.gameObject, 220);
            // One animation per tower prefab name, e.g. "IceMage_lvl2"; towerList must already be
            // filled.
            sprite("GhostTower", h.gameObject, Array.ConvertAll(towerList, t => t.name));
        }
        GameObject tree = make("TowersTree");
        // The four avatars sit at x 80, 160, 240 and 320.
        for (int i = 1; i <= 4; i++) avatar("TowerAvatar" + i, tree, "iconClick").transform.localPosition = new Vector3(80 * i, 0, 0);
        tl.towersTree = prefab(null, tree);
        // Tips page.
        c.hints = make("Hints", lib, 0, 0, false);
        GUI_HintsList hl = c.hints.AddComponent<GUI_HintsList>();
        hl.tipsList = tips;
        hl.scroll = add<UIScrollList>("HintsScroll", c.hints);
        // A prefab that holds one tip, with its own parser.
        GUI_TipsParser tip = parser<GUI_TipsParser>("TipParser", null, 300);
        make("AvatarBrd", tip.gameObject, -100, 0);
        hl.tipParserObj = prefab(null, tip.gameObject);
    }

    static void statistics(GameObject stat)
    {
        GUI_StatAchievController c = stat.AddComponent<GUI_StatAchievController>();
        stat.AddComponent<MaterialLoader>().materialPaths = new[] { "Materials/Statistics" };
        text("Title", stat, "[GUI/Achievements]", 0, 300);
        button("Back", stat, main, "Play", "[GUI/Back]", 0, -300);
        tab("AchieveButton", stat, "[GUI/Achievements]", -100);
        tab("StatisticButton", stat, "[GUI/Statistics]", 100);
        c.achieveButton = stat.transform.Find("AchieveButton").gameObject;
        c.statisticButton = stat.transform.Find("StatisticButton").gameObject;
        // Achievements page: lines of two columns.
        c.achieveWindow = make("Achievements", stat);
        GUI_AchieveController ac = c.achieveWindow.AddComponent<GUI_AchieveController>();
        ac.statScroll = add<UIScrollList>("AchieveScroll", c.achieveWindow);
        // A material with only its name set.
        ac.desaturationMaterial = new Material { name = "Desaturation" };
        GameObject line = make("AchieveLine");
        foreach (string col in new[] { "FirstColumn", "SecondColumn" })
        {
            // Each column is a parser of width 0 whose words go under a child named "Description".
            HintParser h = parser<HintParser>(col, line, 0, "Description");
            text("Title", h.gameObject, "", 60, 20);
            make("Icon", h.gameObject);
            GUI_NinePath_Panel back = panel<GUI_NinePath_Panel>("ProgressBar_Back", h.gameObject, 200);
            // The progress text sits under the Right part of the back bar.
            text("Progress", back.transform.Find("Right").gameObject, "");
            panel<GUI_NinePath_Panel>("ProgressBar_Fill", h.gameObject, 8);
        }
        sprite("BackLines_Achieve", line);
        ac.achieveLineGO = prefab(null, line);
        // Statistics page: titles and rows of two stats.
        c.statWindow = make("Statistic", stat, 0, 0, false);
        GUI_StatController sc = c.statWindow.AddComponent<GUI_StatController>();
        GUI_StatParser sp = c.statWindow.AddComponent<GUI_StatParser>();
        sp.curTextFormat.textGO = word;
        sp.width = 200;
        sc.scroll = add<UIScrollList>("StatScroll", c.statWindow);
        // Eight entries; Economy and Battle become titles and the other six become stats.
        sc.statStrings = Array.ConvertAll("Economy Gold Souls Stars Battle Kills Time Built".Split(' '), s => new GUI_StatController.StatisticOutput
        {
            text = s,
            type = s == "Economy" || s == "Battle" ? GUI_StatController.StatisticOutput.OutputType.Title : GUI_StatController.StatisticOutput.OutputType.Stat
        });
        GameObject titleGO = make("StatTitle");
        titleGO.AddComponent<SpriteText>();
        titleGO.AddComponent<LocalText>();
        sc.titleGO = prefab(null, titleGO);
        GameObject row = make("StatRow");
        foreach (string col in new[] { "LeftCollumn", "RightCollumn" })
        {
            GameObject g = make(col, row);
            make("Name", g);
            make("Data", g, 0, -20);
        }
        sc.rowGO = prefab(null, row);
    }

    /// <summary>
    /// Filled in Load before library() reads it for the GhostTower animations.
    /// </summary>
    static GameObject[] towerList;

    public static void Load()
    {
        Host.LoadScene(() =>
        {
            prefabs();
            GameObject common = make("Common");
            main = common.AddComponent<GUI_MainScene>();
            add<Camera>("GUI_Camera", null).orthographicSize = 384;
            GameObject cam = make("Main Camera");
            // The MainCamera tag is what lets Unity's Camera.main find this camera.
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<InputController>();
            // The game root with the objects library.
            GameObject game = make("TheGame");
            game.AddComponent<TheGame>();
            GameObjectsLibrary lib = game.AddComponent<GameObjectsLibrary>();
            // Arguments in order: name, health, damage, speed, reward, physical resistance, magic
            // resistance.
            lib.enemies = new[] { enemy("Orc", 120, 8, 1.0f, 10, 0.2f, 0), enemy("Goblin", 60, 4, 1.5f, 5, 0, 0.2f), enemy("Wolf", 80, 6, 2.0f, 7, 0, 0),
                enemy("Troll", 600, 25, 0.6f, 40, 0.5f, 0.3f), enemy("Dragon", 3000, 60, 0.8f, 200, 0.8f, 0.8f) };
            lib.towers = towerList = towers();
            lib.units = new[] { unit("Footman", 100, 6), unit("Paladin", 180, 12) };
            // Level_1_1 is open by default; Level_1_2 is not and has difficulty 1.5.
            lib.levels = new[] { new GameObjectsLibrary.LevelMeta { levelName = "Level_1_1", openByDefault = true, regionName = "Region_1", originalDifficult = 1 },
                new GameObjectsLibrary.LevelMeta { levelName = "Level_1_2", regionName = "Region_1", originalDifficult = 1.5f } };
            lib.regions = new[] { new GameObjectsLibrary.RegionMeta { regionName = "Region_1", starsToUnlock = 0, openByDefault = true } };
            Tips tips = add<Tips>("Tips", null);
            // Only Tip_Gold has an image prefab; Tip_Skills is not shown in the library.
            tips.tips = new[] { new Tips.Tip { tipName = "Tip_Gold", showInLibrary = true, imgPref = tipImages },
                new Tips.Tip { tipName = "Tip_Upgrade", showInLibrary = true }, new Tips.Tip { tipName = "Tip_Skills" } };
            // The title screen, the map and the social buttons.
            GameObject map = make("Map");
            map.AddComponent<GUI_MainMapController>();
            GameObject title = make("MainScreen", map);
            text("Logo", title, "[GUI/GameTitle]", 0, 200);
            button("StartButton", title, main, "StartClick", "[GUI/Start]");
            button("ExitButton", title, main, "Exit", "[GUI/Exit]", 0, -60);
            GameObject mapScreen = make("MapScreen", map);
            foreach (string level in new[] { "Level_1_1", "Level_1_2" })
            {
                // The two level markers sit at x -200 and 100.
                GameObject l = make(level, mapScreen, level == "Level_1_1" ? -200 : 100, 0);
                text("Label", l, "[" + level + "/Name]");
                button("Briefing", l, main, "OpenBriefing", "[GUI/Briefing]", 0, -30);
            }
            // The popup hangs 50 above Level_1_2, and its words go under a child named "Words".
            GUI_PopupParser popup = parser<GUI_PopupParser>("Text", make("Popup", mapScreen.transform.Find("Level_1_2").gameObject, 0, 50), 150, "Words");
            popup.setString("[Popup/Level_1_2]");
            main.hint = parser<GUI_TowerHintParser>("Hint", mapScreen, 200);
            main.hint.setString("[Hint/Level]");
            // The level hint stays hidden until it is opened.
            main.hint.gameObject.SetActive(false);
            GameObject gui = make("GUI", mapScreen);
            string[] menu = { "Library:Library", "Achievements:ShowAchievements", "Skilltree:Skilltree", "Leaderboard:Leaderboard", "Shop:Shop", "Options:Options",
                "Credits:Credits", "VideoIntro:VideoIntro", "LevelHint:OpenLevelHint", "HideHint:HideHintClick", "MainMenu:ActivateMainScreen" };
            // The buttons are spaced 60 apart from x -330, so the eleventh sits at 270, all at y
            // -340; each is labelled "[GUI/" + name + "]".
            for (int i = 0; i < menu.Length; i++) button(menu[i].Split(':')[0], gui, main, menu[i].Split(':')[1], "[GUI/" + menu[i].Split(':')[0] + "]", 60 * i - 330, -340);
            GameObject social = make("SocialGUI", map, 400, -300);
            string[] socials = { "SocialGC:onGameCenter", "SociaGPGS:onGooglePlay", "SociaGPGSAchieve:onGooglePlayAchievements", "FBLogin:onFacebookGroup",
                "FBGroup:onFacebookGroup", "FBLike:onFacebookLike", "Twitter:OpenTwitter" };
            // The social buttons stack upward, 40 apart.
            for (int i = 0; i < socials.Length; i++) button(socials[i].Split(':')[0], social, main, socials[i].Split(':')[1], "[GUI/" + socials[i].Split(':')[0] + "]", 0, 40 * i);
            // The other screens, hidden until opened.
            GameObject libObjs = make("Library", null, 0, 0, false);
            library(libObjs, tips);
            GameObject statObjs = make("Statistics", null, 0, 0, false);
            statistics(statObjs);
            GameObject credits = make("Credits", null, 0, 0, false);
            text("Title", credits, "[GUI/Credits]", 0, 300);
            for (int i = 1; i <= 3; i++) text("Line" + i, credits, "[Credits/Line" + i + "]", 0, 200 - 40 * i);
            button("Back", credits, main, "Map", "[GUI/Back]", 0, -300);
            GameObject shop = make("Shop", null, 0, 0, false);
            shop.AddComponent<GUI_InGameShop>();
            text("Title", shop, "[GUI/Shop]", 0, 300);
            button("Back", shop, main, "Play", "[GUI/Back]", 0, -300);
            // The map is both the map screen and the default screen.
            main.mapObjs = main.defaultObj = map;
            main.libObjs = libObjs;
            main.statObjs = statObjs;
            main.creditsObjs = credits;
            main.mapShopObjs = shop;
        });
    }
}
