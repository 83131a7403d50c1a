/*
 * Splits a string into a queue of text runs and tag descriptions, in the order they appear. Each
 * '<' is tried as a tag at that exact spot; text between tags becomes a string item, and each tag
 * becomes a tagDescription holding its name, open or close kind and parameters.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class RichTextParser
{
    public class tagDescription
    {
        public enum tagType { OpenTag, CloseTag }

        public string tagName;
        public tagType type;
        public Dictionary<string, string> parameters = new Dictionary<string, string>();
    }

    // <name k=v k2="v w">, </name> or <name/>.
    private static readonly Regex tagRegex = new Regex(@"\G<(/?)(\w+)((?:\s+\w+\s*=\s*(?:""[^""]*""|[^\s>""]+))*)\s*/?>");
    /// <summary>
    /// Quoted values lose their quotes and may hold spaces; unquoted values end at whitespace or
    /// '&gt;'.
    /// </summary>
    private static readonly Regex paramRegex = new Regex(@"(\w+)\s*=\s*(?:""([^""]*)""|([^\s>""]+))");

    public static Queue<object> proceedString(string text)
    {
        Queue<object> result = new Queue<object>();
        int start = 0;
        int pos = 0;
        while ((pos = text.IndexOf('<', pos)) >= 0)
        {
            // The \G anchor makes the match start exactly at pos, never later in the text.
            Match match = tagRegex.Match(text, pos);
            if (!match.Success)
            {
                // Not a tag: the '<' stays in the text.
                pos++;
                continue;
            }
            if (pos > start) result.Enqueue(text.Substring(start, pos - start));
            tagDescription tag = new tagDescription
            {
                tagName = match.Groups[2].Value,
                type = match.Groups[1].Value == "/" ? tagDescription.tagType.CloseTag : tagDescription.tagType.OpenTag
            };
            foreach (Match p in paramRegex.Matches(match.Groups[3].Value))
            {
                // A repeated parameter keeps its last value.
                tag.parameters[p.Groups[1].Value] = p.Groups[2].Success ? p.Groups[2].Value : p.Groups[3].Value;
            }
            result.Enqueue(tag);
            // Example: "a<b x=1>c" gives "a", tag b with x=1, then "c".
            start = pos = match.Index + match.Length;
        }
        if (start < text.Length) result.Enqueue(text.Substring(start));
        return result;
    }
}
