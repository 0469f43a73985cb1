/*
 * Loads monster templates from the Monster CSV into a dictionary keyed by column 0 and returns
 * them by id. Init must run once before any lookup.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public static class MonsterData
{
    private static Dictionary<int, MonsterBase> mMonsters = new Dictionary<int, MonsterBase>();

    public static void Init()
    {
        TextAsset csvText = Resources.Load("CSV/Monster", typeof(TextAsset)) as TextAsset;
        string[] line = csvText.text.Split('\n');
        for (int i = 1; i < line.Length; i++)
        {
            if (string.IsNullOrEmpty(line[i]))
                continue;
            // After the id, the columns are name, level, HP, min attack, max attack, defence,
            // crit, crit value, attack speed and skill level. HP goes through long.Parse and the
            // rest through int.Parse.
            string[] words = line[i].Replace("\r", string.Empty).Split(',');
            MonsterBase monster = new MonsterBase();
            monster.mName = words[1];
            monster.mLevel = int.Parse(words[2]);
            monster.mHP = long.Parse(words[3]);
            monster.mMinAtk = int.Parse(words[4]);
            monster.mMaxAtk = int.Parse(words[5]);
            monster.mDef = int.Parse(words[6]);
            monster.mCrit = int.Parse(words[7]);
            monster.mCritValue = int.Parse(words[8]);
            monster.mAtkSpeed = int.Parse(words[9]);
            monster.mSkillLevel = int.Parse(words[10]);
            // A duplicate id makes Add throw ArgumentException.
            mMonsters.Add(int.Parse(words[0]), monster);
        }
    }

    public static MonsterBase GetMonsterByID(int id)
    {
        // A missing id is logged, then the indexer still throws KeyNotFoundException.
        if (!mMonsters.ContainsKey(id))
        {
            Debug.LogError("GetMonsterByID empty");
        }
        return mMonsters[id];
    }
}
