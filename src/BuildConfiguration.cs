/*
 * Reads key=value lines from the buildConfiguration text resource and keeps the ubiquityContainer
 * value; splitting at the first '=' lets a value contain '='.
 */
using UnityEngine;

public class BuildConfiguration
{
    public string ubiquityContainer;

    public BuildConfiguration()
    {
        foreach (string line in (Resources.Load("buildConfiguration") as TextAsset).text.Split('\n'))
        {
            string[] pair = line.Trim().Split('=', 2);
            if (pair[0] == "ubiquityContainer") ubiquityContainer = pair[1];
        }
    }
}
