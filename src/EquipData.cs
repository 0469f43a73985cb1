/*
 * Loads equipment templates from the Equip CSV into a dictionary keyed by id. It returns a
 * template either by id or by a weighted random draw over every template's mChance, and it maps a
 * numeric id to a weapon group. Init must run once before the other methods. The draw walks the
 * dictionary's values in enumeration order, so a template's place in that order decides which roll
 * values pick it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public static class EquipData
{
    private static Dictionary<int, EquipBase> mEquips = new Dictionary<int, EquipBase>();

    public static void Init()
    {
        TextAsset csvText = Resources.Load("CSV/Equip", typeof(TextAsset)) as TextAsset;
        string[] line = csvText.text.Split('\n');
        for (int i = 1; i < line.Length; i++)
        {
            if (string.IsNullOrEmpty(line[i]))
                continue;
            // Columns are: 0 id, 1 name, 2 type, 3 to 18 stat ranges in the same order as
            // EquipBase's MinMax fields, and 19 weight.
            string[] words = line[i].Replace("\r", string.Empty).Split(',');
            EquipBase equip = new EquipBase();
            equip.mID = int.Parse(words[0]);
            equip.mName = words[1];
            equip.mType = (EquipType)int.Parse(words[2]);
            equip.mChance = int.Parse(words[19]);
            // An empty stat cell leaves that field null, so code reading an EquipBase must
            // null-check each MinMax.
            if (!string.IsNullOrEmpty(words[3]))
                equip.mAtkSpace = new MinMax(words[3]);
            if (!string.IsNullOrEmpty(words[4]))
                equip.mAtkMin = new MinMax(words[4]);
            if (!string.IsNullOrEmpty(words[5]))
                equip.mAtkMax = new MinMax(words[5]);
            if (!string.IsNullOrEmpty(words[6]))
                equip.mCrit = new MinMax(words[6]);
            if (!string.IsNullOrEmpty(words[7]))
                equip.mMagic = new MinMax(words[7]);
            if (!string.IsNullOrEmpty(words[8]))
                equip.mDef = new MinMax(words[8]);
            if (!string.IsNullOrEmpty(words[9]))
                equip.mHP = new MinMax(words[9]);
            if (!string.IsNullOrEmpty(words[10]))
                equip.mAddCrit = new MinMax(words[10]);
            if (!string.IsNullOrEmpty(words[11]))
                equip.mCritValue = new MinMax(words[11]);
            if (!string.IsNullOrEmpty(words[12]))
                equip.mHit = new MinMax(words[12]);
            if (!string.IsNullOrEmpty(words[13]))
                equip.mDodge = new MinMax(words[13]);
            if (!string.IsNullOrEmpty(words[14]))
                equip.mAtkSpeed = new MinMax(words[14]);
            if (!string.IsNullOrEmpty(words[15]))
                equip.mStr = new MinMax(words[15]);
            if (!string.IsNullOrEmpty(words[16]))
                equip.mAgi = new MinMax(words[16]);
            if (!string.IsNullOrEmpty(words[17]))
                equip.mInt = new MinMax(words[17]);
            if (!string.IsNullOrEmpty(words[18]))
                equip.mVit = new MinMax(words[18]);
            // A duplicate id makes Add throw ArgumentException.
            mEquips.Add(int.Parse(words[0]), equip);
        }
    }

    public static EquipBase GetEquipByID(int id)
    {
        // A missing id is logged, then the indexer still throws KeyNotFoundException.
        if (!mEquips.ContainsKey(id))
        {
            Debug.LogError("GetEquipByID empty");
        }
        return mEquips[id];
    }

    public static EquipBase GetEquip()
    {
        int sumChange = 0;
        foreach (EquipBase equip in mEquips.Values)
        {
            sumChange += equip.mChance;
        }
        // An empty table also lands here, since its sum stays 0.
        if (sumChange <= 0)
        {
            Debug.LogError("sumChange <= 0");
            return null;
        }
        // The roll runs 1..sumChange and the walk below uses <=, so each item gets as many rolls
        // as its weight, and an item of weight 0 none.
        int randomNum = HJRandom.Get(1, sumChange);
        foreach (EquipBase equip in mEquips.Values)
        {
            // With weights 5 and 3 (sum 8), a roll of 1..5 picks the first item and 6..8 picks the
            // second.
            if (randomNum <= equip.mChance)
                return equip;
            else
                randomNum -= equip.mChance;
        }
        // Reached only when the roll is larger than the total weight.
        Debug.LogError("randomNum > equip.Chance");
        return null;
    }

    /// <summary>
    /// Groups ids into three bands: 1 to 4 give 1, 5 to 8 give 3, and 9 to 12 give 2. Any other id,
    /// including 0 and negatives, gives 0; for example, 6 gives 3.
    /// </summary>
    public static int GetWeaponType(int id)
    {
        switch (id)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                return 1;
            case 5:
            case 6:
            case 7:
            case 8:
                return 3;
            case 9:
            case 10:
            case 11:
            case 12:
                return 2;
            default:
                return 0;
        }
    }
}
