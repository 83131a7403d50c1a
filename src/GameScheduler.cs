/*
 * Runs actions once their delay in game time has passed, checked each time tickTack is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameScheduler
{
    private List<KeyValuePair<float, Action>> actions = new List<KeyValuePair<float, Action>>();

    public void schedule(float delay, Action action)
    {
        actions.Add(new KeyValuePair<float, Action>(Time.time + delay, action));
    }

    public void tickTack()
    {
        // Due actions run by time, then in the order they were scheduled.
        float now = Time.time;
        List<KeyValuePair<float, Action>> due = actions.FindAll(a => a.Key <= now);
        // Removed before any runs, so an action that schedules another with zero delay waits for
        // the next tick rather than changing the list mid-loop.
        actions.RemoveAll(a => a.Key <= now);
        foreach (KeyValuePair<float, Action> item in due.OrderBy(a => a.Key))
        {
            item.Value();
        }
    }
}
