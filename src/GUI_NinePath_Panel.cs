/*
 * Setting width or height stores the value and re-lays the Left, Center and Right children, though
 * only the width moves them. updatePanel resets the width to defaultWidth.
 */
using UnityEngine;

// A stretchable panel: Left at 0, Center scaled to width, Right at width.
public class GUI_NinePath_Panel : MonoBehaviour
{
    public float defaultWidth;

    [SerializeField]
    private float panelWidth;
    [SerializeField]
    private float panelHeight;

    public float width
    {
        get { return panelWidth; }
        set { panelWidth = value; layout(); }
    }

    public float height
    {
        get { return panelHeight; }
        set { panelHeight = value; layout(); }
    }

    public void updatePanel()
    {
        width = defaultWidth;
    }

    private void layout()
    {
        Transform left = transform.FindChild("Left");
        Transform center = transform.FindChild("Center");
        Transform right = transform.FindChild("Right");
        if (left) left.localPosition = new Vector3(0, left.localPosition.y, left.localPosition.z);
        // Example: width 5 scales Center to 5 on x and moves Right to x 5; a missing child is
        // skipped.
        if (center) center.localScale = new Vector3(panelWidth, center.localScale.y, center.localScale.z);
        if (right) right.localPosition = new Vector3(panelWidth, right.localPosition.y, right.localPosition.z);
    }
}
