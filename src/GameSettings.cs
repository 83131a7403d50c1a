/*
 * Exposes the last awakened settings object as instance and clears it only when that same object
 * is destroyed.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{
    private static GameSettings instance_;
    public static GameSettings instance
    {
        get { return instance_; }
    }

    void Awake()
    {
        instance_ = this;
    }

    void OnDestroy()
    {
        if (instance_ == this) instance_ = null;
    }
}
