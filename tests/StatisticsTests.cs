/*
 * Checks the statistics screen and the saved statistics against one fixed JSON in which profile P
 * is current and Q is empty. Open loads the menu with that JSON, goes to the map and opens the
 * screen through text commands. The tests then read Commands.ScreenText or the scene objects.
 * Expected values come from P's numbers: 600+300+700 gold is 1600, stars 3+2 are 5, and kills 12+1
 * are 13.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StatisticsTests
{
    const string Json = "{\"sharedData\":{\"lastProfileName\":\"P\"},\"profiles\":{\"Q\":{},\"P\":{\"counters\":{\"GoldGainFromMonster\":600,\"GoldGainFromPrewave\":300,\"GoldGainFromSell\":700,\"SoulGain\":150,\"TimeSpendCommon\":7500,\"Kill_Orc\":12,\"Kill_Goblin\":1,\"TowersBuilt\":42},\"lists\":{\"Enemies\":[\"Orc\"]},\"stars\":{\"Level_1_1\":3,\"Level_1_2\":2}}}}";

    static void Open()
    {
        TestScene.Load(Json);
        Commands.Execute("click Map/MainScreen/StartButton");
        // Opening the screen must produce no command output.
        Assert.Equal("", Commands.Execute("click Map/MapScreen/GUI/Achievements"));
    }

    [Fact] // materials load -> achievements tab; tabs switch pages; back -> map; reopening shows achievements again
    public void ScreenOpensTabsSwitchBackReturnsToMap()
    {
        Open();
        // Builds a short code of what is visible: A or S for the tab whose button is disabled, a
        // or s for achievements or statistics content, and M for the map.
        Func<string> page = () => { string s = Commands.ScreenText(); return (s.Contains("AchieveButton/DisabledButton") ? "A" : "") + (s.Contains("StatisticButton/DisabledButton") ? "S" : "")
            + (s.Contains("Title: First blood") ? "a" : "") + (s.Contains("Gold earned") ? "s" : "") + (s.Contains("Map/MapScreen/GUI") ? "M" : ""); };
        Assert.Equal("Aa", page());
        Assert.True(BackButton.instance.isEnable);
        Commands.Execute("click Statistics/StatisticButton/ActiveButton");
        Assert.Equal("Ss", page());
        Commands.Execute("click Statistics/AchieveButton/ActiveButton");
        Assert.Equal("Aa", page());
        Commands.Execute("click Statistics/StatisticButton/ActiveButton");
        // Back is pressed while the statistics tab is selected, yet reopening shows achievements
        // again.
        Commands.Execute("back");
        Assert.Equal("M", page());
        Commands.Execute("click Map/MapScreen/GUI/Achievements");
        Assert.Equal("Aa", page());
    }

    [Fact] // this game type only, two a line, stripes, name, description, desaturated icon, clamped progress, fill, no bar
    public void AchievementsShowLinesIconsAndProgress()
    {
        Open();
        GameObject[] lines = Host.AllObjects().Where(g => g.name == "AchieveLine(Clone)").ToArray();
        // ToDictionary needs every title to be unique. The keys keep line order, with the first
        // column before the second.
        var cols = lines.SelectMany(l => new[] { l.transform.Find("FirstColumn"), l.transform.Find("SecondColumn") }).ToDictionary(c => c.Find("Title").GetComponent<SpriteText>().Text);
        Assert.Equal("First blood,Gold digger,Merchant,Soul collector,Veteran,Orc slayer,Goblin hunter,War lord", string.Join(",", cols.Keys));
        // Background stripes appear on every second line.
        Assert.Equal(new[] { false, true, false, true }, lines.Select(l => l.transform.Find("BackLines_Achieve").gameObject.activeSelf));
        Assert.Equal(new[] { 20f, 522f }, new[] { "First blood", "Gold digger" }.Select(n => cols[n].localPosition.x));
        Assert.Contains("SecondColumn/Description: Loot 1000 gold.", Commands.ScreenText());
        Material desat = UnityEngine.Object.FindObjectOfType<GUI_AchieveController>().desaturationMaterial;
        Func<string, PackedSprite> icon = n => cols[n].Find("Icon").GetChild(0).GetChild(0).GetComponent<PackedSprite>();
        Assert.Equal("GoldDigger", icon("Gold digger").GetCurAnim().name);
        // Gold digger, at 600 of 1000, is unfinished and gets the desaturation material; Merchant
        // is finished and keeps its own material.
        Assert.Same(desat, icon("Gold digger").renderer.material);
        Assert.NotSame(desat, icon("Merchant").renderer.material);
        Func<string, string, GUI_NinePath_Panel> bar = (n, p) => cols[n].Find(p).GetComponent<GUI_NinePath_Panel>();
        // Progress text: Gold digger 600/1000, Merchant clamped from 700 to 500/500, Goblin hunter
        // 1/50, and empty for First blood and Veteran.
        Assert.Equal("600/1000|500/500|1/50||", string.Join("|", new[] { "Gold digger", "Merchant", "Goblin hunter", "First blood", "Veteran" }.Select(n => bar(n, "ProgressBar_Back").transform.Find("Right/Progress").GetComponent<SpriteText>().Text)));
        Assert.Equal(392f, bar("Gold digger", "ProgressBar_Back").defaultWidth);
        // Fill width is the back's 392 times the progress, so 600/1000 gives 235.2 and Merchant
        // fills the whole 392.
        Assert.Equal(392f * 0.6f, bar("Gold digger", "ProgressBar_Fill").width, 3);
        Assert.Equal(392f, bar("Merchant", "ProgressBar_Fill").width, 3);
        // Fills show only for Gold digger and Merchant, and First blood and Veteran also have no
        // back bar.
        Assert.Equal("True,True,False,False,False,False,False", string.Join(",", new[] { "Gold digger", "Merchant", "Goblin hunter", "First blood", "Veteran", "First blood", "Veteran" }
            .Select((n, i) => bar(n, i < 5 ? "ProgressBar_Fill" : "ProgressBar_Back").gameObject.activeSelf)));
    }

    [Fact] // titles and two-column rows of each stat's name and value read from the saved counters
    public void StatisticsRowsShowSavedCounters()
    {
        Open();
        Commands.Execute("click Statistics/StatisticButton/ActiveButton");
        string rows = string.Join("|", Commands.ScreenText().Split('\n').Where(l => l.Contains("/StatScroll/")).Select(l => l.Split("StatScroll/")[1].Replace("(Clone)", "")));
        // Rows fill left, then right, under each title, and Towers built has no right partner.
        // 7500 s shows as 2 h 5 min.
        Assert.Equal("StatTitle: Economy|StatRow/LeftCollumn/Name: Gold earned|StatRow/LeftCollumn/Data: 1600|StatRow/RightCollumn/Name: Souls|StatRow/RightCollumn/Data: 150|"
            + "StatRow/LeftCollumn/Name: Stars|StatRow/LeftCollumn/Data: 5|StatTitle: Battle|StatRow/LeftCollumn/Name: Enemies killed|StatRow/LeftCollumn/Data: 13|"
            + "StatRow/RightCollumn/Name: Time in game|StatRow/RightCollumn/Data: 2 h 5 min|StatRow/LeftCollumn/Name: Towers built|StatRow/LeftCollumn/Data: 42", rows);
        Assert.Equal(512f, Host.AllObjects().First(g => g.name == "RightCollumn" && g.activeInHierarchy).transform.localPosition.x);
    }

    [Fact] // JSON read on first use, saveStorage writes it back, and a fresh read gets the same data; no file: empty
    public void StatisticsRoundTripThroughFile()
    {
        // Only a reset, with no scene loaded: the controller reads the file when instance is first
        // used.
        string dir = TestScene.Reset(Json);
        StatisticsController s = StatisticsController.instance;
        Assert.True(s.containValueInList(StatisticsController.Lists.Enemies, "Orc") && s.TotalStars == 5 && s.getMonsterKill() == 13);
        Assert.Null(s.selectProfile("Nobody"));
        s.selectProfile("Q").counters["SoulGain"] = 7;
        s.saveStorage();
        string saved = File.ReadAllText(Path.Combine(dir, "statistics.json"));
        // The downloaded flag is not written to the file, yet a fresh read sets it on P.
        Assert.DoesNotContain("downloaded", saved);
        TestScene.Reset(saved);
        s = StatisticsController.instance;
        // Reading back gives 7 rather than P's 150, so the saved data makes Q's counters the ones
        // read.
        Assert.Equal(7, s.getCounterValue(StatisticsController.Counters.SoulGain));
        Assert.True(s.selectProfile("P").downloaded);
        Assert.Equal(1600 + 5 + 42, s.getCounterValue("GoldGainFromMonster") + s.getCounterValue("GoldGainFromPrewave") + s.getCounterValue("GoldGainFromSell") + s.TotalStars + s.getCounterValue("TowersBuilt"));
        dir = TestScene.Reset();
        // With the folder deleted, the controller starts empty, and saveStorage creates the folder
        // and the file again.
        Directory.Delete(dir);
        Assert.Equal(0, StatisticsController.instance.TotalStars + StatisticsController.instance.getCounterValue("Kill_Orc"));
        StatisticsController.instance.saveStorage();
        Assert.True(File.Exists(Path.Combine(dir, "statistics.json")));
    }
}
