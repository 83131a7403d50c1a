/// <summary>
/// A tower with buff time and ability power, the latter upgradable by skill.
/// </summary>
public class CastTower : TowerBase
{
    public float buffedTime;
    public float abilityPower;

    public float upgradedAbilityPower { get { return upgrade("AbilityPower", abilityPower); } }
}
