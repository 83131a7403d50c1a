/*
 * Checks how HintParser lays out marked-up hint text. Each test loads a fresh scene through
 * TestScene and builds a parser with Make, whose words become children of an Out object, then
 * compares their texts, local positions, heights, alignment and names. The expected numbers imply
 * that at the default size 17 a letter is 8.5 wide and a line steps down 17.85.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HintParserTests
{
    /// <summary>
    /// Profile Hero gives the sums checked by the stat tags: gold 10 + 20 + 30 = 60, stars 3 + 2 =
    /// 5, kills 5 + 4 = 9, and 7500 s of play = 125 min, shown as 2 h 5 min.
    /// </summary>
    const string Stats = "{\"sharedData\":{\"lastProfileName\":\"Hero\"},\"profiles\":{\"Hero\":{\"counters\":{\"GoldGainFromMonster\":10,\"GoldGainFromPrewave\":20,"
        + "\"GoldGainFromSell\":30,\"SoulGain\":7,\"Kill_Orc\":5,\"Kill_Goblin\":4,\"TimeSpendCommon\":7500,\"TowersBuilt\":12,\"Archer_Damage\":1,\"Archer_Cost\":2,"
        + "\"Unit_Health\":1},\"stars\":{\"Level_1_1\":3,\"Level_1_2\":2}}}}";

    /// <summary>
    /// setString comes last because the tests read the layout right after it, without running a
    /// frame; a width of 0 lets the text set the width.
    /// </summary>
    static HintParser Make(string text, float width = 0, HintParser.Plane plane = HintParser.Plane.XY)
    {
        HintParser p = new GameObject("P").AddComponent<HintParser>();
        p.outputObject = new GameObject("Out");
        p.outputObject.transform.parent = p.transform;
        p.curTextFormat.textGO = "GUI/Text/Word";
        p.width = width;
        p.hintPlane = plane;
        p.setString(text);
        return p;
    }

    static Transform[] Words(HintParser p) => Enumerable.Range(0, p.outputObject.transform.childCount).Select(i => p.outputObject.transform.GetChild(i)).ToArray();

    static string Text(HintParser p, string sep = "") => string.Join(sep, Words(p).Select(t => t.GetComponent<SpriteText>().Text));

    static string Pos(HintParser p) => string.Join(" ", Words(p).Select(t => System.FormattableString.Invariant($"{t.localPosition.x:0.##},{t.localPosition.y:0.##},{t.localPosition.z:0.##}")));

    [Fact]
    public void WordsAndSpacesOneSpriteEach()
    {
        TestScene.Load();
        HintParser p = Make("ab  cd e");
        Assert.Equal("ab|  |cd|  |e", Text(p, "|"));
        // Each run of spaces, single or double, becomes one two-space sprite 17 wide, as wide as
        // ab or cd.
        Assert.Equal("0,0,0 17,0,0 34,0,0 51,0,0 68,0,0", Pos(p));
    }

    [Fact]
    public void NoLineStartsWithSpaces()
    {
        TestScene.Load();
        HintParser p = Make("  ab<br> cd");
        Assert.Equal("ab|cd", Text(p, "|"));
        // Leading spaces are dropped both at the start of the text and after br.
        Assert.Equal("0,0,0 0,-17.85,0", Pos(p));
    }

    [Fact]
    public void WrapsAtWidth()
    {
        TestScene.Load();
        // A line may reach the width exactly; the space that would overflow is dropped.
        HintParser p = Make("ab cd ef", 51);
        // ab, the space and cd take 3 × 17 = 51, exactly the width, so ef opens the second line.
        Assert.Equal("ab|  |cd|ef", Text(p, "|"));
        Assert.Equal("0,0,0 17,0,0 34,0,0 0,-17.85,0", Pos(p));
        Assert.Equal(51, p.width);
    }

    [Fact]
    public void NoWidthWidestLineBecomesWidth()
    {
        TestScene.Load();
        HintParser p = Make("a<br>abcd<br>ab");
        // The widest line, abcd at 4 × 8.5 = 34, becomes the width.
        Assert.Equal(34, p.width);
        Assert.Equal("0,0,0 0,-17.85,0 0,-35.7,0", Pos(p));
        p.setString("abcdefgh");
        Assert.Equal(68, p.width);
        // A parser with width 0 never wraps: the ten-letter word is 85 wide and its space ends at
        // 102.
        Assert.Equal("0,0,0 85,0,0 102,0,0", Pos(Make("abcdefghij abcdefghij")));
    }

    [Fact]
    public void BrStartsLineWithIndent()
    {
        TestScene.Load();
        HintParser p = Make("a<br>b<br indent=10>c<br indent=x>d");
        Assert.Equal("abcd", Text(p));
        // indent lengthens the step down: b to c is 17.85 + 10 = 27.85, while indent=x is not a
        // number and leaves the step at 17.85.
        Assert.Equal("0,0,0 0,-17.85,0 0,-45.7,0 0,-63.55,0", Pos(p));
    }

    [Fact]
    public void FontChangesAndCloseRestoresFormat()
    {
        TestScene.Load();
        Host.RegisterPrefab("T/Red", new GameObject("Red").AddComponent<SpriteText>().gameObject);
        HintParser p = Make("<font size=30 align=right><font size=20 name=T/Red>a</font>b</font>c");
        Transform[] w = Words(p);
        // Heights follow the font size: 20 in the inner tag, 30 after its close and 17 after both
        // closes, which also restore left alignment and the Word prefab.
        Assert.Equal(new float[] { 20, 30, 17 }, w.Select(t => t.renderer.bounds.size.y));
        Assert.Equal(new[] { SpriteText.Alignment_Type.Right, SpriteText.Alignment_Type.Right, SpriteText.Alignment_Type.Left },
            w.Select(t => t.GetComponent<SpriteText>().alignment));
        Assert.Equal(new[] { "Red(Clone)", "Word(Clone)", "Word(Clone)" }, w.Select(t => t.name));
        Assert.Equal(17, p.curTextFormat.size);
    }

    [Fact]
    public void AlignCenterCentresEachLine()
    {
        TestScene.Load();
        HintParser p = Make("<font align=center>ab cd<br>e</font>", 200, HintParser.Plane.XY);
        // The first line, 51 wide, starts at (200 − 51) / 2 = 74.5; the lone e, 8.5 wide, starts
        // at (200 − 8.5) / 2 = 95.75.
        Assert.Equal("74.5,0,0 91.5,0,0 108.5,0,0 95.75,-17.85,0", Pos(p));
    }

    [Fact]
    public void ObjectTagsPrintLibraryValues()
    {
        TestScene.Load(Stats);
        const string s = "<tower name=Archer_lvl3 type=damage>,<tower name=IceMage_lvl1 type=speed>,<unit name=Footman type=health>,<enemy name=Orc type=health>,"
            + "<enemy name=Orc type=resistPhys>,<tower name=Nope type=damage>,<unit name=Footman>,<enemy name=Orc type=color>";
        const string errors = ",ObjectNotFound!,(ERR!),UnknownParam";
        Assert.Equal("18,average,100,120,low" + errors, Text(Make(s)));
        new GameObject("Level").AddComponent<GameSettings>();
        // With a GameSettings object in the scene, archer damage and footman health read 20 and
        // 115 instead of 18 and 100, while the error texts stay the same.
        Assert.Equal("20,average,115,120,low" + errors, Text(Make(s)));
    }

    [Fact]
    public void ImageStatAchieveSkillTags()
    {
        TestScene.Load(Stats);
        HintParser p = Make("<image path=GUI/Tips/Images name=Tip_Gold><image name=Tip_Gold>");
        Assert.Equal("Tip_Gold", Words(p)[0].GetComponent<PackedSprite>().GetCurAnim().name);
        Assert.Equal("(ERR!)", Words(p)[1].GetComponent<SpriteText>().Text);
        Assert.Equal("60,5,7,9,12,2  h  5  min", Text(Make("<stat name=gold>,<stat name=stars>,<stat name=souls>,<stat name=kills>,<stat name=TowersBuilt>,<stat name=spentTime>")));
        Assert.Equal("1000", Text(Make("<achieve name=GoldDigger>")));
        Assert.Equal("10+10%,10%,10%", Text(Make("<skill name=Archer_Damage type=percent>,<skill name=IceMage_Damage type=percent>,<skill name=Archer_Cost type=percent>")));
    }

    [Fact]
    public void BothPlanesXYAndXZ()
    {
        TestScene.Load();
        HintParser xy = Make("a<br>b"), xz = Make("a<br>b", 0, HintParser.Plane.XZ);
        Assert.Equal("0,0,0 0,0,-17.85", Pos(xz));
        Assert.Equal(Vector3.zero, Words(xy)[1].localEulerAngles);
        // On XZ the lines step along −z and each word is turned 90 degrees about x.
        Assert.Equal(new Vector3(90, 0, 0), Words(xz)[1].localEulerAngles);
    }
}
