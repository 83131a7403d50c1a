/*
 * Keeps one leaderboard screen, built lazily from a Resources prefab, and shows or hides it.
 * Opening retitles it through the localization table, makes it visible and hands the back button
 * to the main scene's Play; closing hides it and unsubscribes back.
 */
using UnityEngine;

// The leaderboard screen (a level's table, the game's when no level is named), made from its prefab on first use.
public class GUI_LeaderboardDialog : MonoBehaviour
{
    private static GUI_LeaderboardDialog instance_;
    public static GUI_LeaderboardDialog instance
    {
        get
        {
            // Unity's == treats a destroyed component as null, so a destroyed screen is rebuilt on
            // the next access.
            if (instance_ == null)
                instance_ = (Instantiate(Resources.Load("GUI/Dialogs/Leaderboard")) as GameObject).GetComponent<GUI_LeaderboardDialog>();
            return instance_;
        }
    }

    public void CreateDialog()
    {
        gameObject.SetActive(false);
    }

    public void OpenDialog(string levelName)
    {
        GUI_MainScene.instance.ChangeDialog();
        // Example: "Forest" gives the key "[Forest/Name]"; null or empty gives
        // "[Leaderboard/Game]".
        string title = string.IsNullOrEmpty(levelName) ? "[Leaderboard/Game]" : "[" + levelName + "/Name]";
        transform.Find("Title").GetComponent<SpriteText>().Text = TheGame.localization.getLocalizedString(title);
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
