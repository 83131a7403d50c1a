/*
 * Parses one typed line into a command, runs it against the scene that Host exposes, and returns
 * text to print or an empty string. "click" finds an active object by its slash-joined hierarchy
 * path, optionally the Nth match, clicks it, then lets frames run for the settle amount; "back"
 * presses Escape and waits the same way. "screen" returns a text dump of the scene. ScreenText
 * first collects the objects whose children are words, then Walk descends from each root, printing
 * each visible text under its path and joining the word children of those objects into lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

// Typed commands: click PATH [N], back, screen, quit.
public static class Commands
{
    /// <summary>
    /// Amount handed to Host.RunFrames after a click or back, so the scene can react before the
    /// next command is read.
    /// </summary>
    const float settle = 5f;

    public static string Execute(string line)
    {
        // Runs of spaces collapse here, so the path rebuilt below always has single spaces between
        // its words.
        List<string> w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        if (w.Count == 0) return string.Empty;
        switch (w[0])
        {
            case "click":
                int n = 1;
                // The last word counts as N only when there are at least three words, so "click 5"
                // treats 5 as a path. For "click GUI/Library 2", n is 2 and the path is
                // "GUI/Library". TryParse leaves n at 0 on failure, which is why the else branch
                // resets it to 1.
                if (w.Count > 2 && int.TryParse(w[w.Count - 1], out n)) w.RemoveAt(w.Count - 1);
                else n = 1;
                string path = string.Join(" ", w.Skip(1));
                // Whole paths are compared, so objects with equal paths are told apart only by
                // their order in Host.AllObjects; Skip(n - 1) picks the Nth.
                GameObject go = Host.AllObjects().Where(g => g.activeInHierarchy && Path(g) == path).Skip(n - 1).FirstOrDefault();
                // N appears in the message only when it is above 1.
                if (go == null) return "error: no active object " + path + (n > 1 ? " " + n : "");
                Host.Click(go);
                Host.RunFrames(settle);
                return string.Empty;
            case "back":
                Host.PressKey(KeyCode.Escape);
                Host.RunFrames(settle);
                return string.Empty;
            case "screen":
                return ScreenText();
            case "quit":
                Application.Quit();
                return string.Empty;
        }
        return "error: unknown command " + w[0];
    }

    /// <summary>
    /// Builds the path by recursing up to the root, e.g. Word under Text under Description gives
    /// "Description/Text/Word"; a root is just its name.
    /// </summary>
    public static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

    /// <summary>
    /// Needs an enabled SpriteText, an active object and an enabled renderer; blank set to true
    /// also accepts whitespace-only text, so the spaces between joined words survive.
    /// </summary>
    static bool Visible(GameObject g, bool blank = false)
    {
        SpriteText t = g.GetComponent<SpriteText>();
        return t != null && t.enabled && g.activeInHierarchy && g.renderer != null && g.renderer.enabled && (blank || t.Text.Trim() != string.Empty);
    }

    // Every visible text in hierarchy order; a HintParser's words are joined per line under their output object.
    public static string ScreenText()
    {
        // These are HintParser output objects and the parents of instantiated words; their
        // children are printed as joined lines rather than one by one.
        HashSet<GameObject> outputs = new HashSet<GameObject>();
        GameObject[] all = Host.AllObjects().ToArray();
        foreach (GameObject g in all)
        {
            HintParser h = g.GetComponent<HintParser>();
            if (h != null && h.outputObject) outputs.Add(h.outputObject);
            if (g.name == "Word(Clone)" && g.transform.parent != null) outputs.Add(g.transform.parent.gameObject);
        }
        StringBuilder sb = new StringBuilder();
        // Walks start only at roots and Walk recurses into children, so each active object is
        // visited once, in hierarchy order.
        foreach (GameObject g in all.Where(g => g.transform.parent == null)) Walk(g, outputs, sb);
        // Drops the final newline; a screen with nothing visible yields an empty string.
        return sb.ToString().TrimEnd('\n');
    }

    static void Walk(GameObject g, HashSet<GameObject> outputs, StringBuilder sb)
    {
        // An inactive object cuts off its whole subtree.
        if (!g.activeInHierarchy) return;
        // A word's own text is printed grouped under its parent below, not on its own line; the
        // word is still walked for its children.
        bool word = g.transform.parent != null && outputs.Contains(g.transform.parent.gameObject);
        if (!word && Visible(g)) sb.Append(Path(g)).Append(": ").Append(g.GetComponent<SpriteText>().Text).Append('\n');
        if (outputs.Contains(g))
        {
            IEnumerable<Transform> words = Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i)).Where(t => Visible(t.gameObject, true));
            // Words whose local y and z round to the same two decimals form one line, e.g. y
            // 12.001 and 11.998 both give 12. Lines run top to bottom by descending y, then by
            // descending z.
            foreach (var l in words.GroupBy(t => (Math.Round(t.localPosition.y, 2), Math.Round(t.localPosition.z, 2))).OrderBy(l => -l.Key.Item1).ThenBy(l => -l.Key.Item2))
            {
                // Within a line, words are ordered left to right by x and concatenated, whitespace
                // runs collapse to one space, and the result is trimmed; a line that ends up empty
                // is skipped.
                string s = Regex.Replace(string.Concat(l.OrderBy(t => t.localPosition.x).Select(t => t.GetComponent<SpriteText>().Text)), @"\s+", " ").Trim();
                if (s != string.Empty)
                sb.Append(Path(g)).Append(": ").Append(s).Append('\n');
            }
        }
        // Children are visited after the object's own line, depth first.
        for (int i = 0; i < g.transform.childCount; i++) Walk(g.transform.GetChild(i).gameObject, outputs, sb);
    }
}
