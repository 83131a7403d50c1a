/*
 * Fills a scroll list of tips in Start: a tip is shown if it is in the statistics Tips list and
 * marked for the library, or every tip is shown when openAllTips is set. Each tip becomes a copy
 * of tipParserObj with localized title and description, and an image when the tip names one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class GUI_HintsList : MonoBehaviour
{
    public Tips tipsList;
    public UIScrollList scroll;
    public GameObject tipParserObj;
    

    
    void Start()
    {
        bool allTipsIsOpen = tipsList.openAllTips;
        // find all tips in stat
        List<Tips.Tip> tipsInStat = new List<Tips.Tip>(Array.FindAll(tipsList.tips, x => (StatisticsController.instance.containValueInList(StatisticsController.Lists.Tips, x.tipName)&&x.showInLibrary) || allTipsIsOpen));
        // ... and fill it 
        foreach (Tips.Tip tipInStat in tipsInStat)
        {
            addTipToList(tipInStat);
        }
        // correct position of list
        scroll.transform.Rotate(90, 0, 0);
    }

    void OnEnable()
    {
        // Returns to the top each time the page becomes active.
        scroll.ScrollListTo(0.0f);
    }

    void addTipToList(Tips.Tip tip)
    {
        GUI_TipsParser currTip = (Instantiate(tipParserObj) as GameObject).GetComponent<GUI_TipsParser>();
        currTip.setString(new string[] { String.Format("[{0}/Title]", tip.tipName), String.Format("[{0}/Description]", tip.tipName) });
        // Tips without an image prefab keep an empty AvatarBrd frame.
        if (tip.imgPref != string.Empty)
        {
            Transform avatarBrd = currTip.transform.FindChild("AvatarBrd");
            PackedSprite tipImg = (Instantiate(Resources.Load(tip.imgPref)) as GameObject).GetComponent<PackedSprite>();
            tipImg.plane = SpriteRoot.SPRITE_PLANE.XY;
            tipImg.transform.parent = avatarBrd.transform;
            // Placed one unit in front of the frame so the image draws over it.
            tipImg.transform.localPosition = new Vector3(0, 0, -1.0f);
            // The image plays the animation named after the tip.
            tipImg.PlayAnim(tip.tipName);
        }
        scroll.AddItem(currTip.gameObject);
    }
}
