/*
 * Switches the statistics dialog between its achievements and statistics windows and opens or
 * closes the dialog around a material load. OpenDialog disables the back button and starts
 * MaterialLoader; when loading finishes, AsynthOpen shows the dialog and routes the back button to
 * the main scene's Play. The open tab's button is shown as disabled, so the other tab's button is
 * the one that can be pressed.
 */
using UnityEngine;
using System.Collections;

public class GUI_StatAchievController : MonoBehaviour {
	public GameObject statWindow;
    public GameObject achieveWindow;
    public GameObject achieveButton;
    public GameObject statisticButton;

    private bool firstUpdate = true;

	// Use this for initialization
	void Start () {
        achieveWindow.SetActive(true);
        statWindow.SetActive(false);

        achieveButton.transform.Find("ActiveButton").GetComponent<GUI_NinePath_Button>().onClick += openAchievements;
        statisticButton.transform.Find("ActiveButton").GetComponent<GUI_NinePath_Button>().onClick += openStatistics;
	}

    void OnEnable()
    {
        StartCoroutine(setDefaultPage());

    }

    /// <summary>
    /// Waits two frames before forcing the achievements tab, so the dialog always reopens on it.
    /// </summary>
    IEnumerator setDefaultPage()
    {
        yield return null;
        yield return null;
        openAchievements();
    }
    public void OpenDialog()
    {
        BackButton.instance.isEnable = false;
        MaterialLoader loader = GetComponent<MaterialLoader>();
        if (loader != null)
        {
            // Removing before adding keeps a single AsynthOpen subscription however many times the
            // dialog is opened; without a MaterialLoader the dialog does not open.
            loader.onLoad -= AsynthOpen;
            loader.onLoad += AsynthOpen;
            loader.load();
        }
    }

    private void AsynthOpen()
    {
        GUI_MainScene.instance.ChangeDialog();
        gameObject.SetActive(true);
        BackButton.instance.isEnable = true;
        BackButton.instance.Subscribe(GUI_MainScene.instance.Play);
    }

    public void CloseDialog()
    {
        MaterialLoader loader = GetComponent<MaterialLoader>();
        loader.unload();
        gameObject.SetActive(false);
        BackButton.instance.Unsubscribe();	
    }

    void openStatistics()
    {
        achieveWindow.SetActive(false);
        statWindow.SetActive(true);
        changeButtonState(achieveButton, true);
        changeButtonState(statisticButton, false);
    }
    void openAchievements()
    {
        statWindow.SetActive(false);
        achieveWindow.SetActive(true);
        changeButtonState(achieveButton, false);
        changeButtonState(statisticButton, true);
    }
    /// <summary>
    /// On the first frame only, sets the tab buttons to match the achievements tab opened in Start.
    /// </summary>
    void Update()
    {
        if (firstUpdate)
        {
            changeButtonState(achieveButton, false);
            changeButtonState(statisticButton, true);
            firstUpdate = false;
        }
    }
    /// <summary>
    /// The disabled panel is resized to the active button's size before swapping, so both states
    /// have the same footprint; true shows the pressable button.
    /// </summary>
    void changeButtonState(GameObject button, bool buttonEnable)
    {
        GUI_NinePath_Button ninePathActiveButton = Utils.bindObject<GUI_NinePath_Button>("ActiveButton", button.transform);
        GUI_NinePath_Panel ninePathDisabledButton = Utils.bindObject<GUI_NinePath_Panel>("DisabledButton", button.transform);

        ninePathDisabledButton.width = ninePathActiveButton.width;
        ninePathDisabledButton.height = ninePathActiveButton.height;

        ninePathActiveButton.gameObject.SetActive(buttonEnable);
        ninePathDisabledButton.gameObject.SetActive(!buttonEnable);
    }
}
