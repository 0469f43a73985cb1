/*
 * Loads equipment prefixes from the EquipPrefix CSV into a list kept in file order and draws one
 * by weight. A luck value raises the floor of the roll, which moves picks toward later rows. Each
 * successful draw is passed to Task.CheckTask under TaskType.EquipPrefix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public static class EquipPrefixData
{
    /// <summary>
    /// A list, so the draw walks the rows in CSV order.
    /// </summary>
    private static List<EquipPrefixBase> mPrefixs = new List<EquipPrefixBase>();

    public static void Init()
    {
        TextAsset csvText = Resources.Load("CSV/EquipPrefix", typeof(TextAsset)) as TextAsset;
        string[] line = csvText.text.Split('\n');
        for (int i = 1; i < line.Length; i++)
        {
            if (string.IsNullOrEmpty(line[i]))
                continue;
            string[] words = line[i].Replace("\r", string.Empty).Split(',');
            EquipPrefixBase prefix = new EquipPrefixBase();
            prefix.mID = int.Parse(words[0]);
            prefix.mName = words[1];
            prefix.mChance = int.Parse(words[2]);
            prefix.mMain = int.Parse(words[3]);
            prefix.mVice = int.Parse(words[4]);
            mPrefixs.Add(prefix);
        }
    }

    public static EquipPrefixBase GetPrefix(int itemLucky)
    {
        int sumChange = 0;
        foreach (EquipPrefixBase prefix in mPrefixs)
        {
            sumChange += prefix.mChance;
        }
        if (sumChange <= 0)
        {
            Debug.LogError("sumChange <= 0");
            return null;
        }
        // With weights summing to 100, itemLucky 100 gives min 0 and an unshifted roll. itemLucky
        // 200 gives ceil(100 - 50) = 50, so the roll is Get(0, 50) + 50. itemLucky 50 gives -100,
        // and then any roll up to the first weight picks the first row.
        int min = Mathf.CeilToInt(sumChange - (sumChange * 100f / itemLucky));
        int randomNum = HJRandom.Get(0, sumChange - min) + min;
        foreach (EquipPrefixBase prefix in mPrefixs)
        {
            // Subtracting each weight in turn means a higher floor skips the earliest rows.
            if (randomNum <= prefix.mChance)
            {
                // Only a successful pick is reported; the null paths report nothing.
                Task.CheckTask(TaskType.EquipPrefix, prefix.mID);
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
}
