/// <summary>
/// A cast tower with a slowdown modifier and a charm duration upgradable by skill.
/// </summary>
public class DemonessTower : CastTower
{
    public float slowdownMod;

    public float upgradedCharmDuration { get { return upgrade("CharmDuration", buffedTime); } }
}
