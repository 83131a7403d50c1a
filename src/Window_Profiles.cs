using UnityEngine;

// The profile window shown from the title screen before the map.
public class Window_Profiles : BaseGuiControl
{
    public static Window_Profiles Create()
    {
        GameObject obj = Instantiate(Resources.Load("GUI/Dialogs/Window_Profiles")) as GameObject;
        obj.SetActive(false);
        return obj.GetComponent<Window_Profiles>();
    }

    public void Show(bool animated)
    {
        gameObject.SetActive(true);
    }

    // Back was blocked while the window was shown.
    public override void close()
    {
        gameObject.SetActive(false);
        BackButton.instance.isEnable = true;
        GUI_MainMapController.instance.ChangeSocialGUIPosition(false, true);
    }

    public void onPlayClick()
    {
        gameObject.SetActive(false);
        GUI_MainScene.instance.ActivateMapScreen();
    }
}
