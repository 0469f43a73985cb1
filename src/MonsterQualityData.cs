/*
 * Loads monster qualities from the MonsterQuality CSV into a list kept in file order. It draws one
 * by weight, with a luck value raising the floor of the roll, and it fetches one by id through its
 * list position. Each successful draw is passed to Task.CheckTask under TaskType.MonsterQuality.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public static class MonsterQualityData
{
    private static List<MonsterQualityBase> mQualitys = new List<MonsterQualityBase>();

    public static void Init()
    {
        TextAsset csvText = Resources.Load("CSV/MonsterQuality", typeof(TextAsset)) as TextAsset;
        string[] line = csvText.text.Split('\n');
        for (int i = 1; i < line.Length; i++)
        {
            if (string.IsNullOrEmpty(line[i]))
                continue;
            // Columns are id, weight, item luck, then HP, min attack, max attack, defence, crit,
            // crit value and attack speed.
            string[] words = line[i].Replace("\r", string.Empty).Split(',');
            MonsterQualityBase quality = new MonsterQualityBase();
            quality.mID = int.Parse(words[0]);
            quality.mChance = int.Parse(words[1]);
            quality.mItemLucky = int.Parse(words[2]);
            quality.mHP = int.Parse(words[3]);
            quality.mMinAtk = int.Parse(words[4]);
            quality.mMaxAtk = int.Parse(words[5]);
            quality.mDef = int.Parse(words[6]);
            quality.mCrit = int.Parse(words[7]);
            quality.mCritValue = int.Parse(words[8]);
            quality.mAtkSpeed = int.Parse(words[9]);
            mQualitys.Add(quality);
        }
    }

    public static MonsterQualityBase GetQuality(int lucky)
    {
        int sumChange = 0;
        foreach (MonsterQualityBase quality in mQualitys)
        {
            sumChange += quality.mChance;
        }
        if (sumChange <= 0)
        {
            Debug.LogError("sumChange <= 0");
            return null;
        }
        // With weights summing to 100, lucky 200 gives ceil(100 - 50) = 50, so the roll is Get(0,
        // 50) + 50. Lucky 100 gives min 0 and an unshifted roll. Below 100, min goes negative, and
        // any roll up to the first weight picks the first row.
        int min = Mathf.CeilToInt(sumChange - (sumChange*100f / lucky));
        int randomNum = HJRandom.Get(0, sumChange - min) + min;
        // The walk goes in list order, subtracting each weight until the roll fits, so a higher
        // floor skips the earliest rows.
        foreach (MonsterQualityBase quality in mQualitys)
        {
            if (randomNum <= quality.mChance)
            {
                // Only a successful pick is reported; the null paths report nothing.
                Task.CheckTask(TaskType.MonsterQuality, quality.mID);
                return quality;
            }
            else
            {
                randomNum -= quality.mChance;
            }
        }
        Debug.LogError("randomNum > quality.stChance");
        return null;
    }

    /// <summary>
    /// Looks the row up by position: id 1 is the first loaded row. This matches mID only while the
    /// CSV rows are numbered 1, 2, 3 in order. Id 0, or an id past the count, throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static MonsterQualityBase GetQualityByID(int id)
    {
        return mQualitys[id - 1];
    }
}
