/*
 * On first access creates a PoolsAggregator object with a SoundsPool child holding a
 * GameObjectsPool, and hands that pool out as soundsPool.
 */
using UnityEngine;

public class PoolsAggregator : MonoBehaviour
{
    private static PoolsAggregator instance_;
    public static PoolsAggregator instance
    {
        get
        {
            // Unity's == treats a destroyed aggregator as null, so it is rebuilt with a new pool.
            if (instance_ == null)
            {
                instance_ = new GameObject("PoolsAggregator").AddComponent<PoolsAggregator>();
                GameObject pool = new GameObject("SoundsPool");
                pool.transform.parent = instance_.transform;
                instance_.soundsPool = pool.AddComponent<GameObjectsPool>();
            }
            return instance_;
        }
    }

    public GameObjectsPool soundsPool;
}
