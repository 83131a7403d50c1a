/*
 * Adds a watcher object only if none exists; it saves the statistics storage when the application
 * pauses or quits.
 */
using UnityEngine;

public class ProfileWatcher : MonoBehaviour
{
    public static void addProfileWatcher()
    {
        if (FindObjectOfType<ProfileWatcher>() == null)
        {
            new GameObject("ProfileWatcher").AddComponent<ProfileWatcher>();
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (paused) StatisticsController.instance.saveStorage();
    }

    void OnApplicationQuit()
    {
        StatisticsController.instance.saveStorage();
    }
}
