/*
 * Base class for GUI behaviours. It finds a direct child by name and returns that child's
 * component or GameObject, or null when there is no such child; close destroys the object.
 */
using UnityEngine;

public class BaseGuiControl : MonoBehaviour 
{
	protected T bindControl<T>(string name) where T : Component
	{
		Transform tr = transform.FindChild(name);
		if (tr == null)
		{
			return null;
		}

		return tr.GetComponent<T>();
	}

	protected GameObject bindGameObject(string name)
	{
		Transform tr = transform.FindChild(name);
		if (tr == null)
		{
			return null;
		}

		return tr.gameObject;
	}

	public virtual void close()
	{
		Destroy(gameObject);
	}
}
