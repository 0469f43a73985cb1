/*
 * Loads the Rebrith CSV into a dictionary keyed by column 0 and answers lookups and existence
 * checks. Init must run once first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class RebrithData
{
    private static Dictionary<int, RebrithBase> mRebriths = new Dictionary<int, RebrithBase>();

    public static void Init()
    {
        TextAsset csvText = Resources.Load("CSV/Rebrith", typeof(TextAsset)) as TextAsset;
        string[] line = csvText.text.Split('\n');
        for (int i = 1; i < line.Length; i++)
        {
            if (string.IsNullOrEmpty(line[i]))
                continue;
            string[] words = line[i].Replace("\r", string.Empty).Split(',');
            RebrithBase rebrith = new RebrithBase();
            rebrith.mDesc = words[1];
            rebrith.mMap = int.Parse(words[2]);
            rebrith.mPoint = int.Parse(words[3]);
            rebrith.mArtifact = int.Parse(words[4]);
            // A duplicate id makes Add throw ArgumentException.
            mRebriths.Add(int.Parse(words[0]), rebrith);
        }
    }

    public static RebrithBase GetRebrith(int id)
    {
        // A missing id is logged, then the indexer still throws KeyNotFoundException.
        if (!mRebriths.ContainsKey(id))
        {
            Debug.LogError("GetRebrith empty");
        }
        return mRebriths[id];
    }

    /// <summary>
    /// Checks the given id itself, without the +1 that MapData.HasNextMap adds, so callers pass the
    /// id of the row they want.
    /// </summary>
    public static bool HasNext(int rebrith)
    {
        return mRebriths.ContainsKey(rebrith);
    }
}
