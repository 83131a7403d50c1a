/*
 * Loads key-text pairs once from the localization resource and substitutes them into bracketed
 * keys in strings.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class Localization
{
    private Dictionary<string, string> table = new Dictionary<string, string>();

    public Localization()
    {
        // Lines "Section/Key=Text"; blank lines and '#' comments are skipped.
        foreach (string raw in (Resources.Load("localization") as TextAsset).text.Split('\n'))
        {
            string line = raw.TrimEnd('\r');
            int eq = line.IndexOf('=');
            // eq > 0 also skips lines that begin with '=', which have no key.
            if (eq > 0 && !line.StartsWith("#"))
            {
                // The key is trimmed but the text is kept as written; a repeated key keeps its
                // last line.
                table[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
            }
        }
    }

    public string getLocalizedString(string text)
    {
        // Example: "Win [Game/Title]!" swaps the bracketed key if it is in the table; an unknown
        // key stays with its brackets.
        return Regex.Replace(text, @"\[([^\[\]]+)\]", m => table.TryGetValue(m.Groups[1].Value, out string s) ? s : m.Value);
    }
}
