/*
 * Loads every skill's per-level values once from the skills resource and answers lookups through a
 * lazily created single instance. A skill's level comes from the statistics counter of the same
 * name, so values follow the current profile. upgradeValue treats the value at that level as a
 * fraction added to a base value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class SkillTreeController
{
    public class Skill
    {
        public string name;
        public float[] values;

        public float skillFirstValue
        {
            get { return values[0]; }
        }
    }

    private static SkillTreeController instance_;
    public static SkillTreeController instance
    {
        get
        {
            if (instance_ == null) instance_ = new SkillTreeController();
            return instance_;
        }
    }

    private Dictionary<string, Skill> skills = new Dictionary<string, Skill>();

    private SkillTreeController()
    {
        // Lines "name=v0;v1;...": the value at each learned level.
        foreach (string line in (Resources.Load("skills") as TextAsset).text.Split('\n'))
        {
            string[] pair = line.Trim().Split('=');
            // Lines without exactly one '=' are skipped; a value that is not a number makes
            // float.Parse throw and stops the loading.
            if (pair.Length != 2) continue;
            skills[pair[0]] = new Skill { name = pair[0], values = Array.ConvertAll(pair[1].Split(';'), v => float.Parse(v, CultureInfo.InvariantCulture)) };
        }
    }

    // The learned level is the statistics counter of the skill's name, up to the last level.
    private int level(Skill skill, int add = 0)
    {
        // Example: values 0;0.1;0.2 with counter 5 give level 2 and value 0.2; with counter 1, add
        // 1 also gives level 2.
        return Math.Min(StatisticsController.instance.getCounterValue(skill.name) + add, skill.values.Length - 1);
    }

    public Skill getSkill(string name)
    {
        skills.TryGetValue(name, out Skill skill);
        return skill;
    }

    public float getSkillValue(string name)
    {
        Skill skill = getSkill(name);
        return skill == null ? 0 : skill.values[level(skill)];
    }

    public float getSkillValueForNextLevel(string name)
    {
        Skill skill = getSkill(name);
        return skill == null ? 0 : skill.values[level(skill, 1)];
    }

    public float upgradeValue(string skill, float value)
    {
        // Example: value 10 with skill value 0.2 gives 12; an unknown skill gives 0 and leaves 10.
        return value * (1 + getSkillValue(skill));
    }
}
