using UnityEngine;

// A build menu entry: its icons and the towers it upgrades to.
public class BuildOrder : MonoBehaviour
{
    public string circleType;
    public string buttonIcon;
    public GameObject[] towersToBuild;
}
