/*
 * Keeps one skill tree screen, built lazily from a Resources prefab; opening makes it visible and
 * hands the back button to the main scene's Play, and closing hides it and unsubscribes.
 */
using UnityEngine;

// The skill tree screen, made from its prefab on first use.
public class GUI_SKTDialog : MonoBehaviour
{
    private static GUI_SKTDialog instance_;
    public static GUI_SKTDialog instance
    {
        get
        {
            if (instance_ == null)
                instance_ = (Instantiate(Resources.Load("GUI/Dialogs/SkillTree")) as GameObject).GetComponent<GUI_SKTDialog>();
            return instance_;
        }
    }

    public void CreateDialog()
    {
        gameObject.SetActive(false);
    }

    public void OpenDialog()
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
