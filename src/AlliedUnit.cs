/*
 * Holds an allied unit's base damage, ranged damage and health; the upgraded properties pass each
 * value through SkillTreeController's upgradeValue for the matching Unit_ skill and round the
 * result to the nearest int.
 */
using UnityEngine;

// An allied unit; upgraded values apply the skill tree's Unit_* skills.
public class AlliedUnit : HumanBase
{
    public int damage;
    public int rangedDamage;
    public int health;

    public int upgradedDamage { get { return upgrade("Unit_Damage", damage); } }
    public int upgradedRangedDamage { get { return upgrade("Unit_RangedDamage", rangedDamage); } }
    public int upgradedHealth { get { return upgrade("Unit_Health", health); } }

    private int upgrade(string skill, int value)
    {
        return Mathf.RoundToInt(SkillTreeController.instance.upgradeValue(skill, value));
    }
}
