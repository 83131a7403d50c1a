/*
 * Picks the listed ratio nearest the screen's long side over its short side, so portrait and
 * landscape screens map the same way.
 */
using System;
using UnityEngine;

public static class AspectRatios
{
    // In the order of AspectRatio.
    private static readonly float[] ratios = { 4f / 3, 3f / 2, 5f / 3, 16f / 10, 16f / 9 };

    public static AspectRatio GetAspectRatio()
    {
        // E.g. 1024 by 768 gives 1.333, which is Aspect4by3.
        float ratio = (float)Math.Max(Screen.width, Screen.height) / Math.Min(Screen.width, Screen.height);
        int best = 0;
        for (int i = 1; i < ratios.Length; i++)
        {
            // The strict comparison keeps the earlier entry on a tie.
            if (Math.Abs(ratios[i] - ratio) < Math.Abs(ratios[best] - ratio)) best = i;
        }
        return (AspectRatio)best;
    }
}
