/*
 * Lists tips set in the inspector, each with a name, a library flag and an image string defaulting
 * to empty.
 */
using UnityEngine;
using System;

public class Tips : MonoBehaviour
{
    [Serializable]
    public class Tip
    {
        public string tipName;
        public bool showInLibrary;
        public string imgPref = string.Empty;
    }

    public bool openAllTips;
    public Tip[] tips;
}
