/*
 * Shows and hides the shop screen; opening it hands the back button to the main scene's Play, and
 * closing it drops that subscription.
 */
using UnityEngine;

// The in-game shop screen opened from the map.
public class GUI_InGameShop : MonoBehaviour
{
    public void OpenDialog(string level)
    {
        GUI_MainScene.instance.ChangeDialog();
        gameObject.SetActive(true);
        BackButton.instance.isEnable = true;
        BackButton.instance.Subscribe(GUI_MainScene.instance.Play);
    }

    public void CloseDialog()
    {
        gameObject.SetActive(false);
        BackButton.instance.Unsubscribe();
    }
}
