// Lays each text out from a new line, the first being the title.
public class GUI_TipsParser : HintParser
{
    public override void setString(params string[] text)
    {
        base.setString(string.Join("<br>", text));
    }
}
