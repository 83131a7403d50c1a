/// <summary>
/// A tower with ice stats; its duration grows by the skill &lt;towerType&gt;_IceDuration.
/// </summary>
public class IceMageTower : TowerBase
{
    public float icePercent;
    public float iceDuration;

    public float upgradedIceDuration { get { return upgrade("IceDuration", iceDuration); } }
}
