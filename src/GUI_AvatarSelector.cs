using UnityEngine;

// An avatar in a library list; isSelect shows the child Selection mark.
public class GUI_AvatarSelector : MonoBehaviour
{
    public object selectorValue;
    public bool isActive;
    public GameObject avatar;
    public UIButton button;
    public PackedSprite circle, inner, icon;

    [SerializeField]
    private bool selectState;

    public bool isSelect
    {
        get { return selectState; }
        set
        {
            selectState = value;
            transform.FindChild("Selection").gameObject.SetActive(value);
        }
    }
}
