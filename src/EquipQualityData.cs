/*
 * Loads equipment qualities from the EquipQuality CSV into a list kept in file order and draws one
 * by weight. A luck value raises the floor of the roll, which moves picks toward later rows. Each
 * successful draw is passed to Task.CheckTask under TaskType.EquipQuality.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public static class EquipQualityData
{
    private static List<EquipQualityBase> mQualitys = new List<EquipQualityBase>();

    public static void Init()
    {
        TextAsset csvText = Resources.Load("CSV/EquipQuality", typeof(TextAsset)) as TextAsset;
        string[] line = csvText.text.Split('\n');
        for (int i = 1; i < line.Length; i++)
        {
            if (string.IsNullOrEmpty(line[i]))
                continue;
            // Columns are id, weight, then the two values stored as mMain and mVice.
            string[] words = line[i].Replace("\r", string.Empty).Split(',');
            EquipQualityBase quality = new EquipQualityBase();
            quality.mID = int.Parse(words[0]);
            quality.mChance = int.Parse(words[1]);
            quality.mMain = int.Parse(words[2]);
            quality.mVice = int.Parse(words[3]);
            mQualitys.Add(quality);
        }
    }

    public static EquipQualityBase GetQuality(int itemLucky)
    {
        int sumChange = 0;
        foreach (EquipQualityBase quality in mQualitys)
        {
            sumChange += quality.mChance;
        }
        if (sumChange <= 0)
        {
            Debug.LogError("sumChange <= 0");
            return null;
        }
        // With weights summing to 100, itemLucky 100 gives min 0 and an unshifted roll. itemLucky
        // 400 gives ceil(100 - 25) = 75, so the roll is Get(0, 25) + 75. Below 100, min goes
        // negative, and any roll up to the first weight picks the first row.
        int min = Mathf.CeilToInt(sumChange - (sumChange * 100f / itemLucky));
        int randomNum = HJRandom.Get(0, sumChange - min) + min;
        foreach (EquipQualityBase quality in mQualitys)
        {
            // The walk goes in list order, subtracting each weight until the roll fits.
            if (randomNum <= quality.mChance)
            {
                // Only a successful pick is reported; the null paths report nothing.
                Task.CheckTask(TaskType.EquipQuality, quality.mID);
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
}
