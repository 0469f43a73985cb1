/*
 * Plain pet data. A new pet starts at level 1 with 5 in each attribute, and full HP and MP derived
 * from vitality, intelligence and level. Setting Exp raises the level by one once it reaches level
 * squared times 100.
 */
using UnityEngine;

public class Pet
{
    public string mName;
    public int mMap;
    public int mHP;
    public int mMP;
    public int mLevel;
    private int mExp;
    public int mStr;
    public int mAgi;
    public int mVit;
    public int mInt;
    public int mSpr;

    public int Exp
    {
        get
        {
            return mExp;
        }
        set
        {
            mExp = value;
            // Each assignment raises at most one level and leaves the experience unchanged; for
            // example, level 2 needs 400.
            if (mExp >= GetExpMax())
            {
                mLevel++;
            }
        }
    }

    public Pet()
    {
        mName = "勇者";
        mMap = 0;
        mLevel = 1;
        Exp = 0;
        mStr = 5;
        mAgi = 5;
        mVit = 5;
        mInt = 5;
        mSpr = 5;
        // HP and MP are set after the attributes because their maxima read them: 5×2+1 = 11 each.
        mHP = GetHPMax();
        mMP = GetMPMax();
    }

    public int GetHPMax()
    {
        return mVit * 2 + mLevel;
    }

    public int GetMPMax()
    {
        return mInt * 2 + mLevel;
    }

    public int GetExpMax()
    {
        return mLevel * mLevel * 100;
    }
}
