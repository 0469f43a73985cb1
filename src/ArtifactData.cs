/*
 * Builds a two-level table of artifacts, first by ArtifactType and then by level, from the
 * Artifact CSV. It answers lookups of one level and the highest level per type. Init clears the
 * table first, so calling it again rebuilds the data instead of adding duplicates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ArtifactData
{
    /// <summary>
    /// The outer key is the artifact type from column 0; the inner key is the level from column 1.
    /// </summary>
    private static Dictionary<ArtifactType, Dictionary<int, ArtifactBase>> mArtifacts = new Dictionary<ArtifactType, Dictionary<int, ArtifactBase>>();

    public static void Init()
    {
        mArtifacts.Clear();
        TextAsset csvText = Resources.Load("CSV/Artifact", typeof(TextAsset)) as TextAsset;
        string[] line = csvText.text.Split('\n');
        for (int i = 1; i < line.Length; i++)
        {
            if (string.IsNullOrEmpty(line[i]))
                continue;
            string[] words = line[i].Replace("\r", string.Empty).Split(',');
            ArtifactBase a = new ArtifactBase((ArtifactType)int.Parse(words[0]), 
                int.Parse(words[1]), words[2], words[3], int.Parse(words[4]));

            // A null from TryGet is treated as "no inner table yet". The first row of a type
            // creates that table and later rows add to it; a repeated level within one type makes
            // Add throw.
            Dictionary<int, ArtifactBase> artifacts = mArtifacts.TryGet((ArtifactType)int.Parse(words[0]));
            if (artifacts != null)
            {
                artifacts.Add(int.Parse(words[1]), a);
            }
            else
            {
                artifacts = new Dictionary<int, ArtifactBase>() { { int.Parse(words[1]), a } };
                mArtifacts.Add((ArtifactType)int.Parse(words[0]), artifacts);
            }
        }
    }
        
    public static int GetMaxLevel(ArtifactType id)
    {
        if (!mArtifacts.ContainsKey(id))
        {
            Debug.LogError("GetMaxLevel empty :" + id);
            return 0;
        }
        // Assumes levels start at 0 with no gaps: six rows at levels 0..5 give 5.
        return mArtifacts[id].Count - 1;
    }

    public static ArtifactBase GetArtifact(ArtifactType id, int level)
    {
        if (!mArtifacts.ContainsKey(id))
        {
            Debug.LogError("GetArtifact empty :" + id);
            return null;
        }
        // A missing type returns null, but a missing level is only logged, and then the indexer
        // still throws KeyNotFoundException.
        if (!mArtifacts[id].ContainsKey(level))
        {
            Debug.LogError("GetArtifact empty :" + level);
        }
        return mArtifacts[id][level];
    }
}
