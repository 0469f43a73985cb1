/*
 * Describes one equipment template: each stat is a MinMax range parsed from a "min|max" cell, and
 * mChance is its weight in random draws.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class MinMax
{
    public ObscuredInt mMin;
    public ObscuredInt mMax;

    /// <summary>
    /// Expects "min|max", so "5|12" gives 5 and 12; a cell without '|' throws
    /// IndexOutOfRangeException.
    /// </summary>
    public MinMax(string value)
    {
        string[] temp = value.Split('|');
        mMin = int.Parse(temp[0]);
        mMax = int.Parse(temp[1]);
    }
}

/// <summary>
/// Any MinMax field stays null when its CSV cell is empty.
/// </summary>
public class EquipBase
{
    public int mID;
    public string mName;
    public EquipType mType;
    public MinMax mAtkSpace;
    public MinMax mAtkMin;
    public MinMax mAtkMax;
    public MinMax mCrit;
    public MinMax mMagic;
    public MinMax mDef;
    public MinMax mHP;
    public MinMax mAddCrit;
    public MinMax mCritValue;
    public MinMax mHit;
    public MinMax mDodge;
    public MinMax mAtkSpeed;
    public MinMax mStr;
    public MinMax mAgi;
    public MinMax mInt;
    public MinMax mVit;
    public int mChance;
}
