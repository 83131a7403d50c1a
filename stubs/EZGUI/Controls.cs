// Stand-in for the EZ GUI controls: IUIListObject, UIListItemContainer, UIScrollList, UIButton.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public interface IUIListObject
{
    GameObject gameObject { get; }
    Transform transform { get; }
}

public class UIListItemContainer : MonoBehaviour, IUIListObject { }

public class UIScrollList : MonoBehaviour
{
    public Vector2 viewableArea;
    [SerializeField] List<IUIListObject> items = new List<IUIListObject>();
    [SerializeField] float scrollPosition;

    // Parents the item under the list, 100 units below the previous one (an item lacking a list object gets a container).
    public void AddItem(GameObject item)
    {
        IUIListObject o = item.GetComponent<IUIListObject>() ?? item.AddComponent<UIListItemContainer>();
        item.transform.parent = transform;
        item.transform.localPosition = new Vector3(0, -100 * items.Count, 0);
        items.Add(o);
    }

    public IUIListObject GetItem(int index) => index >= 0 && index < items.Count ? items[index] : null;
    public void ScrollListTo(float pos) => scrollPosition = pos;
}

public class UIButton : MonoBehaviour
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke;

    // A click calls the named method on the script, handing it this button when it takes one parameter.
    void OnMouseUpAsButton()
    {
        if (!scriptWithMethodToInvoke || string.IsNullOrEmpty(methodToInvoke)) return;
        MethodInfo m = Host.FindMethod(scriptWithMethodToInvoke.GetType(), methodToInvoke, x => x.GetParameters().Length < 2);
        if (m == null) return;
        ParameterInfo[] p = m.GetParameters();
        object[] args = p.Length == 0 ? null : new object[] { p[0].ParameterType.IsInstanceOfType(this) ? this : null };
        m.Invoke(scriptWithMethodToInvoke, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
