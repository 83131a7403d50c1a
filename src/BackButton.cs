/*
 * A lazily created singleton that, while enabled, runs the most recently subscribed action each
 * time Escape is pressed. Subscriptions form a stack, so Unsubscribe removes the newest one
 * whichever action the caller added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BackButton : MonoBehaviour
{
    private static BackButton instance_;
    public static BackButton instance
    {
        get
        {
            if (instance_ == null) instance_ = new GameObject("BackButton").AddComponent<BackButton>();
            return instance_;
        }
    }

    public bool isEnable = true;
    private Stack<Action> actions = new Stack<Action>();

    public void Subscribe(Action action)
    {
        actions.Push(action);
    }

    public void Unsubscribe()
    {
        // Unsubscribing with nothing subscribed does nothing.
        if (actions.Count > 0) actions.Pop();
    }

    void Update()
    {
        // The last subscribed one runs and stays subscribed.
        if (isEnable && actions.Count > 0 && Input.GetKeyDown(KeyCode.Escape))
        {
            actions.Peek()();
        }
    }
}
