/*
 * Switches between the title screen and the map inside one object, registered as the static
 * instance in Awake, and moves the social buttons between two heights. Awake caches the child
 * objects and the social buttons' start position, so it must run before any other method here.
 * Each switch also rebinds the back button: on the title screen to the main scene's Exit, on the
 * map to returning to the title screen. Map input is turned off and on around shop messages
 * through the main camera's InputController.
 */
using System.Collections;
using UnityEngine;
using ValrorioSocial;

// The title screen and the level map, with the social buttons shared by both.
public class GUI_MainMapController : MonoBehaviour
{
    private const float socialOffset = 100f;

    private static GUI_MainMapController instance_;
    public static GUI_MainMapController instance
    {
        get { return instance_; }
    }

    private GameObject mainScreen;
    private GameObject mapGUI;
    private GameObject socialGUI;
    private Vector3 socialPosition;

    void Awake()
    {
        instance_ = this;
        mainScreen = transform.Find("MainScreen").gameObject;
        mapGUI = transform.Find("MapScreen/GUI").gameObject;
        socialGUI = transform.Find("SocialGUI").gameObject;
        // Saved once, so the offset in ChangeSocialGUIPosition is always measured from the start
        // position and never piles up.
        socialPosition = socialGUI.transform.localPosition;
    }

    public void OpenDialog(GameObject prev)
    {
        GUI_MainScene.instance.ChangeDialog();
        gameObject.SetActive(true);
        BackButton.instance.isEnable = true;
        mapGUI.SetActive(true);
        if (prev == null)
            ActivateMainScreen(false);
    }

    public void CloseDialog()
    {
        gameObject.SetActive(false);
    }

    public void ActivateMainScreen(bool animated)
    {
        // The title screen lies over the map, whose own GUI is hidden meanwhile.
        mainScreen.SetActive(true);
        mapGUI.SetActive(false);
        BackButton.instance.Unsubscribe();
        BackButton.instance.Subscribe(GUI_MainScene.instance.Exit);
    }

    public void ActivateMapScreen(bool animated)
    {
        mapGUI.SetActive(true);
        mainScreen.SetActive(false);
        BackButton.instance.Subscribe(GUI_MainScene.instance.ActivateMainScreen);
        ChangeSocialGUIPosition(false, animated);
        StartCoroutine(enableBack());
    }

    // The caller blocks back for the transition; it ends a frame later.
    IEnumerator enableBack()
    {
        yield return null;
        BackButton.instance.isEnable = true;
    }

    public void HideMapGUI(float time)
    {
        mapGUI.SetActive(false);
    }

    public void ShopMessageOpened()
    {
        Camera.main.GetComponent<InputController>().isInput = false;
    }

    public void ShopMessageClosed()
    {
        Camera.main.GetComponent<InputController>().isInput = true;
    }

    public void ChangeSocialGUIPosition(bool forProfiles, bool animated)
    {
        // Example: with a start y of 20, profiles put the buttons at y -80; otherwise they go back
        // to 20.
        socialGUI.transform.localPosition = forProfiles ? new Vector3(socialPosition.x, socialPosition.y - socialOffset, socialPosition.z) : socialPosition;
    }

    public void onFBLogin()
    {
        socialGUI.transform.Find("FBLogin").gameObject.SetActive(!VALRORIOSocial.isLoggedIn);
    }
}
