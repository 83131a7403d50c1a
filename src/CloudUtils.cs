/*
 * Cloud storage is always reported as available, and the identifier is read from the build
 * configuration.
 */
using UnityEngine;

public static class CloudUtils
{
	public static bool isCloudAvailable 
	{
		get 
		{ 
			return true; 
		}
	}

	public static string CloudIdentifier 
	{
		get 
		{ 
			return TheGame.buildConfiguration.ubiquityContainer; 
		} 
	}
}
