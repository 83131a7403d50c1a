/*
 * Builds the enemy catalogue from the game's enemy library when the object awakes, placing small
 * avatars in rows inside a scroll list and showing the details of one selected enemy in a
 * description panel. The number of avatars per row, their spacing and the list's width and offset
 * come from the screen aspect ratio. Only enemies recorded in the statistics Enemies list get a
 * portrait and a click handler; the rest stay as blank slots. Selection moves through selectEnemy,
 * which clears the old highlight, fills the description with localized name, description and
 * stats, and shows the large portrait through setAvatar.
 */
using UnityEngine;
using System;

public class GUI_EnemiesList : MonoBehaviour
{
    /// <summary>
    /// Prefab for one avatar slot; it must carry a GUI_AvatarSelector.
    /// </summary>
    public GameObject smallAvatarGO;
    public int elemInRow = 3; // default 3 for 4:3 aspect ratio, matter for other aspects
    public float horizOffset = 70.0f; // default for 4:3 aspect ratio, matter for other aspects
    public float vertOffset = -65.0f; // default for 4:3 aspect ratio, matter for other aspects

    public GUI_TipsParser enemyDescriptionObject;

    /// <summary>
    /// The highlighted avatar whose details the description panel currently shows; null until an
    /// unlocked enemy is found.
    /// </summary>
    private GUI_AvatarSelector selected;
    private UIScrollList enemiesScrollList; 
    
    /// <summary>
    /// Awake runs before the first OnEnable, so the rows already exist when OnEnable first looks
    /// for the first avatar.
    /// </summary>
    void Awake()
    {
        HumanBase[] enemies = Array.ConvertAll(TheGame.instance.objectsLibrary.enemies, x => x.GetComponent<HumanBase>());
        int currRow = 0;
        int currIndex = 0;
        enemiesScrollList = Utils.bindObject<UIScrollList>("EnemiesListScroll", this.transform);
        //===>AspectRation offsets
        GameObject topPanel = this.transform.FindChild("HidePanelBottom").gameObject;
        GameObject bottomPanel = this.transform.FindChild("HidePanelTop").gameObject;
        // Both panels start hidden and are turned back on only for 4:3 screens.
        topPanel.SetActive(false);
        bottomPanel.SetActive(false);
        switch (AspectRatios.GetAspectRatio())
        {
            case AspectRatio.Aspect4by3:
                elemInRow = 3;
                topPanel.SetActive(true);
                bottomPanel.SetActive(true);
                break;

            // Wider screens fit more avatars per row, and the list gets a 400-unit viewable width
            // plus a sideways shift that differs by ratio; an unlisted ratio keeps the inspector
            // values.
            case AspectRatio.Aspect3by2:
                elemInRow = 4;
                enemiesScrollList.viewableArea.x = 400;
                enemiesScrollList.transform.Translate(85.0f, 0.0f, 0.0f);
                break;

            case AspectRatio.Aspect5by3:
                elemInRow = 5;
                enemiesScrollList.viewableArea.x = 400;
                enemiesScrollList.transform.Translate(95.0f, 0.0f, 0.0f);
                break;
            case AspectRatio.Aspect16by10:
                elemInRow = 5;
                enemiesScrollList.viewableArea.x = 400;
                enemiesScrollList.transform.Translate(70.0f, 0.0f, 0.0f);
                break;
            case AspectRatio.Aspect16by9:
                elemInRow = 5;
                horizOffset = 80.0f;
                vertOffset = -75.0f;
                enemiesScrollList.viewableArea.x = 400;
                enemiesScrollList.transform.Translate(80.0f, 0.0f, 0.0f);
                break;
        }
        //<===Aspect Ration offsets
        GameObject row = new GameObject("Row_" + currRow);
        foreach (HumanBase enemy in enemies)
        {
            GameObject enemyIconBase = Instantiate(smallAvatarGO) as GameObject;
            enemyIconBase.transform.parent = row.transform;
            // x is the slot within the row times the spacing; with 5 per row and an 80-unit
            // spacing, the eighth enemy (index 7) goes to x = 2 * 80 = 160 in the second row.
            enemyIconBase.transform.localPosition = new Vector3(currIndex % elemInRow * horizOffset, 0, 0);
            GUI_AvatarSelector enemySelector = enemyIconBase.GetComponent<GUI_AvatarSelector>();
            enemySelector.selectorValue = enemy;
            // Check is in statisctics list
            enemySelector.isActive = StatisticsController.instance.containValueInList(StatisticsController.Lists.Enemies, enemy.name);
            if (enemySelector.isActive)
            {
                // The slot's own renderer is turned off and a portrait sprite is attached beneath
                // it, playing the animation named after the enemy with "_small" appended.
                enemySelector.avatar.renderer.enabled = false;
                setAvatar(enemySelector.avatar, Resources.Load(enemy.portraitPref) as GameObject, enemy.name + "_small", -1, SpriteRoot.SPRITE_PLANE.XY); 
                enemySelector.button.scriptWithMethodToInvoke = this;
                // if this is first enemy: 
                // - get it as selected
                // - fill description of enemy
                if (!selected)
                {
                    selectEnemy(enemySelector);
                }
            }
            // increment counter
            currIndex++;
            // take to row if number of enemies reaches elemInRow
            if (currIndex % elemInRow == 0)
            {
                row.AddComponent<UIListItemContainer>();
                enemiesScrollList.AddItem(row);
                currRow++;
                row = new GameObject("Row_" + currRow);
            }
        }
        // Adds the last row, which holds whatever enemies remain after the last full row.
        row.AddComponent<UIListItemContainer>();
        enemiesScrollList.AddItem(row);
        // With no unlocked enemy there is nothing to describe, so the panel is hidden.
        if (selected == null) enemyDescriptionObject.gameObject.SetActive(false);

        // correct position of list
        enemiesScrollList.transform.Rotate(90, 0, 0);
    }


    /// <summary>
    /// Each activation scrolls to the top and reselects the first avatar of the first row, but only
    /// if that enemy is unlocked.
    /// </summary>
    void OnEnable()
    {
        enemiesScrollList.ScrollListTo(0.0f);
        IUIListObject go = enemiesScrollList.GetItem(0);
        if (go !=null && go.gameObject != null && go.transform.childCount > 0)
        {
            GUI_AvatarSelector sel = go.transform.GetChild(0).GetComponent<GUI_AvatarSelector>();
            if (sel != null && sel.isActive) selectEnemy(sel);
        }
    }

    /// <summary>
    /// Click handler reached through the button's scriptWithMethodToInvoke; the clicked button's
    /// parent must hold the GUI_AvatarSelector.
    /// </summary>
    public void selectorClick(System.Object sender)
    {
        selectEnemy((sender as UIButton).gameObject.transform.parent.GetComponent<GUI_AvatarSelector>());
    }

    /// <summary>
    /// Choosing the already selected avatar first sets its flag to false and then flips it back to
    /// true, so it stays highlighted.
    /// </summary>
    private void selectEnemy(GUI_AvatarSelector selector)
    {
        if (selected)
        {
            selected.isSelect = false;
        }
        selected = selector;
        selector.isSelect = !selector.isSelect;
        // fill Description
        setEnemyDescription(selector.selectorValue as HumanBase);
    }

    private void setEnemyDescription(HumanBase enemy)
    {
        // string
        enemyDescriptionObject.reset();
        enemyDescriptionObject.setString(new string[] { String.Format("[{0}/Name]", enemy.name), String.Format("[{0}/Description]", enemy.name), String.Format("[{0}/TipStat]", enemy.name) });
        // image
        setAvatar(enemyDescriptionObject.gameObject.transform.FindChild("AvatarBrd").gameObject, Resources.Load(enemy.portraitPref) as GameObject, enemy.name);
        
    }

    /// <summary>
    /// Clears every existing child of the slot before checking the portrait, so a missing portrait
    /// or empty name leaves the slot empty. On the default XZ plane the sprite is offset by y along
    /// z; on XY it is offset along y.
    /// </summary>
    private void setAvatar(GameObject avatarObject, GameObject portrait, string portraitName, int y = -1, SpriteRoot.SPRITE_PLANE plane = SpriteRoot.SPRITE_PLANE.XZ)
    {
        if (!avatarObject) return;
        for (int i = avatarObject.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(avatarObject.transform.GetChild(i).gameObject);
        }
        if (!portrait || portraitName == string.Empty ) return;
        PackedSprite ps = (Instantiate(portrait) as GameObject).GetComponent<PackedSprite>();
        ps.transform.parent = avatarObject.transform;
        if (plane == SpriteRoot.SPRITE_PLANE.XZ)
        {
            ps.transform.localPosition = new Vector3(0, 0, y);
        }
        else
        {
            ps.transform.localPosition = new Vector3(0, y,0);

        }
        ps.SetPlane(plane);
        ps.PlayAnim(portraitName);
    }
}
