/*
 * Fills the statistics page in Start from the statStrings list set in the inspector. A Title entry
 * becomes a full-width heading row; Stat entries are paired into rows with a left and a right
 * column, each holding a localized name and value. The single GUI_StatParser on this object writes
 * every cell in turn: its output object is pointed at each Name and Data child before setString is
 * called. All rows are added to the scroll list once the loop has built them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GUI_StatController : MonoBehaviour
{
    private GUI_StatParser statParser_;

    public StatisticOutput[] statStrings;

    public GameObject titleGO;
    public GameObject rowGO;

    public UIScrollList scroll;

    [Serializable]
    public class StatisticOutput
    {
        public string text;
        public enum OutputType
        {
            Title,
            Stat
        }
        public OutputType type = OutputType.Stat;

    };

    /// <summary>
    /// Looks the parser up once and caches it; Start stops without building anything if the object
    /// has no parser.
    /// </summary>
    GUI_StatParser statParser
    {
        get
        {
            if (statParser_ == null)
            {
                statParser_ = GetComponent<GUI_StatParser>();
            }
            return statParser_;
        }
    }

    void Start()
    {
        GameObject currLine = null;
        int counterValues = 0;
        List<GameObject> statisticRows = new List<GameObject>();
        if (statParser == null) 
        {
            return;
        }
        GameObject player;
        
        Zoom.ViewSize viewSize = new Zoom.ViewSize(GameObject.Find("GUI_Camera").camera);
        float widhtViewArea = viewSize.right.Value - viewSize.left.Value;
        foreach (StatisticOutput currString in statStrings)
        {
            if (currString.type == StatisticOutput.OutputType.Title)
            {
                currLine = createRow(titleGO);
                statisticRows.Add(currLine);
                currLine.GetComponent<LocalText>().template = "[Stat/" + currString.text + "]";
                currLine.GetComponent<LocalText>().Translate(string.Empty);
                // Resetting the counter makes the next stat start a new row under the heading,
                // even if the previous row had only its left column filled.
                counterValues = 0;
            }
            else
            {
                // Even counts open a new row and use its left column, odd counts fill the right
                // column of that row: stats 0 and 1 share a row, 2 and 3 share the next.
                if (counterValues % 2 == 0)
                {
                    currLine = createRow(rowGO);
                    statisticRows.Add(currLine);
                    player = currLine.transform.Find("LeftCollumn").gameObject;
                }
                else
                {
                    player = currLine.transform.Find("RightCollumn").gameObject;
                    // At this point the parser's output object is the left column's Data cell, so
                    // the right column takes its y and z and is moved to half the view width on x.
                    Vector3 name_pos = statParser.outputObject.transform.localPosition;
                    name_pos.x = widhtViewArea / 2;
                    player.transform.localPosition = name_pos;
                }
                statParser.outputObject = player.transform.FindChild("Name").gameObject;
                statParser.reset(null);
                // For an entry with text "X" the keys are "[Stat/X_Name]" and "[Stat/X_Data]".
                statParser.setString(new string[] { "[Stat/" + currString.text + "_Name]" });
                statParser.outputObject = player.transform.FindChild("Data").gameObject;
                statParser.reset(null);
                statParser.setString(new string[] { "[Stat/" + currString.text + "_Data]" });
                counterValues++;
            }

        }
        foreach (GameObject currRow in statisticRows)
        {
            if (scroll != null) scroll.AddItem(currRow);
        }
        scroll.transform.Rotate(new Vector3(90.0f,0.0f,0.0f));
    }

    void OnEnable()
    {
        scroll.ScrollListTo(0.0f);
    }

    /// <summary>
    /// Copies a row template and parents it to this object before it is added to the list.
    /// </summary>
    GameObject createRow(GameObject templateGO)
    {
        GameObject row = Instantiate(templateGO) as GameObject;
        row.transform.parent = this.gameObject.transform;
        return row;
    }
}
