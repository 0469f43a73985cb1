/*
 * Loads monster prefixes from the MonsterPrefix CSV into a list kept in file order. It draws one
 * by weight, with a luck value raising the floor of the roll, and it fetches one by id through its
 * list position. Each successful draw is passed to Task.CheckTask under TaskType.MonsterPrefix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public static class MonsterPrefixData
{
    private static List<MonsterPrefixBase> mPrefixs = new List<MonsterPrefixBase>();

    public static void Init()
    {
        TextAsset csvText = Resources.Load("CSV/MonsterPrefix", typeof(TextAsset)) as TextAsset;
        string[] line = csvText.text.Split('\n');
        for (int i = 1; i < line.Length; i++)
        {
            if (string.IsNullOrEmpty(line[i]))
                continue;
            // Columns are id, name, weight, item luck, then HP, min attack, max attack, defence,
            // crit, crit value and attack speed.
            string[] words = line[i].Replace("\r", string.Empty).Split(',');
            MonsterPrefixBase prefix = new MonsterPrefixBase();
            prefix.mID = int.Parse(words[0]);
            prefix.mName = words[1];
            prefix.mChance = int.Parse(words[2]);
            prefix.mItemLucky = int.Parse(words[3]);
            prefix.mHP = int.Parse(words[4]);
            prefix.mMinAtk = int.Parse(words[5]);
            prefix.mMaxAtk = int.Parse(words[6]);
            prefix.mDef = int.Parse(words[7]);
            prefix.mCrit = int.Parse(words[8]);
            prefix.mCritValue = int.Parse(words[9]);
            prefix.mAtkSpeed = int.Parse(words[10]);
            mPrefixs.Add(prefix);
        }
    }

    public static MonsterPrefixBase GetPrefix(int lucky)
    {
        int sumChange = 0;
        foreach (MonsterPrefixBase prefix in mPrefixs)
        {
            sumChange += prefix.mChance;
        }
        if (sumChange <= 0)
        {
            Debug.LogError("sumChange <= 0");
            return null;
        }
        // With weights summing to 100, lucky 400 gives ceil(100 - 25) = 75, so the roll is Get(0,
        // 25) + 75. Lucky 100 gives min 0 and an unshifted roll. Below 100, min goes negative, and
        // any roll up to the first weight picks the first row.
        int min = Mathf.CeilToInt(sumChange - (sumChange * 100f / lucky));
        int randomNum = HJRandom.Get(0, sumChange - min) + min;
        // The walk goes in list order, subtracting each weight until the roll fits, so a higher
        // floor skips the earliest rows.
        foreach (MonsterPrefixBase prefix in mPrefixs)
        {
            if (randomNum <= prefix.mChance)
            {
                // Only a successful pick is reported; the null paths report nothing.
                Task.CheckTask(TaskType.MonsterPrefix, prefix.mID);
                return prefix;
            }
            else
            {
                randomNum -= prefix.mChance;
            }
        }
        Debug.LogError("randomNum > prefix.stChance");
        return null;
    }

    /// <summary>
    /// Looks the row up by position: id 1 is the first loaded row. This matches mID only while the
    /// CSV rows are numbered 1, 2, 3 in order. Id 0, or an id past the count, throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static MonsterPrefixBase GetPrefixByID(int id)
    {
        return mPrefixs[id - 1];
    }
}
