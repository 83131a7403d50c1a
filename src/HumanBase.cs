/*
 * Holds a character's stats and maps resistance values to localized level names.
 */
using UnityEngine;

// A unit or enemy: portrait, health and resistances.
public class HumanBase : MonoBehaviour
{
    public enum DamageType { Physical, Magic }

    public string portraitPref;
    public int originalHealth;
    public float physicalResistance;
    public float magicResistance;

    public float TotalResistance(DamageType type)
    {
        return type == DamageType.Physical ? physicalResistance : magicResistance;
    }

    public static class Resistance
    {
        public static string convertToString(float value)
        {
            // Example: 0 or less gives None, 0.25 Low, 0.5 Medium, 0.7 High; each bound belongs to
            // the lower level, so 0.3 is Low and 0.6 Medium.
            string key = value <= 0 ? "[resist/None]" : value <= 0.3f ? "[resist/Low]" : value <= 0.6f ? "[resist/Medium]" : "[resist/High]";
            return TheGame.localization.getLocalizedString(key);
        }
    }
}
