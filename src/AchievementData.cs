/*
 * Loads the Achievement CSV from Resources into a static dictionary keyed by column 0 and returns
 * rows by that id. Init must run once before any lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AchievementData
{
    public static Dictionary<int, AchievementBase> mAchievements = new Dictionary<int, AchievementBase>();
    
    public static void Init()
    {
        TextAsset csvText = Resources.Load("CSV/Achievement", typeof(TextAsset)) as TextAsset;
        string[] line = csvText.text.Split('\n');
        // Row 0 is the header. The columns are id, name, description, task type number and
        // parameter, split on commas, so no field may contain a comma.
        for (int i = 1; i < line.Length; i++)
        {
            if (string.IsNullOrEmpty(line[i]))
                continue;
            string[] words = line[i].Replace("\r", string.Empty).Split(',');
            AchievementBase a = new AchievementBase();
            a.mName = words[1];
            a.mDesc = words[2];
            a.mTaskType = (TaskType)int.Parse(words[3]);
            a.mParm = int.Parse(words[4]);
            // A duplicate id makes Dictionary.Add throw ArgumentException, and so does a second
            // Init call, because the table is never cleared.
            mAchievements.Add(int.Parse(words[0]), a);
        }
    }

    public static AchievementBase GetAchievementByID(int id)
    {
        // A missing id is logged, then the indexer below still throws KeyNotFoundException.
        if (!mAchievements.ContainsKey(id))
        {
            Debug.LogError("GetAchievementByID empty");
        }
        return mAchievements[id];
    }
}
