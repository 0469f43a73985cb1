/*
 * One skill at one level: id, name, description, a list of EffectBase entries and a chance; level
 * and chance are held as ObscuredInt.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class SkillBase
{
    public int mID;
    public ObscuredInt mLevel;
    public string mName;
    public string mDesc;
    public List<EffectBase> mEffect;
    public ObscuredInt mChance;

    public SkillBase(int id, int level, string name, string desc, List<EffectBase> effect, int chance)
    {
        mID = id;
        mLevel = level;
        mName = name;
        mDesc = desc;
        // Stores the caller's list itself, so later changes to that list show up in mEffect.
        mEffect = effect;
        mChance = chance;
    }
}
