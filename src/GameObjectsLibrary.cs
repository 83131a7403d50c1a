/*
 * Holds the prefab arrays for towers, enemies and units, plus the region and level metadata.
 * HintParser uses getArray to turn a tag name into one of these arrays. Levels use 1-based
 * indices: GetLevelIndexByName returns position+1, or -1 when the name is not found, and the
 * getters subtract 1 before indexing. Enemy health bounds are computed on the first request and
 * cached for the object's lifetime.
 */
using UnityEngine;
using System;

public class GameObjectsLibrary : MonoBehaviour
{
	public GameObject[] towers;
	public GameObject[] enemies;
	public GameObject[] units;
	
	public RegionMeta[] regions;
	public LevelMeta[] levels;

	private int? minHealth = null;
	private int? maxHealth = null;
	
	public GameObject[] getArray(string type)
	{
		GameObject[] result = null;
		
		switch(type)
		{
		case "tower":
			result = towers;
			break;
		case "enemy":
			result = enemies;
			break;
		case "unit":
			result = units;
			break;
		}
		
		return result;
	}

	public void getMinMaxEnemyHealth(out int min, out int max)
	{
		// Computed once; later calls return the cached pair. Example with healths 50, 1200 and
		// 300: the first enemy seeds both values with 50; 1200 does not lower the minimum and is
		// skipped for the maximum because it is over 1000; 300 raises the maximum. The result is
		// min 50, max 300. Only the first enemy can set the maximum above 1000.
		if (!minHealth.HasValue || !maxHealth.HasValue)
		{
			HumanBase[] enm = Array.ConvertAll(enemies, (input) => input.GetComponent<HumanBase>());
			foreach (HumanBase item in enm)
			{
				if (!minHealth.HasValue && !maxHealth.HasValue)
				{
					minHealth = item.originalHealth;
					maxHealth = item.originalHealth;

					continue;
				}
				if (minHealth.HasValue && item.originalHealth < minHealth.Value)
				{
					minHealth = item.originalHealth;
				}
				
				if (item.originalHealth > 1000) // skip boss
				{
					continue;
				}
				
				if (maxHealth.HasValue && item.originalHealth > maxHealth.Value)
				{
					maxHealth = item.originalHealth;
				}
			}
		}
		
		min = minHealth.Value;
		max = maxHealth.Value;		
	}

	#region level meta

	[Serializable]
	public class LevelMeta {
		public string levelName = "Level";
		public bool openByDefault = false;
		public string regionName = string.Empty;
		public float originalDifficult = 0;
	}

	public LevelMeta getLevelByName(string levelName) {
		int index = GetLevelIndexByName(levelName);
		// An index of -1 gives null. Any other index is 1-based, so 1 reads levels[0].
		return (index == -1)?null:levels[index - 1];
	}

	public int GetLevelIndexByName(string lvlName) {
		int result = -1;
		
		for (int i = 0; i < levels.Length; i++) 
		{
			if (levels [i].levelName == lvlName) {
				result = (i + 1);
				break;
			}
		}
		
		return result;
	}

	public LevelMeta GetLevelMetaByIndex(int lvlIndex) {
		return levels [lvlIndex - 1];
	}

	public LevelMeta GetLevelMetaByName(string levelName) {
		return levels [GetLevelIndexByName (levelName) - 1];
	}
	#endregion
	
	public RegionMeta getRegionByName(string regionName)
	{
		RegionMeta result = null;

		for (int i = 0; i < regions.Length; i++) 
		{
			if (regions [i].regionName == regionName) {
				result = regions [i];
				break;
			}
		}
		
		return result;
	}

	#region region meta

	[Serializable]
	public class RegionMeta {
		public string regionName = string.Empty;
		public int starsToUnlock = 5;
		public bool openByDefault = false;
	}
	#endregion

	void OnDestroy() 
	{
		enemies = null;
		units = null;
		towers = null;
	}

	public void Create() {
	}
}
