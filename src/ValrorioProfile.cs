/*
 * One player's saved counters, named string lists and stars per key, stored as JSON.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

public class ValrorioProfile
{
    public Dictionary<string, int> counters = new Dictionary<string, int>();
    public Dictionary<string, List<string>> lists = new Dictionary<string, List<string>>();
    public Dictionary<string, int> stars = new Dictionary<string, int>();
    /// <summary>
    /// Kept out of the file; StatisticsController sets it after loading.
    /// </summary>
    [JsonIgnore]
    public bool downloaded;
}
