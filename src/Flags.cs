/*
 * A lazily created singleton loads feature flags on first access. It reads the "flags" text
 * resource, parses each line as a GameFlags name and ORs the values into one bit mask; checkFlag
 * then tests that mask.
 */
using System;
using UnityEngine;

public class Flags
{
	[System.Flags]
	public enum GameFlags
	{
		statistics = 0x00000001,
		debugmenu = 0x00000002,
		cleardata = 0x00000004,
		limittime = 0x00000008,
		free = 0x00000010,
		shareware = 0x00000020
	};

	const string flagFileName = "flags";
	
	private int currentFlags=-1;
	
	private static Flags instance_;
	
	private Flags()
	{
		parseFlags();
	}
	
	public static Flags instance
	{
		get
		{
			if (instance_ == null)
				instance_ = new Flags();
			return instance_;
		}
	}

	private void parseFlags()
	{
		currentFlags = 0;
	
		object val = null;
		TextAsset fileData = Resources.Load(flagFileName) as TextAsset;
		if (fileData != null)
		{
			// Each non-empty line names one flag. Without the resource the mask stays 0 and every
			// flag is off.
			string[] flags = fileData.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (var item in flags)
			{
				val = Enum.Parse(typeof(GameFlags), item);
				if (val != null)
					currentFlags |= (int)val;
			}
		}
	}
	
	public bool checkFlag(GameFlags flagName)
	{
		// Every bit of the argument must be set, so free|shareware passes only when both flags are
		// on.
		return (currentFlags & (int)flagName) == (int)flagName;
	}

	public String getFlags()
	{
		return (GameFlags)currentFlags + "";
	}
}
