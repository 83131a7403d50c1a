/// <summary>
/// A tower with poison stats; its duration grows by the skill &lt;towerType&gt;_PoisonDuration.
/// </summary>
public class PoisonMageTower : TowerBase
{
    public int poisonDamage;
    public float poisonDuration;

    public float upgradedPoisonDuration { get { return upgrade("PoisonDuration", poisonDuration); } }
}
