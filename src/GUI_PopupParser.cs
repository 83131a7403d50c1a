/// <summary>
/// A hint that hides itself by deactivating its own object.
/// </summary>
public class GUI_PopupParser : HintParser
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
