// The intro video window; destroyed on close.
public class Window_Mission_Intro : BaseGuiControl
{
    public void Open()
    {
        gameObject.SetActive(true);
    }
}
