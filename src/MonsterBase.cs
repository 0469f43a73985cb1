/*
 * One monster template from the Monster CSV: HP is parsed with long.Parse into an ObscuredLong,
 * and the other numbers go into ObscuredInt fields.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterBase
{
    public string mName;
    public ObscuredInt mLevel;
    public ObscuredLong mHP;
    public ObscuredInt mMinAtk;
    public ObscuredInt mMaxAtk;
    public ObscuredInt mDef;
    public ObscuredInt mCrit;
    public ObscuredInt mCritValue;
    public ObscuredInt mAtkSpeed;
    public ObscuredInt mSkillLevel;
}
