/*
 * One monster quality row: id, draw weight, item luck value and stat values, all integers read
 * from the CSV.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterQualityBase
{
    public int mID;
    public ObscuredInt mChance;
    public ObscuredInt mItemLucky;
    public ObscuredInt mHP;
    public ObscuredInt mMinAtk;
    public ObscuredInt mMaxAtk;
    public ObscuredInt mDef;
    public ObscuredInt mCrit;
    public ObscuredInt mCritValue;
    public ObscuredInt mAtkSpeed;
}
