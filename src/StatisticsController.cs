/*
 * Keeps game statistics for named profiles in one JSON file in the persistent data folder, loaded
 * on first access and written by saveStorage. The current profile is the one last named in
 * sharedData, or a new blank one if none matches; counter, list, star and kill queries read only
 * that profile. selectProfile switches the current profile and records its name so the next load
 * restores it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public class StatisticsController
{
    public enum Counters { GoldGainFromMonster, GoldGainFromPrewave, GoldGainFromSell, SoulGain, TimeSpendCommon }
    public enum Lists { Enemies, Towers, Tips }

    public class SharedData
    {
        public string lastProfileName;
        public bool isGameCenterConnected;
    }

    // Public fields are the file's contents; get-only properties are left out.
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

    private static StatisticsController instance_;
    public static StatisticsController instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = File.Exists(path) ? JsonSerializer.Deserialize<StatisticsController>(File.ReadAllText(path), options) : new StatisticsController();
                // Loaded profiles are marked downloaded; the flag itself is not stored in the
                // file.
                foreach (ValrorioProfile profile in instance_.profiles.Values) profile.downloaded = true;
                // A null name is looked up as an empty key, since a null key would make the
                // dictionary throw.
                instance_.profiles.TryGetValue(instance_.sharedData.lastProfileName ?? "", out instance_.current);
                // This blank profile is not put into profiles, and current is private, so its data
                // is not written by saveStorage.
                if (instance_.current == null) instance_.current = new ValrorioProfile();
            }
            return instance_;
        }
    }

    private static string path
    {
        get { return Path.Combine(Application.persistentDataPath, "statistics.json"); }
    }

    public SharedData sharedData = new SharedData();
    public Dictionary<string, ValrorioProfile> profiles = new Dictionary<string, ValrorioProfile>();
    private ValrorioProfile current;

    /// <summary>
    /// JsonConstructor lets the serializer build instances through this private constructor when
    /// loading.
    /// </summary>
    [JsonConstructor]
    private StatisticsController()
    {
    }

    public bool isGameCenterConnected
    {
        get { return sharedData.isGameCenterConnected; }
    }

    public int TotalStars
    {
        get { return current.stars.Values.Sum(); }
    }

    public ValrorioProfile selectProfile(string name)
    {
        // An unknown name returns null and leaves the current profile unchanged.
        if (!profiles.TryGetValue(name, out ValrorioProfile profile)) return null;
        current = profile;
        sharedData.lastProfileName = name;
        return profile;
    }

    public int getCounterValue(Counters counter)
    {
        return getCounterValue(counter.ToString());
    }

    public int getCounterValue(string name)
    {
        return current.counters.TryGetValue(name, out int value) ? value : 0;
    }

    public bool containValueInList(Lists list, string value)
    {
        return current.lists.TryGetValue(list.ToString(), out List<string> values) && values.Contains(value);
    }

    public int getMonsterKill()
    {
        // Example: Kill_Orc 3 and Kill_Wolf 2 give 5; other counters are ignored.
        return current.counters.Where(c => c.Key.StartsWith("Kill_")).Sum(c => c.Value);
    }

    public void saveStorage()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        // Overwrites the whole file with every profile and sharedData.
        File.WriteAllText(path, JsonSerializer.Serialize(this, options));
    }
}
