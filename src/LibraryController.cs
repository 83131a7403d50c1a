/*
 * Switches the library dialog between its enemies, towers and hints pages, and opens or closes the
 * dialog around a material load. OpenDialog disables the back button and starts MaterialLoader;
 * when loading finishes, AsynthOpen shows the dialog and routes the back button to the main
 * scene's Play. In every tab switch exactly one page is active and its button is shown disabled.
 */
using UnityEngine;
using System.Collections;

public class LibraryController : MonoBehaviour
{
    public GameObject enemies;
    public GameObject towers;
    public GameObject hints;
    public GameObject enemiesButton;
    public GameObject towersButton;
    public GameObject hintsButton;

    private bool firstUpdate = true;

    void Start()
    {
        enemies.SetActive(true);
        towers.SetActive(false);
        hints.SetActive(false);

        enemiesButton.transform.Find("ActiveButton").GetComponent<GUI_NinePath_Button>().onClick += enemiesBtnClick;
        towersButton.transform.Find("ActiveButton").GetComponent<GUI_NinePath_Button>().onClick += towersBtnClick;
        hintsButton.transform.Find("ActiveButton").GetComponent<GUI_NinePath_Button>().onClick += hintsBtnClick;
    }

    void OnEnable()
    {
        StartCoroutine(setDefaultPage());
    }

    /// <summary>
    /// Waits two frames after activation, then forces the enemies page, so the dialog always
    /// reopens on it.
    /// </summary>
    IEnumerator setDefaultPage()
    {
        yield return null;
        yield return null;
        enemiesBtnClick();
    }
    public void OpenDialog()
    {
        BackButton.instance.isEnable = false;
        MaterialLoader loader = GetComponent<MaterialLoader>();
        if (loader != null)
        {
            // Removing before adding keeps a single AsynthOpen subscription across repeated opens;
            // without a MaterialLoader nothing opens.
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

    /// <summary>
    /// Unloads materials, hides the dialog and releases the back-button subscription made in
    /// AsynthOpen.
    /// </summary>
    public void CloseDialog()
    {
        MaterialLoader loader = GetComponent<MaterialLoader>();
        loader.unload();
        gameObject.SetActive(false);
        BackButton.instance.Unsubscribe();
    }

    void enemiesBtnClick()
    {
        enemies.SetActive(true);
        towers.SetActive(false);
        hints.SetActive(false);
        changeButtonState(enemiesButton, false);
        changeButtonState(towersButton, true);
        changeButtonState(hintsButton, true);
    }
    void towersBtnClick()
    {
        enemies.SetActive(false);
        towers.SetActive(true);
        hints.SetActive(false);
        changeButtonState(enemiesButton, true);
        changeButtonState(towersButton, false);
        changeButtonState(hintsButton, true);
    }
    void hintsBtnClick()
    {
        enemies.SetActive(false);
        towers.SetActive(false);
        hints.SetActive(true);
        changeButtonState(enemiesButton, true);
        changeButtonState(towersButton, true);
        changeButtonState(hintsButton, false);
    }
    /// <summary>
    /// On the first frame only, sets the button states to match the enemies page opened in Start.
    /// </summary>
    void Update()
    {
        if (firstUpdate)
        {
            changeButtonState(enemiesButton, false);
            changeButtonState(towersButton, true);
            changeButtonState(hintsButton, true);
            firstUpdate = false;
        }
    }
    /// <summary>
    /// Sizes the disabled panel to the active button before swapping them; passing true shows the
    /// pressable button.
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
