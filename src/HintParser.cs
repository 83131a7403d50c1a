/*
 * Builds a layout of instantiated sprite pieces from localized rich text. setString localizes a
 * key; setParsingString then resets offsets, format and the current line, and passes each item
 * from RichTextParser.proceedString to withdrawObject. Plain text is split into word and space
 * runs, and each run becomes a SpriteText prefab. Tags either change the format, break the line,
 * or compute a value that is output as text. All pieces go through one layout method that wraps at
 * width, places the piece and centres the line when needed.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

public class HintParser : MonoBehaviour
{
    /// <summary>
    /// Line step multiplier. A line break moves down by size × 1.05, so size 20 moves 21; the final
    /// line in height counts at plain size.
    /// </summary>
    private const float heightOffsetMod = 1.05f;

    #region Declarations

    /// <summary>
    /// Lets the splitting lambda take both the list and the pending run by ref, so it can empty the
    /// run after storing it.
    /// </summary>
    private delegate void addStr(ref List<String> strList, ref String str);

    /// <summary>
    /// XY moves lines down the local y axis. XZ lays text pieces flat, rotated 90 degrees on x, and
    /// moves lines along negative z.
    /// </summary>
    public enum Plane 
    {
        XY, XZ
    }

    /// <summary>
    /// One font state: character size, alignment and the Resources path of the prefab each text run
    /// is made from. An empty path means plain text produces nothing.
    /// </summary>
    [Serializable]
    public class TextFormat : ICloneable
    {
        public int size = 17;
        public SpriteText.Alignment_Type aligment;
        public string textGO = String.Empty;

        /// <summary>
        /// Applies size and alignment to a new SpriteText and returns it. The prefab path is read
        /// by the caller instead.
        /// </summary>
        public SpriteText setFormat(SpriteText spText)
        {
            spText.SetCharacterSize(size);
            spText.SetAlignment(aligment);
            return spText;
        }

        /// <summary>
        /// Copies each field. A saved entry must not share an instance with the format that later
        /// tags edit.
        /// </summary>
        public object Clone()
        {
            return new TextFormat() { size = size, aligment = aligment, textGO = textGO };
        }
    }

    #endregion

    /// <summary>
    /// Default parent for the generated pieces when a call passes none.
    /// </summary>
    public GameObject outputObject;

	public Plane hintPlane = Plane.XZ;

    /// <summary>
    /// Pieces on the line being built. Their summed renderer widths drive wrapping and centring,
    /// and the list is cleared at each new line.
    /// </summary>
    private List<GameObject> currentString = new List<GameObject>();

    /// <summary>
    /// Parent for the pieces of the current call, chosen in setParsingString or reset.
    /// </summary>
    private GameObject currentOutputObject;

    /// <summary>
    /// Base format set in the inspector. resetFormat copies it, so parsing never changes it.
    /// </summary>
    public TextFormat curTextFormat = new TextFormat();

    /// <summary>
    /// Format in force while parsing. Opening font tags edit it and closing tags replace it with
    /// the popped entry.
    /// </summary>
    private TextFormat textFormat = new TextFormat();

    /// <summary>
    /// Saved formats, one per open font tag, above the bottom entry placed by resetFormat.
    /// </summary>
    private Stack<TextFormat> formatStack = new Stack<TextFormat>();

    /// <summary>
    /// X position of the next piece on the current line. Left alignment adds each piece's width;
    /// centring recomputes it.
    /// </summary>
    private float horizontalOffset = 0;

    /// <summary>
    /// Distance from the top to the current line. Each break adds the line step plus any indent.
    /// </summary>
    private float verticalOffset = 0;

    /// <summary>
    /// Widest line found in this call. It is updated only while width is 0.
    /// </summary>
    private float maxWidth = 0;

    // The width the last call measured, so the next call measures again instead of wrapping at it.
    private float measuredWidth = 0;

	/// <summary>
	/// Pushes a copy of the current format, so later edits leave the pushed entry as it was.
	/// </summary>
	public void saveFormat()
	{
				formatStack.Push(textFormat.Clone() as TextFormat);
	}
	

    /// <summary>
    /// The bottom stack entry is the textFormat object itself, not a copy, so edits to textFormat
    /// also show in it.
    /// </summary>
    public void resetFormat()
    {
        textFormat = curTextFormat.Clone() as TextFormat;

        formatStack.Clear();
        formatStack.Push(textFormat);
    }

	/// <summary>
	/// Returns the format saved by the matching opening tag. More close tags than open ones pop the
	/// bottom entry, and past that Stack.Pop throws on the empty stack.
	/// </summary>
	public TextFormat prevFormat() {
		return formatStack.Pop ();
	}

    #region PublicInterface

    /// <summary>
    /// Wrap width. 0 means no wrapping; after such a call it holds the widest measured line.
    /// </summary>
    public float width = 0;

    /// <summary>
    /// Total text height, set at the end of setParsingString.
    /// </summary>
    protected float height = 0;

    /// <summary>
    /// True while a GameSettings instance exists. Unit and tower values then show their upgraded
    /// numbers.
    /// </summary>
    public bool updateWithSkilltree
    {
        get
        {
            return GameSettings.instance != null;
        }
    }

    /// <summary>
    /// Handles only the one-argument form: the key is localized and parsed into outputObject. Any
    /// other argument count does nothing.
    /// </summary>
    public virtual void setString(params string[] text)
    {
        if (text.Length == 1)
        {
            setParsingString(TheGame.localization.getLocalizedString(text[0]), outputObject);
        }
    }

    /// <summary>
    /// Returns without output when neither outObject nor outputObject is set. Earlier children are
    /// not removed here; reset does that.
    /// </summary>
    protected void setParsingString(string text, GameObject outObject = null)
    {
        currentOutputObject = (outObject == null) ? outputObject : outObject;
        if (currentOutputObject == null)
        {
            return;
        }

        Queue<object> parsedString = RichTextParser.proceedString(text);

        object parsedObject = null;
        horizontalOffset = 0;
        verticalOffset = 0;
        maxWidth = 0;
        currentString.Clear();
        // Offsets, format and a measured width are reset on each call so earlier text does not carry
        // over.
        resetFormat();
        // For example, if the last call measured 240 and width is still 240, width drops to 0 and
        // this text is measured afresh. A width the caller set to another value stays fixed.
        if (width == measuredWidth)
        {
            width = 0;
        }

        // Items are handled in order on shared state, so a font tag affects only the pieces after
        // it.
        while (parsedString.Count > 0)
        {
            parsedObject = parsedString.Dequeue();
            withdrawObject(parsedObject);
        }

        // With size 20 throughout and one break, the height is 21 for the first line plus 20 for
        // the last, giving 41.
        this.height = verticalOffset + getHeightOffset(false);
        // With no fixed width the widest line measured becomes the width until the next call.
        if (width == 0)
        {
            // This also measures the last line, which no nextString call has recorded.
            width = measuredWidth = checkMaxWidth();
        }
    }

    /// <summary>
    /// The target is chosen like in setParsingString.
    /// </summary>
    public virtual void reset(GameObject outObject = null)
    {
        currentOutputObject = (outObject == null) ? outputObject : outObject;

        // Удаление старых объектов из контейнера
        for (int i = 0; i < currentOutputObject.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // the loop and every child is reached by index.
            Destroy(currentOutputObject.transform.GetChild(i).gameObject);
        }
    }

    #endregion

    #region Parsing methods

    /// <summary>
    /// Dispatches by exact runtime type. An item of any other type produces nothing.
    /// </summary>
    private void withdrawObject(object obj)
    {
        if (obj.GetType() == typeof(String))
        {
            withdrawObject(obj as string);
        }

        if (obj.GetType() == typeof(RichTextParser.tagDescription))
        {
            withdrawObject(obj as RichTextParser.tagDescription);
        }
    }

    /// <summary>
    /// With an empty prefab path the text is dropped. Otherwise each run becomes its own piece, so
    /// wrapping can only break between runs.
    /// </summary>
    private void withdrawObject(string str)
    {
        if (textFormat.textGO != String.Empty)
        {
            string[] splitedStrings = splitString(str);
            foreach (var item in splitedStrings)
            {
                // A run of only spaces is skipped at the start of a line, so wrapped and new lines
                // do not begin with blanks.
                if (item.Replace(" ", "") == String.Empty && currentString.Count == 0)
                {
                    continue;
                }

                // The prefab is loaded by the path from the current font tag.
                GameObject preGo = Instantiate(Resources.Load(textFormat.textGO)) as GameObject;

				if (hintPlane.Equals(Plane.XY))
				{
					preGo.transform.localEulerAngles = Vector3.zero;
				}
				else
				if (hintPlane.Equals(Plane.XZ))
				{
					// Turns the sprite to lie in the XZ plane, matching the z-axis line step used
					// in layout.
					preGo.transform.localEulerAngles = new Vector3(90, 0, 0);
				}

                SpriteText preSpText = preGo.GetComponent<SpriteText>();
                textFormat.setFormat(preSpText);

                // Each piece gets the current wrap width as its maxWidth; 0 when there is no
                // wrapping.
                preSpText.maxWidth = width;
                // Each run is looked up in localization again, after the whole text was already
                // localized in setString.
                preSpText.Text = TheGame.localization.getLocalizedString(item);

                withdrawObject(preGo);
            }
        }
    }

    /// <summary>
    /// Tag names match case-sensitively, and unknown tags give no output. Only processingFormat
    /// checks whether a tag is a closing one; the other handlers act on any tag with their name.
    /// </summary>
    private void withdrawObject(RichTextParser.tagDescription tag)
    {
        switch (tag.tagName)
        {
            case "br":
                processingBR(tag);
                break;
            case "font":
                processingFormat(tag);
                break;
            case "tower":
                processingObject(tag);
                break;
            case "enemy":
                processingObject(tag);
                break;
            case "unit":
                processingObject(tag);
                break;
            case "image":
                processingImage(tag);
                break;
            case "stat":
                processingStatistic(tag);
                break;
            case "achieve":
                processingAchievement(tag);
                break;
            case "skill":
                processingSkill(tag);
                break;
            default:
                break;
        }
    }

    private void withdrawObject(GameObject goToOutput)
    {
        float curStringWidth = 0;
        foreach (var item in currentString)
        {
            curStringWidth += item.renderer.bounds.size.x;
        }
        curStringWidth += goToOutput.renderer.bounds.size.x;

        if (width != 0 && curStringWidth > width)
        {
            SpriteText sp = goToOutput.GetComponent<SpriteText>();
            // Whitespace that would overflow is dropped instead of starting a new line.
            if (sp != null && sp.Text.Replace(" ", String.Empty) == String.Empty)
            {
                Destroy(goToOutput);
                return;
            }

            nextString();
            curStringWidth = goToOutput.renderer.bounds.size.x;
        }

        // The piece takes the container's layer as well as its parent.
        goToOutput.transform.parent = currentOutputObject.transform;
        goToOutput.layer = currentOutputObject.layer;
		if (hintPlane.Equals(Plane.XY))
		{
        	// The base is the piece's own position as read after parenting. The line moves down on
        	// y for XY and along negative z for XZ.
        	goToOutput.transform.localPosition = new Vector3(goToOutput.transform.position.x + horizontalOffset, goToOutput.transform.position.y - verticalOffset, goToOutput.transform.position.z);
		}
		else
		if (hintPlane.Equals(Plane.XZ))
		{
			goToOutput.transform.localPosition = new Vector3(goToOutput.transform.position.x + horizontalOffset, goToOutput.transform.position.y, goToOutput.transform.position.z - verticalOffset);
		}
        currentString.Add(goToOutput);

        // Only left alignment advances the offset here. Centring recomputes every position below.
        if (textFormat.aligment == SpriteText.Alignment_Type.Left)
            horizontalOffset += goToOutput.renderer.bounds.size.x;

        // Example: width 300 and a 120-wide line start at 90. Each piece is placed at the running
        // offset, which replaces the x set above.
        if (width != 0 && (textFormat.aligment == SpriteText.Alignment_Type.Center))
        {
            horizontalOffset = width / 2 - curStringWidth / 2;

            foreach (var item in currentString)
            {
                item.transform.localPosition = new Vector3(horizontalOffset, item.transform.localPosition.y, item.transform.localPosition.z);
                horizontalOffset += item.renderer.bounds.size.x;
            }
        }
    }

    #endregion

    #region processingWithdraw methods

    /// <summary>
    /// Reads an optional integer indent that is added to the line step. A missing or non-integer
    /// value counts as 0. At size 20, indent 5 moves down 21 + 5 = 26.
    /// </summary>
    private void processingBR(RichTextParser.tagDescription tag)
    {
        string indentStr = getTagParameter(tag, "indent");
        int indent = 0;

        if (indentStr != null)
        {
            try
            {
                indent = int.Parse(indentStr);
            }
            catch (Exception)
            {
                indent = 0;
            }
        }

        nextString(indent);
    }

    /// <summary>
    /// Size is parsed as an integer, name sets the prefab path, and align is matched
    /// case-insensitively against the SpriteText alignment names. Parameters that are not given
    /// keep the values of the saved format.
    /// </summary>
    private void processingFormat(RichTextParser.tagDescription tag)
    {
        if (tag.type == RichTextParser.tagDescription.tagType.CloseTag)
        {
            textFormat = prevFormat();
            return;
        }

        // Each opening font tag pushes the format in force for its close tag to pop.
        saveFormat();

        string strSize = getTagParameter(tag, "size");
        string strTextGO = getTagParameter(tag, "name");
        string strAlignment = getTagParameter(tag, "align");

        if (strSize != null)
        {
            textFormat.size = int.Parse(strSize);
        }

        if (strTextGO != null)
        {
            textFormat.textGO = strTextGO;
        }

        if (strAlignment != null)
        {
            textFormat.aligment = (SpriteText.Alignment_Type)Enum.Parse(typeof(SpriteText.Alignment_Type), strAlignment, true);
        }
    }

    /// <summary>
    /// Needs both path (a Resources prefab) and name (an animation). Without either it outputs
    /// "(ERR!)", which shows only if the current format has a text prefab.
    /// </summary>
    private void processingImage(RichTextParser.tagDescription tag)
    {
        string strTextGOName = getTagParameter(tag, "path");
        string strTextId = getTagParameter(tag, "name");

        if (strTextGOName == null || strTextId == null)
        {
            withdrawObject("(ERR!)");
            return;
        }

        GameObject img = Instantiate(Resources.Load(strTextGOName)) as GameObject;
        PackedSprite sp = img.GetComponent<PackedSprite>();

        // The animation is played only when the PackedSprite has one by that name; the image is
        // laid out like a word either way.
        UVAnimation anim = sp.GetAnim(strTextId);

        if (anim != null)
        {
            sp.DoAnim(strTextId);
        }

        withdrawObject(img);
    }

    /// <summary>
    /// The tag name picks the library array, and the name parameter must equal a prefab's
    /// GameObject name exactly. The value found goes out as text.
    /// </summary>
    private void processingObject(RichTextParser.tagDescription tag)
    {
        string readableTagName = tag.tagName;

        string strObjName = getTagParameter(tag, "name");
        string strObjParam = getTagParameter(tag, "type");

        if (strObjName == null || strObjParam == null)
        {
            withdrawObject("(ERR!)");
            return;
        }

        GameObject curObj = Array.Find<GameObject>(TheGame.instance.objectsLibrary.getArray(readableTagName),
                                                   x => x.name == strObjName);

        String result = String.Empty;

        // UnityEngine.Object converts to false for null, so a missing prefab gives
        // "ObjectNotFound!".
        if (curObj == false)
        {
            result = "ObjectNotFound!";
        }
        else
        {
            switch (readableTagName)
            {
                case "unit":
                    result = processingObject(tag, curObj.GetComponent<AlliedUnit>());
                    break;
                case "enemy":
                    result = processingObject(tag, curObj.GetComponent<EnemyBase>());
                    break;
                case "tower":
                    result = processingObject(tag, curObj.GetComponent<TowerBase>());
                    break;
                default:
                    result = "(ERR!)";
                    break;
            }
        }

        withdrawObject(result);
    }

    /// <summary>
    /// Damage and health use the upgraded fields while updateWithSkilltree is true. Resistances
    /// always come from TotalResistance.
    /// </summary>
    private string processingObject(RichTextParser.tagDescription tag, AlliedUnit unit)
    {
        string result = String.Empty;
        string strObjParam = getTagParameter(tag, "type");

        switch (strObjParam)
        {
            case "damage":
                result = updateWithSkilltree ? unit.upgradedDamage.ToString() : unit.damage.ToString();
                break;
            case "damageRanged":
                result = updateWithSkilltree ? unit.upgradedRangedDamage.ToString() : unit.rangedDamage.ToString();
                break;
            case "health":
                result = updateWithSkilltree ? unit.upgradedHealth.ToString() : unit.health.ToString();
                break;
            case "resistPhys":
                result = HumanBase.Resistance.convertToString(unit.TotalResistance(HumanBase.DamageType.Physical));
                break;
            case "resistMag":
                result = HumanBase.Resistance.convertToString(unit.TotalResistance(HumanBase.DamageType.Magic));
                break;
            default:
                result = "UnknownParam";
                break;
        }

        return result;
    }

    /// <summary>
    /// Enemy values have no upgraded variant, and "penalty" reads power.
    /// </summary>
    private string processingObject(RichTextParser.tagDescription tag, EnemyBase enemy)
    {
        string result = String.Empty;
        string strObjParam = getTagParameter(tag, "type");

        switch (strObjParam)
        {
            case "damage":
                result = enemy.damage.ToString();
                break;
            case "damageRanged":
                result = enemy.rangedDamage.ToString();
                break;
            case "health":
                result = enemy.health.ToString();
                break;
            case "penalty":
                result = enemy.power.ToString();
                break;
            case "reward":
                result = enemy.reward.ToString();
                break;
            case "speed":
                result = enemy.speed.ToString();
                break;
            case "resistPhys":
                result = HumanBase.Resistance.convertToString(enemy.TotalResistance(HumanBase.DamageType.Physical));
                break;
            case "resistMag":
                result = HumanBase.Resistance.convertToString(enemy.TotalResistance(HumanBase.DamageType.Magic));
                break;
            default:
                result = "UnknownParam";
                break;
        }

        return result;
    }

    /// <summary>
    /// Keys made of several words accept two spellings. Keys for a particular tower subclass give
    /// an empty string when the tower is not that subclass.
    /// </summary>
    private string processingObject(RichTextParser.tagDescription tag, TowerBase tower)
    {
        string result = String.Empty;
        string strObjParam = getTagParameter(tag, "type");
            

        switch (strObjParam)
        { 
            case "damage":
                result = updateWithSkilltree ? tower.upgradedDamage.ToString() : tower.Damage.ToString();
                break;
            case "speed":
                // The reload time is mapped to a localized speed label by convertSpeedToStr.
                result = updateWithSkilltree ? convertSpeedToStr(tower.upgradedReloadTime) : convertSpeedToStr(tower.ReloadTime);
                break;
            case "speedNumeric":
            case "speednumeric":
                // Both branches round up to a whole number, so 2.2 gives "3".
                result = updateWithSkilltree ? Mathf.CeilToInt(tower.upgradedReloadTime).ToString() : Mathf.CeilToInt(tower.ReloadTime).ToString("0");
                break;
            case "cost":
                result = updateWithSkilltree ? tower.upgradedCost.ToString() : tower.Cost.ToString();
                break;
			case "buffDuration":
			case "buffduration":
				CastTower souskaTower = tower as CastTower;
				if (souskaTower)
				{
					result = souskaTower.buffedTime.ToString();
					// For the Demonessa tower type, the charm duration replaces buffedTime.
					if (tower.towerType == TowerBase.TowerType.Demonessa)
					{
						result = updateWithSkilltree ? (souskaTower as DemonessTower).upgradedCharmDuration.ToString("0.##") : souskaTower.buffedTime.ToString("0.##");
					}
				}
				break;
			case "poisonDamage":
			case "poisondamage":
				PoisonMageTower poisoner = tower as PoisonMageTower;
				if (poisoner)
				{
					result = poisoner.poisonDamage.ToString();
				}
				break;
			case "poisonDuration":
			case "poisonduration":
				poisoner = tower as PoisonMageTower;
				if (poisoner)
				{
					result = updateWithSkilltree ? poisoner.upgradedPoisonDuration.ToString() : poisoner.poisonDuration.ToString();
				}
				break;
			case "icePercent":
			case "icepercent":
				IceMageTower icyTower = tower as IceMageTower;
				if (icyTower)
				{
					// A fraction shown as a percent: 0.3 gives "30".
					result = (icyTower.icePercent * 100).ToString();
				}
				break;
			case "iceDuration":
			case "iceduration":
				icyTower = tower as IceMageTower;
				if (icyTower)
				{
					result = updateWithSkilltree ? icyTower.upgradedIceDuration.ToString() : icyTower.iceDuration.ToString();
				}
				break;
			case "corruptionPercent":
			case "corruptionpercent":
				souskaTower = tower as CastTower;
				if (souskaTower)
				{
					// Formatted with at most two decimals: 0.125 gives "12.5".
					result = updateWithSkilltree ? (souskaTower.upgradedAbilityPower * 100).ToString("0.##") : (souskaTower.abilityPower * 100).ToString("0.##");
				}
				break;
			case "slowPercent":
			case "slowpercent":
				DemonessTower demon = tower as DemonessTower;
				if (demon)
				{
					// Shows how much speed is removed: a slowdownMod of 0.6 gives "40".
					result = (100 - demon.slowdownMod * 100).ToString();
				}
				break;
            default:
                result = "UnknownParam";
                break;
        }

        return result;
    }

    private void processingStatistic(RichTextParser.tagDescription tag)
    {
        string result = String.Empty;
        String paramName = getTagParameter(tag, "name");

        switch (paramName)
        {
            // Gold is the sum of the monster, prewave and sell counters.
            case "gold":
                int score = 0;
                score += StatisticsController.instance.getCounterValue(StatisticsController.Counters.GoldGainFromMonster);
                score += StatisticsController.instance.getCounterValue(StatisticsController.Counters.GoldGainFromPrewave);
                score += StatisticsController.instance.getCounterValue(StatisticsController.Counters.GoldGainFromSell);
                result = score.ToString();
                break;

            case "stars":
                int stars;
                stars = StatisticsController.instance.TotalStars;
                result = stars.ToString();
                break;

            case "souls":
                int souls;
                souls = StatisticsController.instance.getCounterValue(StatisticsController.Counters.SoulGain);
                result = souls.ToString();
                break;

            case "kills":
                int kills = StatisticsController.instance.getMonsterKill();
                result = kills.ToString();
                break;

            case "spentTime":
                int inSec = StatisticsController.instance.getCounterValue(StatisticsController.Counters.TimeSpendCommon);
                int min = 0;
                int sec = 0;
                // min holds whole hours and sec whole minutes, matching the labels. 5400 s gives 1
                // and 30; 1500 s gives 0 and 25.
                if (inSec > 0)
                {
                    min = inSec / 3600;
                    sec = (min == 0) ? inSec / 60 : (inSec % 3600) / 60;
                }

                result = String.Format("{0} {1} {2} {3}", min.ToString(), TheGame.localization.getLocalizedString("[Stat/Hours]"), sec.ToString(), TheGame.localization.getLocalizedString("[Stat/Minutes]"));

                break;

            default:
                // Any other name is passed on as a counter name.
                result = StatisticsController.instance.getCounterValue(paramName).ToString();
                break;
        }

        withdrawObject(result);
    }

    private void processingAchievement(RichTextParser.tagDescription tag)
    {
        String result = String.Empty;
        string achieveName = getTagParameter(tag, "name");

        // An unknown achievement shows "ObjectNotFound!", as an unknown object does.
        result = Achievements.instance.ToList().Find(
            obj => obj.ident == achieveName)?.stat_count.ToString() ?? "ObjectNotFound!";

        withdrawObject(result);
    }

    /// <summary>
    /// learned is how far the current value has moved from the first value, and fuSum is the gain
    /// at the next level. With first 0.1, current 0.2 and next 0.3 in percent mode the text is
    /// "10+10%". When both are 0 the result is empty and nothing is output.
    /// </summary>
    private void processingSkill(RichTextParser.tagDescription tag)
    {
        string result = String.Empty;
        string skillName = getTagParameter(tag, "name");
        string skillType = getTagParameter(tag, "type");
        string reverse = getTagParameter(tag, "reverseValue");

        float curValue = SkillTreeController.instance.getSkillValue(skillName);
        float startValue = SkillTreeController.instance.getSkill(skillName).skillFirstValue;
        float nextValue = SkillTreeController.instance.getSkillValueForNextLevel(skillName);

        float fuSum = Mathf.Abs(nextValue - curValue);
        float learned = Math.Abs(curValue - startValue);
        float firstvalue = SkillTreeController.instance.getSkill(skillName).skillFirstValue;

        if (skillType == "percent")
        {
            if (fuSum > 0)
            {
                if (learned > 0)
                {
                    // Percent mode multiplies by 100 and keeps at most one decimal.
                    result = String.Format("{0:0.#}+{1:0.#}%", learned * 100, fuSum * 100);
                }
                else
                {
                    result = String.Format("{0:0.#}%", fuSum * 100);
                }
            }
            else
            {
                if (learned > 0)
                {
                    result = String.Format("{0:0.#}%", learned * 100);
                }
            }
        }
        else
        {
            if (fuSum > 0)
            {
                if (learned > 0)
                {
                    result = String.Format("{0}+{1}", learned, fuSum);
                }
                else
                {
                    result = String.Format("{0}", fuSum);
                }
            }
            else
            {
                if (learned > 0)
                {
                    result = String.Format("{0}", learned);
                }
            }
        }


        withdrawObject(result);
    }

    /// <summary>
    /// Difference between a value and its first value. The default direction is firstValue − value,
    /// so 0.8 against 1.0 gives 0.2.
    /// </summary>
    private float getFraction(float value, float firstValue, bool reversValue = true)
    {
        if (!reversValue)
        {
            return value - firstValue;
        }
        else
        {
            return firstValue - value;
        }
    }

    #endregion

    //default methods
    /// <summary>
    /// Получение значения параметра тэга
    /// </summary>
    /// <param name="tag">Виновный тэг</param>
    /// <param name="paramName">Название искомого параметра</param>
    /// <returns>Значение, либо null</returns>
    private string getTagParameter(RichTextParser.tagDescription tag, string paramName)
    {
        if (tag.parameters.ContainsKey(paramName))
        {
            return tag.parameters[paramName];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Начало новой строки
    /// </summary>
    /// <param name="indent">отступ от предыдущей</param>
    private void nextString(int indent = 0)
    {
        // The step uses the size in force now. checkMaxWidth must run before Clear, or the
        // finished line would measure 0.
        verticalOffset += getHeightOffset() + indent;
        horizontalOffset = 0;
        checkMaxWidth();

        currentString.Clear();
    }

    private float getCurrentStringWidth()
    {
        float currentWidth = 0;
        // Sums the renderer widths of the pieces on the current line.
        Array.ForEach(currentString.ToArray(), input => { currentWidth += input.renderer.bounds.size.x; });
        return currentWidth;
    }

    private float checkMaxWidth()
    {
        // With a fixed width nothing is measured and maxWidth stays as it was.
        if (width == 0)
        {
            float currentWidth = getCurrentStringWidth();
            this.maxWidth = Mathf.Max(maxWidth, currentWidth);
        }

        return maxWidth;
    }

    /// <summary>
    /// Splits text into alternating runs of non-spaces and spaces. "a  bc d" gives "a", "  ", "bc",
    /// "  ", "d"; the single space before d is doubled.
    /// </summary>
    private string[] splitString(string str)
    {
        bool isNouseString = false;
        List<string> splitedStringList = new List<string>();

        string strToAdd = String.Empty;


        addStr addString = (ref List<String> strList, ref String word) =>
        {
            // A lone space is stored as two spaces; empty runs, such as at a leading space, are
            // not stored.
            word = (word == " ") ? "  " : word;
            if (word != String.Empty) strList.Add(word);
            word = String.Empty;
        };

        foreach (var item in str)
        {
            if (item == ' ')
            {
                if (!isNouseString)
                {
                    addString(ref splitedStringList, ref strToAdd);
                    isNouseString = true;
                }

                strToAdd += " ";
            }
            else
            {
                if (isNouseString)
                {
                    addString(ref splitedStringList, ref strToAdd);
                    isNouseString = false;
                }

                strToAdd += item;
            }
        }
        addString(ref splitedStringList, ref strToAdd);

        return splitedStringList.ToArray();
    }

    /// <summary>
    /// Maps reload time to a localization key by band: up to 1.5 very high, up to 2.5 high, up to 4
    /// average, up to 6 slow, above 6 very slow. For example 2.0 is high and 4.0 is average.
    /// </summary>
    private String convertSpeedToStr(float speed)
    {
        string result = "unknown";

        if (speed <= 1.5)
            result = "[speed/VeryHigh]";

        if (speed > 1.5 && speed <= 2.5)
            result = "[speed/High]";

        if (speed > 2.5 && speed <= 4)
            result = "[speed/Average]";

        if (speed > 4 && speed <= 6)
            result = "[speed/Slow]";

        if (speed > 6)
            result = "[speed/VerySlow]";

        return TheGame.localization.getLocalizedString(result);
    }

    /// <summary>
    /// Line step for the current size. Passing false gives the plain size, which setParsingString
    /// uses for the last line.
    /// </summary>
    private float getHeightOffset(bool withMod = true)
    {
        return textFormat.size * (withMod ? heightOffsetMod : 1);
    }
}
