/*
 * Stores a tower's base stats and derives upgraded ones through SkillTreeController.
 */
using UnityEngine;

// A tower; each upgradedX is X with the skill <towerType>_<X> applied.
public class TowerBase : MonoBehaviour
{
    public enum TowerType { Archer, IceMage, PoisonMage, Demonessa }

    public int Damage;
    public float ReloadTime;
    public int Cost;
    public TowerType towerType;

    public int upgradedDamage { get { return upgrade("Damage", Damage); } }
    public float upgradedReloadTime { get { return upgrade("ReloadTime", ReloadTime); } }
    public int upgradedCost { get { return upgrade("Cost", Cost); } }

    protected float upgrade(string name, float value)
    {
        return SkillTreeController.instance.upgradeValue(towerType + "_" + name, value);
    }

    protected int upgrade(string name, int value)
    {
        // Example: Damage 7 with skill value 0.1 gives 7.7, rounded to 8; Mathf.RoundToInt sends
        // exact halves to the even number.
        return Mathf.RoundToInt(upgrade(name, (float)value));
    }
}
