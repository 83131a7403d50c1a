/*
 * Lets any thread queue an action with its argument; Update then runs the whole queue on Unity's
 * main thread once per frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HomeThreadHelper : MonoBehaviour
{
    private static readonly object locker = new object();
    private static List<KeyValuePair<Action<object>, object>> queue_;

    public static void execute(Action<object> action, object parameter)
    {
        lock (locker)
        {
            if (queue_ == null) queue_ = new List<KeyValuePair<Action<object>, object>>();
            queue_.Add(new KeyValuePair<Action<object>, object>(action, parameter));
        }
    }

    void Update()
    {
        // Taken out under the lock, run outside it.
        List<KeyValuePair<Action<object>, object>> tasks;
        lock (locker)
        {
            tasks = queue_;
            // Swapping in null gives later callers a fresh list, so actions queued while these run
            // wait for the next frame.
            queue_ = null;
        }
        if (tasks == null) return;
        foreach (KeyValuePair<Action<object>, object> task in tasks)
        {
            task.Key(task.Value);
        }
    }
}
