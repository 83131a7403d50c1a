// Library name for GUI_TipsParser; GUI_TowersList looks it up by this type.
public class GUI_TowerHintParser : GUI_TipsParser
{
}
