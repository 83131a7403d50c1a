/*
 * Builds the tower catalogue in Start as a vertical stack of upgrade trees, each showing four
 * tower avatars, and fills a description panel for the selected tower's upgrade chain. Widths in
 * that panel are first set from the screen aspect ratio. Towers found in the statistics Towers
 * list get their colour, icon and a click handler; the rest are drawn blank with an "Unknown"
 * icon. selectTower walks the chosen tower's single-successor upgrades and fills one description
 * block per level, and showTowerInfo writes the localized name and hint and places a ghost sprite
 * for each level.
 */
using UnityEngine;
using System;

public class GUI_TowersList : MonoBehaviour
{
    public GameObject towersTree;
    public GameObject towerDescrGO;
    public UIScrollList scrollList;
    /// <summary>
    /// Spacing along z between consecutive trees: tree 2 is placed at z = 2 * -130 = -260.
    /// </summary>
    public float vertOffset = -130.0f;
    /// <summary>
    /// The highlighted avatar; set to the first unlocked tower found in Start.
    /// </summary>
    GUI_AvatarSelector selected;

    void Start()
    {
        BuildOrder[] towers = Array.ConvertAll(TheGame.instance.objectsLibrary.towers, x => x.GetComponent<BuildOrder>());
        changeWidthByAspect(AspectRatios.GetAspectRatio());
        // Each tree uses 12 consecutive library entries, and integer division drops any leftover
        // entries beyond the last full group of 12.
        for (int currTree = 0; currTree < Mathf.FloorToInt(towers.Length/12); currTree++)
        {
            //create new tower tree
            GameObject newTowerTree = Instantiate(towersTree) as GameObject;
            newTowerTree.transform.parent = this.transform;
            newTowerTree.transform.localPosition = new Vector3(0, 0, currTree * vertOffset);
            //  for each step in tower tree
            for (int currImg = 0; currImg < 4; currImg++)
            {
                GUI_AvatarSelector avatarSelector = newTowerTree.transform.FindChild("TowerAvatar" + (currImg + 1).ToString()).GetComponent<GUI_AvatarSelector>();
                // Only every third entry of the group is shown: tree 1, image 2 takes index 12 + 2
                // * 3 = 18.
                BuildOrder towerSelectorValue = towers[currTree * 12 + currImg * 3];
                avatarSelector.isActive = (StatisticsController.instance.containValueInList(StatisticsController.Lists.Towers,towerSelectorValue.name));
                avatarSelector.selectorValue = towerSelectorValue;
                // The colour circle plays its "<circleType>Color" animation for every tower,
                // locked or not, when that animation exists.
                UVAnimation circleAnim = avatarSelector.circle.GetAnim(towerSelectorValue.circleType+"Color");
                if (circleAnim != null) avatarSelector.circle.PlayAnim( circleAnim);
                // if know offer about it
                if (avatarSelector.isActive)
                {
                    // if this is first tower - selectTower
                    if (!selected)
                    {
                        selected = avatarSelector;
                        selectTower(avatarSelector);
                    }
                    circleAnim = avatarSelector.icon.GetAnim(towerSelectorValue.buttonIcon+"Icon");
                    if (circleAnim != null) avatarSelector.icon.PlayAnim(circleAnim);
                    avatarSelector.button.scriptWithMethodToInvoke = this;
                }
                else
                {
                    // else make black.
                    avatarSelector.circle.renderer.enabled = false;
                    avatarSelector.inner.renderer.enabled = false;
                    avatarSelector.icon.PlayAnim("Unknown");
                }
            }
            if (scrollList)
            {
                scrollList.AddItem(newTowerTree);
            }
        }
        if (selected == null)
        {
            towerDescrGO.SetActive(false);
        }
    }

    /// <summary>
    /// Each activation scrolls to the top and reselects the first avatar of the first tree when
    /// that tower is unlocked.
    /// </summary>
    void OnEnable()
    {
        scrollList.ScrollListTo(0.0f);
        IUIListObject go = scrollList.GetItem(0);
        if (go != null && go.gameObject != null && go.transform.FindChild("TowerAvatar1") != null)
        {
            GUI_AvatarSelector sel = go.transform.FindChild("TowerAvatar1").GetComponent<GUI_AvatarSelector>();
            if (sel != null && sel.isActive) selectTower(sel);
        }
    }

    /// <summary>
    /// Click handler reached through the button's scriptWithMethodToInvoke; the button's parent
    /// must hold the GUI_AvatarSelector.
    /// </summary>
    void iconClick(System.Object button)
    {
        selectTower((button as UIButton).gameObject.transform.parent.GetComponent<GUI_AvatarSelector>());
        
    }

    /// <summary>
    /// Sets the panel and hint text widths for each description block: 4:3 and unlisted ratios keep
    /// 220/160, the widest 16:9 uses 380/300. Every child of TowersDescription except "Title" must
    /// have both a GUI_TowerHintParser and a GUI_NinePath_Panel.
    /// </summary>
    private void changeWidthByAspect(AspectRatio aspect)
    {
        float width = 220.0f;
        float hintWidth = 160.0f;
        switch (aspect)
        {
            case AspectRatio.Aspect16by9:
                width = 380.0f;
                hintWidth = 300.0f;
                break;
            case AspectRatio.Aspect16by10:
                width = 320.0f;
                hintWidth = 240.0f;
                break;
            case AspectRatio.Aspect5by3:
                width = 320.0f;
                hintWidth = 240.0f;
                break;
            case AspectRatio.Aspect3by2:
                width = 275.0f;
                hintWidth = 200.0f;
                break;
            case AspectRatio.Aspect4by3:
            default: 
                break;
        }
        Transform description = this.transform.parent.FindChild("TowersDescription");
        for (int i = 0; i < description.childCount; i++)
        {
            // skip title
            if (description.GetChild(i).name == "Title") continue;
            description.GetChild(i).GetComponent<GUI_TowerHintParser>().width = hintWidth;
            description.GetChild(i).GetComponentInChildren<GUI_NinePath_Panel>().width = width;
        }
    }

    private void selectTower(GUI_AvatarSelector selector)
    {
        if (selected)
        {
            selected.isSelect = false;
        }
        selected = selector;
        selected.isSelect = true;
        BuildOrder tower = selector.selectorValue as BuildOrder;
        int currDescr = 1;
        // The heading key is the tower's name with its last five characters removed.
        string title = tower.name.Substring(0, tower.name.Length - 5);
        towerDescrGO.transform.FindChild("Title").GetComponent<LocalText>().template = String.Format("[{0}/Name]", title);
        towerDescrGO.transform.FindChild("Title").GetComponent<LocalText>().Translate(string.Empty);
        // Fills TowerDescription_lvl1, lvl2 and so on, following towersToBuild while a tower has
        // exactly one successor; a tower with zero or several successors is the last one shown. A
        // chain A to B to C, where C offers two upgrades, fills lvl1 to lvl3.
        while (tower != null)
        {
            // fill Title and description
            showTowerInfo(tower, towerDescrGO.transform.FindChild("TowerDescription_lvl" + currDescr.ToString()).GetComponent<GUI_TowerHintParser>());
            
            // go to next level
            if (tower.towersToBuild.Length == 1)
            {
                tower = tower.towersToBuild[0].GetComponent<BuildOrder>();
            }
            else
            {
                tower = null;
            }
            currDescr++;
        }
    }

    void showTowerInfo(BuildOrder tower, GUI_TowerHintParser hint)
    {
        hint.reset(null);
        hint.setString(new string[] { "[" + tower.name + "/Name]", "[" + tower.name + "/Hint]" });
        GameObject ghostTower = Utils.getFirstGameObjectInChilds(hint.gameObject,"GhostTower") as GameObject;
        if (ghostTower != null)
        {
            PackedSprite ps = ghostTower.GetComponent<PackedSprite>();
            //animation for each towers must be made !!! Custom animation wont be work ;(
            int animIndex = System.Array.FindIndex(ps.animations, obj => (obj.name == tower.name));
            if (animIndex != -1)
            {
                ps.renderer.enabled = true;
                ps.PlayAnim(animIndex);
                Vector3 localPosition = tower.transform.FindChild("layer_0").localPosition;
                // The ghost takes the x and z of the tower prefab's "layer_0" child, with y set to
                // 0.
                ghostTower.transform.localPosition = new Vector3(localPosition.x, 0, localPosition.z);
            }
            else
            {
                ps.renderer.enabled = false;
            }
        }
    }
}
