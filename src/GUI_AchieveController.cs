/*
 * Builds the achievements page once in Start, laying the achievements for the current game type
 * out two per line inside a scroll list. Each achievement fills one column of a line copied from
 * achieveLineGO: its title, its localized description, an icon from Achievements, and a progress
 * bar driven by a statistics counter. Lines are queued while they are built and added to
 * statScroll only after the loop, then the list is rotated into place. OnEnable scrolls back to
 * the top on every activation, and setProgress decides whether the bar and its "current/required"
 * text are shown at all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GUI_AchieveController : MonoBehaviour {

    public UIScrollList statScroll;
    public GameObject achieveLineGO;
    public Material desaturationMaterial;
    /// <summary>
    /// Runs once, so the list is filled a single time for the life of the component; later
    /// activations only rescroll it in OnEnable.
    /// </summary>
    void Start()
    {
        GameObject action = null, columnGlobal = null;
        Zoom.ViewSize viewSize = new Zoom.ViewSize(GameObject.Find("GUI_Camera").camera);
        // Width of the GUI camera's view; the column widths and the second column's x position are
        // derived from it.
        float widhtViewArea = viewSize.right.Value - viewSize.left.Value;
        // one element is large enough to looks like icon + name + description
        float elementColumnWidth = widhtViewArea / 2 - 120.0f;
        Vector3 eleemntPosition;
        Queue<GameObject> achieveLines = new Queue<GameObject>();
        // generate strings
        int i = 0;
        // The counter i only advances for achievements that pass the game-type check, so skipped
        // ones leave no gap in the two-column layout.
        foreach (Achievements.Achievement achieve in Achievements.instance.ToList())
        {
            if (!achieve.GameTypeIsCorrect()) continue;
            i++;
            if (i % 2 == 1)
            {
                // if this is odd player - create first elem
                action = Instantiate(achieveLineGO) as GameObject;
                columnGlobal = action.transform.FindChild("FirstColumn").gameObject;
                // True for i = 1, 5, 9 and so on, so the background lines are hidden on the 1st,
                // 3rd, 5th line and shown on the 2nd, 4th: achievements 1-2 go on a line without
                // them, 3-4 on a line with them.
                if ((i - 1) % 4 == 0)
                {
                    action.transform.FindChild("BackLines_Achieve").gameObject.SetActive(false);
                }
                achieveLines.Enqueue(action);
                eleemntPosition = columnGlobal.transform.localPosition;
                // The first column sits at x = 20, the second at half the view width plus 10 (410
                // for an 800-wide view).
                eleemntPosition.x = 20;
            }
            else
            {
                // if this is even player - create second elem
                columnGlobal = action.transform.FindChild("SecondColumn").gameObject;
                eleemntPosition = columnGlobal.transform.localPosition;
                eleemntPosition.x = widhtViewArea / 2 + 10;
            }
            // create visual elements
            GUI_NinePath_Panel backProgBar = columnGlobal.transform.FindChild("ProgressBar_Back").GetComponent<GUI_NinePath_Panel>();
            GUI_NinePath_Panel fillProgBar = columnGlobal.transform.FindChild("ProgressBar_Fill").GetComponent<GUI_NinePath_Panel>();
            SpriteText spriteProgressText = backProgBar.transform.FindChild("Right").FindChild("Progress").GetComponent<SpriteText>();
            SpriteText title = columnGlobal.transform.FindChild("Title").GetComponent<SpriteText>();
            backProgBar.GetComponent <GUI_NinePath_Panel>().defaultWidth = elementColumnWidth;
            backProgBar.GetComponent<GUI_NinePath_Panel>().width = elementColumnWidth;
            columnGlobal.transform.localPosition = eleemntPosition;
            columnGlobal.GetComponent<HintParser>().width = elementColumnWidth;
            title.Text = achieve.getName();
            columnGlobal.GetComponent<HintParser>().setString(new string[] { TheGame.localization.getLocalizedString(string.Format("[{0}/AchieveDescription]", achieve.ident)) });
            // An achievement with no statistic name gets -1 as its current value rather than a
            // counter lookup.
            int current = achieve.stat_name == string.Empty? -1: StatisticsController.instance.getCounterValue(achieve.stat_name);
            int neccessary = achieve.stat_count;
            // load icon
            GameObject icon =  Achievements.instance.setAchievementIcon(achieve.ident, Utils.getFirstGameObjectInChilds(columnGlobal, "Icon"),null,desaturationMaterial);
            // Every PackedSprite under the icon is switched to the XY plane.
            Utils.applyToAllObjectsRecursively(icon.transform, obj =>
            { 
                PackedSprite s = obj.GetComponent<PackedSprite>();
                if (s != null)
                {
                    s.SetPlane(SpriteRoot.SPRITE_PLANE.XY);
                }
            });
            // Pushes the icon's first child one unit toward the camera along z.
            icon.transform.GetChild(0).localPosition = new Vector3(0, 0, -1);
            setProgress(spriteProgressText, backProgBar, fillProgBar, current, neccessary, achieve.showProgress);
        }

        while (achieveLines.Count > 0)
        {
            statScroll.AddItem(achieveLines.Dequeue());
        }
        // correct position of list
        statScroll.transform.Rotate(90, 0, 0);
    }

    void OnEnable()
    {
        statScroll.ScrollListTo(0.0f);
    }

    /// <summary>
    /// With a requirement of 1, or showProgress false, the text is cleared and both bars are
    /// hidden. Otherwise current is capped at the requirement and the fill width is current * back
    /// width / required: 3 of 10 on a 200-wide back bar gives 60. A fill narrower than its own
    /// default width is hidden, as is a negative width from a current value of -1.
    /// </summary>
    void setProgress(SpriteText progressText, GUI_NinePath_Panel backProgBar, GUI_NinePath_Panel fillProgBar, int currentStatValue, int requireStatValue, bool showProgress = true)
    {
        if(requireStatValue == 1 || !showProgress)
        {
            progressText.Text = string.Empty;
            backProgBar.gameObject.SetActive(false);
            fillProgBar.gameObject.SetActive(false);
        }
        else
        {
            currentStatValue = currentStatValue > requireStatValue ? requireStatValue : currentStatValue;
            progressText.Text = currentStatValue + "/" + requireStatValue;
            float percents = currentStatValue * backProgBar.defaultWidth / requireStatValue;
            // if percents is low - not show filling ...
            if (percents < fillProgBar.defaultWidth)
            {
                fillProgBar.gameObject.SetActive(false);
            }
            else
            {
                fillProgBar.defaultWidth = percents;
            }
            fillProgBar.updatePanel();
        }
    }

}
