/*
 * Returns an object to the pool by hiding it and parenting it under this pool.
 */
using UnityEngine;

public class GameObjectsPool : MonoBehaviour
{
    public void recycleGameObject(GameObject go)
    {
        go.SetActive(false);
        go.transform.parent = transform;
    }
}
