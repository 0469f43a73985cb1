/*
 * Parses the Map CSV into a dictionary of MapBase keyed by map id. It answers lookups, the level
 * count of a map, and whether the next map id exists. Init must run once before the queries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MapData
{
    private static Dictionary<int, MapBase> mMaps = new Dictionary<int, MapBase>();

    public static void Init()
    {
        TextAsset csvText = Resources.Load("CSV/Map", typeof(TextAsset)) as TextAsset;
        string[] line = csvText.text.Split('\n');
        for (int i = 1; i < line.Length; i++)
        {
            if (string.IsNullOrEmpty(line[i]))
                continue;
            string[] words = line[i].Replace("\r", string.Empty).Split(',');
            MapBase map = new MapBase();
            map.mName = words[1];
            // Column 2 lists monster ids separated by '|', such as "3|4|5"; an empty cell makes
            // int.Parse throw.
            string[] monsterIDs = words[2].Split('|');
            foreach (string str in monsterIDs)
            {
                map.mMonsterIDs.Add(int.Parse(str));
            }
            // Column 3 holds boss groups separated by '|', with each group's ids separated by ':',
            // so "7:8|9" gives [[7, 8], [9]]. The number of groups feeds GetMaxLevel.
            string[] bossGroups = words[3].Split('|');
            foreach (string str in bossGroups)
            {
                List<int> bossList = new List<int>();
                string[] bossIDs = str.Split(':');
                foreach (string id in bossIDs)
                {
                    bossList.Add(int.Parse(id));
                }
                map.mBossIDs.Add(bossList);
            }
            // A duplicate map id makes Add throw ArgumentException.
            mMaps.Add(int.Parse(words[0]), map);
        }
    }

    public static MapBase GetMapDataByMapID(int mapID)
    {
        // A missing id is logged, then the indexer still throws KeyNotFoundException.
        if (!mMaps.ContainsKey(mapID))
        {
            Debug.LogError("GetMapDataByMapID empty");
        }
        return mMaps[mapID];
    }

    /// <summary>
    /// Six levels per boss group, e.g. 3 groups give 18 levels. A missing map throws.
    /// </summary>
    public static int GetMaxLevel(int mapID)
    {
        return mMaps[mapID].mBossIDs.Count * 6;
    }

    /// <summary>
    /// Whether the map after mapID exists, so map ids are expected to be consecutive.
    /// </summary>
    public static bool HasNextMap(int mapID)
    {
        return mMaps.ContainsKey(mapID + 1);
    }
}
