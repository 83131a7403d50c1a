/*
 * Keeps the one visible hint in a static field; showing a hint first hides the previous one, so at
 * most one stays active.
 */
using UnityEngine;

// Shows one map hint at a time.
public class GUI_MapIcon : MonoBehaviour
{
    private static HintParser shownHint_;

    public static void ShowHint(HintParser hint)
    {
        HideHint();
        hint.gameObject.SetActive(true);
        shownHint_ = hint;
    }

    public static void HideHint()
    {
        if (shownHint_) shownHint_.gameObject.SetActive(false);
        shownHint_ = null;
    }
}
