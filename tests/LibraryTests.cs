/*
 * Drives the library screen from the map through Commands click paths and back, then checks the
 * lines Commands.ScreenText reports and which objects are active. Each test first loads the scene
 * with a statistics JSON whose lists name the enemies, towers and tips already discovered; one
 * test also loads it at given screen sizes to change the grid.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LibraryTests
{
    /// <summary>
    /// Row is completed with a row index; Tree is completed with an avatar number from 1 to 4 in
    /// the cloned tower tree.
    /// </summary>
    const string Row = "Library/Enemies/EnemiesListScroll/Row_", Tree = "Library/Towers/TowersList/TowersScroll/TowersTree(Clone)/TowerAvatar";

    /// <summary>
    /// Written with single quotes, which become double quotes at the end; each argument is the
    /// inside of a JSON array, so an empty string means nothing discovered.
    /// </summary>
    static string Stats(string enemies, string towers, string tips) => ("{'sharedData':{'lastProfileName':'H'},'profiles':{'H':{'lists':{'Enemies':[" + enemies
        + "],'Towers':[" + towers + "],'Tips':[" + tips + "]}}}}").Replace('\'', '"');

    /// <summary>
    /// Searches every live object that is not a prefab, inactive ones included; First throws when
    /// no path matches, which fails the test.
    /// </summary>
    static GameObject F(string path) => Host.AllObjects().First(g => Commands.Path(g) == path);

    /// <summary>
    /// Goes from the main screen to the map and opens the library; a page name then clicks that
    /// tab's active button.
    /// </summary>
    static void Lib(string page = null)
    {
        Commands.Execute("click Map/MainScreen/StartButton");
        Commands.Execute("click Map/MapScreen/GUI/Library");
        if (page != null) Commands.Execute("click Library/" + page + "Button/ActiveButton");
    }

    /// <summary>
    /// Keeps the ScreenText lines that begin with prefix and joins their text after ': ' with |, so
    /// a line ending in ': Towers' gives Towers.
    /// </summary>
    static string S(string prefix) => string.Join("|", Commands.ScreenText().Split('\n').Where(l => l.StartsWith(prefix)).Select(l => l.Substring(l.IndexOf(": ") + 2)));

    static string Anim(GameObject go) => go.GetComponentInChildren<PackedSprite>()?.GetCurAnim()?.name;

    /// <summary>
    /// One letter per shown page in Enemies, Towers, Hints order, and '-' for a hidden one: E--
    /// means only the enemies page is shown.
    /// </summary>
    static string Pages() => string.Concat(new[] { "Enemies", "Towers", "Hints" }.Select(p => F("Library/" + p).activeSelf ? p[0] : '-'));

    // Opens after load on the enemies tab; tabs switch pages and buttons (disabled sized as active); back unloads and returns to the map.
    [Fact]
    public void LibraryOpensTabsSwitchAndBackUnloads()
    {
        TestScene.Load(Stats("", "", ""));
        F("Library/TowersButton/ActiveButton").GetComponent<GUI_NinePath_Button>().width = 150;
        Lib();
        // The loader's private materials list is read once by reflection and kept, so the same
        // list can be checked while open (one entry), after back (none) and after reopening (one).
        IList mats = (IList)typeof(MaterialLoader).GetField("materials", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(F("Library").GetComponent<MaterialLoader>());
        Assert.Single(mats);
        Assert.Equal("E--", Pages());
        Assert.Contains("Library/EnemiesButton/DisabledButton: Enemies\nLibrary/TowersButton/ActiveButton: Towers\nLibrary/HintsButton/ActiveButton: Tips", Commands.ScreenText());
        Lib("Towers");
        Assert.Equal("-T-", Pages());
        GameObject off = F("Library/TowersButton/DisabledButton");
        // The disabled towers button takes the 150 set on its active twin before opening: its
        // panel is 150 wide and its Right piece sits at x 150.
        Assert.Equal((true, false, 150f, 150f), (off.activeSelf, F("Library/TowersButton/ActiveButton").activeSelf, off.GetComponent<GUI_NinePath_Panel>().width, off.transform.Find("Right").localPosition.x));
        Assert.Contains("Library/EnemiesButton/ActiveButton: Enemies\nLibrary/TowersButton/DisabledButton: Towers\nLibrary/HintsButton/ActiveButton: Tips", Commands.ScreenText());
        Commands.Execute("click Library/HintsButton/ActiveButton");
        Assert.Equal("--H", Pages());
        Assert.Contains("Library/TowersButton/ActiveButton: Towers\nLibrary/HintsButton/DisabledButton: Tips", Commands.ScreenText());
        Commands.Execute("back");
        Assert.Equal((false, 0), (F("Library").activeSelf, mats.Count));
        Assert.Equal("Library", S("Map/MapScreen/GUI/Library"));
        Commands.Execute("click Map/MapScreen/GUI/Library");
        Assert.Equal(("E--", 1), (Pages(), mats.Count));
    }

    // Rows of 4 at 3:2 and 5 at 16:9 (the last row always added); none discovered hides the description.
    [Fact]
    public void EnemiesGridRowsByAspectAndNoneHidesDescription()
    {
        foreach (var (w, h, rows) in new[] { (960, 640, "4,1"), (1920, 1080, "5,0") })
        {
            TestScene.Load(Stats("", "", ""), w, h);
            Lib();
            Transform list = F("Library/Enemies/EnemiesListScroll").transform;
            // Each row's child count is joined: five enemies give 4 + 1 at 960×640 and 5 + 0 at
            // 1920×1080.
            Assert.Equal(rows, string.Join(",", Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).childCount)));
            Assert.False(F("Library/Enemies/Description").activeSelf);
            Assert.Equal("", S("Library/Enemies/"));
        }
    }

    // Only discovered enemies get portraits and clicks; the first is selected and described; clicking another selects it.
    [Fact]
    public void EnemiesDiscoveredSelectFirstAndClickAnother()
    {
        TestScene.Load(Stats("'Goblin','Troll'", "", ""));
        Lib();
        GUI_AvatarSelector[] a = Host.AllObjects().Select(g => g.GetComponent<GUI_AvatarSelector>()).Where(x => x != null).ToArray();
        // Undiscovered enemies show no animation and keep their avatar renderer enabled;
        // discovered ones show their _small animation with it disabled.
        Assert.Equal("Orc::True,Goblin:Goblin_small:False,Wolf::True,Troll:Troll_small:False,Dragon::True", string.Join(",", a.Select(x =>
            ((HumanBase)x.selectorValue).name + ":" + Anim(x.avatar) + ":" + x.avatar.renderer.enabled)));
        // One digit per avatar, 1 where its Selection child is active: 01000 marks Goblin, the
        // second of five.
        string sel() => string.Concat(a.Select(x => x.transform.Find("Selection").gameObject.activeSelf ? 1 : 0));
        Assert.Equal(("Goblin|Small, quick and greedy.|Health 60|Magic resist low", "Goblin", "01000"), (S("Library/Enemies/Description/"), Anim(F("Library/Enemies/Description/AvatarBrd")), sel()));
        Commands.Execute("click " + Row + "0/EnemyAvatar(Clone)/Button");
        // The click in the first row leaves Goblin selected; the click in the second row moves the
        // selection to Troll, 00010.
        Assert.Equal(("Goblin", "01000"), (S("Library/Enemies/Description/Text").Split('|')[0], sel()));
        Commands.Execute("click " + Row + "1/EnemyAvatar(Clone)/Button");
        Assert.Equal(("Troll|Hard to hurt with arrows.|Health 600, armor medium", "Troll", "00010"), (S("Library/Enemies/Description/"), Anim(F("Library/Enemies/Description/AvatarBrd")), sel()));
    }

    // One tree of four; discovered show icons and click, others "Unknown"; the selected tower's title and each level are filled.
    [Fact]
    public void TowersTreeDiscoveredAndSelectedChain()
    {
        TestScene.Load(Stats("", "'IceMage_lvl1','Demonessa_lvl1'", ""));
        Lib("Towers");
        Assert.Equal(1, F("Library/Towers/TowersList/TowersScroll").transform.childCount);
        Assert.Equal("Unknown:ArcherColor:False,IceMageIcon:IceMageColor:True,Unknown:PoisonMageColor:False,DemonessaIcon:DemonessaColor:True", string.Join(",",
            Enumerable.Range(1, 4).Select(i => F(Tree + i).GetComponent<GUI_AvatarSelector>()).Select(x => Anim(x.icon.gameObject) + ":" + Anim(x.circle.gameObject) + ":" + x.circle.renderer.enabled)));
        // The ice mage, the first discovered tower, starts selected, its three levels listed with
        // damage 10, 20 and 30.
        Assert.Matches(@"^Ice mages\|Ice tower I\|Damage 10, .*\|Ice tower II\|Damage 20, .*\|Ice tower III\|Damage 30, ", S("Library/Towers/TowersDescription/"));
        Commands.Execute("click " + Tree + "1/Button");
        // Clicking the undiscovered first avatar leaves the ice mage title in place.
        Assert.Equal("Ice mages", S("Library/Towers/TowersDescription/Title"));
        Commands.Execute("click " + Tree + "4/Button");
        Assert.Equal("Demoness|Demoness I|Charm 3 s, cost|100|Demoness II|Charm 4 s, cost|140|Demoness III|Charm 5 s, cost|180", S("Library/Towers/TowersDescription/"));
        GameObject ghost = F("Library/Towers/TowersDescription/TowerDescription_lvl3/GhostTower");
        Assert.Equal(("Demonessa_lvl3", new Vector3(6, 0, 13)), (Anim(ghost), ghost.transform.localPosition));
    }

    // Tips recorded and meant for the library, with their image; every tip when openAllTips is set.
    [Fact]
    public void TipsRecordedForLibraryOrAllWhenOpen()
    {
        TestScene.Load(Stats("", "", "'Tip_Gold','Tip_Skills'"));
        Lib("Hints");
        // Tip_Skills is recorded as well, yet only Gold is listed here; with openAllTips all three
        // tips appear, Skills included.
        Assert.Equal(("Gold|Enemies drop gold.", "Tip_Gold"), (S("Library/Hints/"), Anim(F("Library/Hints/HintsScroll/TipParser(Clone)/AvatarBrd"))));
        TestScene.Load(Stats("", "", ""));
        F("Tips").GetComponent<Tips>().openAllTips = true;
        Lib("Hints");
        Assert.Equal("Gold|Enemies drop gold.|Upgrades|Upgraded towers hit harder.|Skills|Stars buy skills.", S("Library/Hints/"));
    }
}
