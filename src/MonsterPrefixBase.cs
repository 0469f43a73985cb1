/*
 * One monster prefix row: id, name, draw weight, item luck value and a set of stat values, all
 * read as integers from the CSV.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterPrefixBase
{
    public int mID;
    public string mName;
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
