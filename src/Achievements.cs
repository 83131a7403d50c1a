/*
 * Loads the achievement definitions from the "achievements" text resource when the singleton is
 * first read, and answers questions about them. An achievement is done once its statistic counter
 * reaches the required count. setAchievementIcon instantiates the icon prefab, plays the ident's
 * animation and picks the material by that state. synthAchievesWithGC reports each done
 * achievement to the game service.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Achievements
{
    public class Achievement
    {
        public string ident;
        public string stat_name;
        public int stat_count;
        public bool showProgress;
        public string gameType;

        public string getName()
        {
            return TheGame.localization.getLocalizedString("[" + ident + "/AchieveName]");
        }

        public bool GameTypeIsCorrect()
        {
            // An empty gameType matches both builds; otherwise it must equal "free" or "full", as
            // set by the free flag.
            return gameType == string.Empty || gameType == (Flags.instance.checkFlag(Flags.GameFlags.free) ? "free" : "full");
        }

        public bool isDone
        {
            // E.g. a counter of 10 against a stat_count of 10 counts as done.
            get { return StatisticsController.instance.getCounterValue(stat_name) >= stat_count; }
        }
    }

    private static Achievements instance_;
    public static Achievements instance
    {
        get
        {
            // Created, and the resource parsed, on the first read.
            if (instance_ == null) instance_ = new Achievements();
            return instance_;
        }
    }

    private List<Achievement> achievements = new List<Achievement>();

    private Achievements()
    {
        // Lines "ident;stat_name;stat_count;showProgress;gameType".
        foreach (string line in (Resources.Load("achievements") as TextAsset).text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            // Each line needs five fields; too few, or a count or flag that does not parse, throws
            // and construction fails.
            string[] f = line.Split(';');
            achievements.Add(new Achievement { ident = f[0], stat_name = f[1], stat_count = int.Parse(f[2]), showProgress = bool.Parse(f[3]), gameType = f[4] });
        }
    }

    public List<Achievement> ToList()
    {
        // A new list, so callers cannot change the stored one, though the Achievement objects are
        // shared.
        return new List<Achievement>(achievements);
    }

    public GameObject setAchievementIcon(string ident, GameObject parent, Material material, Material desaturation)
    {
        GameObject icon = UnityEngine.Object.Instantiate(Resources.Load("GUI/AchievementIcon")) as GameObject;
        icon.transform.parent = parent.transform;
        icon.transform.localPosition = Vector3.zero;
        PackedSprite sprite = icon.transform.GetChild(0).GetComponent<PackedSprite>();
        // ident must name a known achievement: otherwise Find below returns null and reading
        // isDone throws.
        sprite.PlayAnim(ident);
        // Not done yet: desaturated; done: the given material, if any.
        if (!achievements.Find(a => a.ident == ident).isDone)
        {
            sprite.renderer.material = desaturation;
        }
        else if (material != null)
        {
            sprite.renderer.material = material;
        }
        return icon;
    }

    public void synthAchievesWithGC()
    {
        // Reports every done achievement on each call, including ones reported before.
        foreach (Achievement achievement in achievements.FindAll(a => a.isDone))
        {
            TheGame.gameService.ReportAchievement(achievement.ident);
        }
    }
}
