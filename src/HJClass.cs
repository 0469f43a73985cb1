/*
 * Holds the hero's save state in static fields and derives combat stats from it on every call,
 * with monsters as per-fight instances. Most hero getters add a base value, every worn item in
 * mWearEquips, training levels and, for attack and magic, the count of finished achievements. They
 * then apply attribute and passive-skill percentages, where the skills come from Skill.mVice and
 * levels come from copy counts in Skill.mSkills. The Exp setter levels the hero up and reports the
 * new level to Task, whose finished achievements in turn raise attack and magic. Monster builds
 * its stats from base data scaled by a prefix and a quality, and its kill rewards read the hero's
 * training levels.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 英雄
/// </summary>
public static class Hero
{
    /// <summary>
    /// 训练等级
    /// </summary>
    public static ObscuredInt[] mTrainLevels = new ObscuredInt[7];

    /// <summary>
    /// 卖出装备设置
    /// </summary>
    public static bool[] mSellSettings = new bool[7];

    /// <summary>
    /// 名称
    /// </summary>
    public static string mName;

    /// <summary>
    /// 转生次数
    /// </summary>
    public static ObscuredInt mRebrith;

    /// <summary>
    /// 当前地图
    /// </summary>
    public static ObscuredInt mMap;

    /// <summary>
    /// 当前地图等级
    /// </summary>
    public static ObscuredInt mMapLevel;

    /// <summary>
    /// 最大地图
    /// </summary>
    public static ObscuredInt mMapMax;

    /// <summary>
    /// 最大地图等级
    /// </summary>
    public static ObscuredInt mMapMaxLevel;

    /// <summary>
    /// 最大无限
    /// </summary>
    public static ObscuredInt mEndless;

    /// <summary>
    /// 生命
    /// </summary>
    private static ObscuredLong mHP;

    public static ObscuredLong HP
    {
        set
        {
            mHP = value;

            // GetHPMax is recomputed on every set, so worn gear changes take effect only at the
            // next assignment. With a maximum of 120, setting 150 stores 120, and setting -5
            // stores 0.
            if (mHP > GetHPMax())
                mHP = GetHPMax();
            else if (mHP < 0)
                mHP = 0;
        }

        get
        {
            return mHP;
        }
    }

    /// <summary>
    /// 等级
    /// </summary>
    public static ObscuredInt mLevel;

    /// <summary>
    /// Holds progress within the current level, not lifetime experience; the setter subtracts the
    /// threshold each time a level is gained.
    /// </summary>
    private static ObscuredInt mExp;

    public static ObscuredInt Exp
    {
        set
        {
            // At level 1000 or above the assigned value is ignored and experience is pinned one
            // below the threshold, so no further level-up can happen.
            if (mLevel >= 1000)
            {
                mExp = GetExpMax() - 1;
                return;
            }

            mExp = value;

            // One level is gained per pass; larger surpluses are handled by the recursive
            // assignment below.
            if (mExp >= GetExpMax())
            {
                mLevel++;

                // The level has already been incremented, so reaching level 100 itself earns the
                // larger point grant.
                if (mLevel >= 100)
                    mPoint += HJConst.Level100UpPoint;
                else
                    mPoint += HJConst.LevelUpPoint;

                // Goes back through this setter, and GetLastExpMax now gives the threshold just
                // crossed, so surplus carries over and can chain several level-ups. At level 5
                // (threshold 250), assigning 300 gives level 6 and 50 experience, which is under
                // level 6's 360.
                Exp -= GetLastExpMax();

                // Passing false makes the task keep the highest level seen rather than add the
                // level to a running total.
                Task.CheckTask(TaskType.Level, mLevel, false);
            }
        }

        get
        {
            return mExp;
        }
    }

    /// <summary>
    /// 力量
    /// </summary>
    public static ObscuredInt mStr;

    /// <summary>
    /// 敏捷
    /// </summary>
    public static ObscuredInt mAgi;

    /// <summary>
    /// 体力
    /// </summary>
    public static ObscuredInt mVit;

    /// <summary>
    /// 智力
    /// </summary>
    public static ObscuredInt mInt;

    /// <summary>
    /// 点数
    /// </summary>
    public static ObscuredInt mPoint;

    /// <summary>
    /// 金币
    /// </summary>
    public static ObscuredInt mMoney;

    /// <summary>
    /// 神器点数
    /// </summary>
    public static ObscuredInt mActifactPoint;

    /// <summary>
    /// 获取当前神器等级
    /// </summary>
    public static int GetArtifactLevel(ArtifactType type)
    {
        // The enum value is the array index, so every ArtifactType must cast into 0..8.
        return mArtifactLevels[(int)type];
    }

    /// <summary>
    /// 神器等级
    /// </summary>
    public static ObscuredInt[] mArtifactLevels = new ObscuredInt[9];

    /// <summary>
    /// 当前训练花费的金币
    /// </summary>
    public static int GetTrainCost(int id)
    {
        // The TrainPrice artifact's parameter acts as a percentage applied to the base cost.
        ArtifactBase artifact = ArtifactData.GetArtifact(ArtifactType.TrainPrice, GetArtifactLevel(ArtifactType.TrainPrice));

        int num;

        // Cost is priced for the next level n: n³/2 from n = 100 upward, otherwise 10·n². Training
        // from level 4 (n = 5) with a parameter of 100 costs 250.
        if (mTrainLevels[id] + 1 >= 100)
            num = Mathf.CeilToInt((mTrainLevels[id] + 1) * (mTrainLevels[id] + 1) * (mTrainLevels[id] + 1) / 2.0f * artifact.mParm / 100.0f);
        else
            num = Mathf.CeilToInt((mTrainLevels[id] + 1) * (mTrainLevels[id] + 1) * 10 * artifact.mParm / 100.0f);

        return num;
    }

    /// <summary>
    /// 装备集合
    /// </summary>
    public static List<Equip> mEquips = new List<Equip>();

    /// <summary>
    /// 穿戴装备集合
    /// </summary>
    public static Equip[] mWearEquips = new Equip[HJConst.MaxWearEquip];

    /// <summary>
    /// 商店装备
    /// </summary>
    public static Equip[] mShopEquips = new Equip[HJConst.MaxShopEquip];

    /// <summary>
    /// 获取力量
    /// </summary>
    public static int GetStr()
    {
        // Allocated points plus each worn item's bonus, with null slots meaning nothing is worn.
        // GetAgi, GetVit and GetInt do the same, and they feed percentage bonuses to defence,
        // maximum HP and magic respectively.
        int num = mStr;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                num += mWearEquips[i].Str;
        }

        return num;
    }

    /// <summary>
    /// 获取敏捷
    /// </summary>
    public static int GetAgi()
    {
        int num = mAgi;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                num += mWearEquips[i].Agi;
        }

        return num;
    }

    /// <summary>
    /// 获取体力
    /// </summary>
    public static int GetVit()
    {
        int num = mVit;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                num += mWearEquips[i].Vit;
        }

        return num;
    }

    /// <summary>
    /// 获取智力
    /// </summary>
    public static int GetInt()
    {
        int num = mInt;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                num += mWearEquips[i].Int;
        }

        return num;
    }

    /// <summary>
    /// 计算生命上限
    /// </summary>
    public static long GetHPMax()
    {
        // Steps apply in a fixed order, so each percentage scales everything added before it.
        long num = 10;

        // 装备加成
        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                num += mWearEquips[i].HP;
        }

        // 训练
        num += mTrainLevels[1] * HJConst.TrainValues[1];

        // 体力
        num += Mathf.CeilToInt(num * GetVit() / 100.0f);

        // Passive AddHPMax percentages are summed first and applied once, so they add together
        // rather than compound; a zero id in mVice marks an empty slot.
        int value = 0;

        // 技能加成
        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            if (Skill.mVice[i] != 0)
            {
                foreach (EffectBase effect in Skill.GetSkill(Skill.mVice[i]).mEffect)
                {
                    if (effect.mType == EffectType.AddHPMax)
                        value += effect.mX;
                }
            }
        }

        // Example: 10 base + 90 from gear = 100; vitality 20 makes 120; a 50% skill total adds 60
        // for 180.
        num += Mathf.CeilToInt(num * value / 100.0f);

        return num;
    }

    /// <summary>
    /// 获取升级所需经验
    /// </summary>
    public static int GetExpMax()
    {
        int num;

        // Quadratic up to level 100, cubic above it: level 100 needs 100000, level 101 needs
        // ceil(1030301 / 2) = 515151.
        if (mLevel > 100)
            num = Mathf.CeilToInt(mLevel * mLevel * mLevel / 2.0f);
        else
            num = mLevel * mLevel * 10;

        return num;
    }

    /// <summary>
    /// 获取上一级经验值
    /// </summary>
    public static int GetLastExpMax()
    {
        // Must match GetExpMax's formula exactly, because the Exp setter subtracts this value
        // after incrementing the level to remove the threshold it just crossed.
        int lv = mLevel - 1;
        int num;

        if (lv > 100)
            num = Mathf.CeilToInt(lv * lv * lv / 2.0f);
        else
            num = lv * lv * 10;

        return num;
    }

    /// <summary>
    /// 获取搜寻时间
    /// </summary>
    public static int GetSearchTime()
    {
        ArtifactBase artifact = ArtifactData.GetArtifact(ArtifactType.Search, GetArtifactLevel(ArtifactType.Search));
        // The Search artifact's parameter is scaled by 1000, so a parameter of 5 returns 5000.
        return artifact.mParm * 1000;
    }

    /// <summary>
    /// 获取每秒回复生命
    /// </summary>
    public static int GetRecover()
    {
        ArtifactBase artifact = ArtifactData.GetArtifact(ArtifactType.Recover, GetArtifactLevel(ArtifactType.Recover));
        // The Recover artifact's parameter is returned as is.
        return artifact.mParm;
    }

    /// <summary>
    /// 获取恢复剩余时间
    /// </summary>
    public static int GetRecoverTime()
    {
        // The missing HP percentage times 10, divided by the recover rate: 50 of 200 HP is 75%
        // missing, and with a rate of 5 that gives 750 / 5 = 150.
        return Mathf.CeilToInt((100f - HP * 100f / GetHPMax()) * 10f / GetRecover());
    }

    /// <summary>
    /// 获取攻击速度(转速)
    /// </summary>
    public static int GetAtkSpeed()
    {
        // A time per attack, where smaller is faster; GetDPS divides by it.
        int interval = 10;

        // Slot 0 is read as the weapon here and in GetDPS; with it empty the base interval of 10
        // applies.
        if (mWearEquips[0] != null)
            interval = mWearEquips[0].AtkSpace;

        int speedBonus = 0;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                speedBonus += mWearEquips[i].AtkSpeed;
        }

        // Capping at 99 keeps the factor (100 - bonus) at 1 or more, so the result stays positive
        // as long as the interval is.
        if (speedBonus > 99)
            speedBonus = 99;

        // Example: interval 10 with a 20 bonus gives 10 × 80 = 800.
        return Mathf.CeilToInt(interval * (100 - speedBonus));
    }

    /// <summary>
    /// 获取暴击
    /// </summary>
    public static int GetCrit()
    {
        int num = 0;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            // Crit has no base value; each item contributes both its Crit and AddCrit.
            if (mWearEquips[i] != null)
                num += mWearEquips[i].Crit + mWearEquips[i].AddCrit;
        }

        return num;
    }

    /// <summary>
    /// 获取暴击值
    /// </summary>
    public static int GetCritValue()
    {
        // A percentage of normal damage dealt on a crit, starting at 150 before gear and training
        // index 3 are added.
        int num = 150;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                num += mWearEquips[i].CritValue;
        }

        num += mTrainLevels[3] * HJConst.TrainValues[3];

        return num;
    }

    /// <summary>
    /// 获取最大DPS
    /// </summary>
    public static int GetDPS()
    {
        // Estimates damage against the monster at the furthest map and level reached, not the
        // current one.
        MapBase map = MapData.GetMapDataByMapID(mMapMax);

        int monsterid;

        // Every sixth level is a boss. Level 12 uses boss row 1, and level 7 uses monster index 1.
        // mMapMaxLevel must be at least 1, since 0 passes the modulo test and would index boss row
        // -1.
        if (mMapMaxLevel % 6 == 0)
            monsterid = map.mBossIDs[Mathf.FloorToInt(mMapMaxLevel / 6f) - 1][0];
        else
            monsterid = map.mMonsterIDs[Mathf.FloorToInt(mMapMaxLevel / 6f)];

        MonsterBase monster = MonsterData.GetMonsterByID(monsterid);

        // 武器类型
        int weaponType = 0;

        if (mWearEquips[0] != null)
            weaponType = EquipData.GetWeaponType(mWearEquips[0].ID);

        int atk;

        // Weapon type 3 swaps the physical damage average for GetMagic.
        if (weaponType == 3)
            atk = GetMagic();
        else
            atk = Mathf.CeilToInt((GetAtkMin() + GetAtkMax()) / 2.0f);

        // Defence is subtracted flatly, and the result is floored at 1 so DPS never reaches zero.
        int dps = atk - monster.mDef;

        if (dps <= 0)
            dps = 1;

        // Example: 80 damage at speed 800 is 80 / 0.8 = 100, times (1 + 0.10 × 1.50) = 115 for 10
        // crit at 150, times 80% hit = 92.
        return Mathf.CeilToInt(dps / (GetAtkSpeed() / 1000f) * (1 + GetCrit() / 100f * GetCritValue() / 100.0f) * GetHit() / 100.0f);
    }

    /// <summary>
    /// 获取韧性
    /// </summary>
    public static int GetTenacity()
    {
        // A quarter of maximum HP plus defence, scaled up by dodge: 400 HP and 50 defence give
        // 150, and 20 dodge makes 180.
        return Mathf.CeilToInt((GetHPMax() / 4.0f + GetDef()) * (1 + GetDodge() / 100.0f));
    }

    /// <summary>
    /// 获取伤害下限
    /// </summary>
    public static int GetAtkMin()
    {
        int num = 2;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                num += mWearEquips[i].AtkMin;
        }

        // Training index 0 also feeds GetAtkMax and GetMagic, so one training line raises all
        // three.
        num += mTrainLevels[0] * HJConst.TrainValues[0];
        // Each finished achievement adds one flat point; this walks every achievement on each
        // call.
        num += Task.GetDoneNum();
        // Strength scales everything above as a percentage before the skill percentage is applied
        // on top.
        num += Mathf.CeilToInt(num * GetStr() / 100.0f);

        int value = 0;

        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            if (Skill.mVice[i] != 0)
            {
                foreach (EffectBase effect in Skill.GetSkill(Skill.mVice[i]).mEffect)
                {
                    if (effect.mType == EffectType.AddAtk)
                        value += effect.mX;
                }
            }
        }

        // Summed AddAtk effects apply once to the post-strength value, mirroring GetHPMax.
        num += Mathf.CeilToInt(num * value / 100.0f);

        return num;
    }

    /// <summary>
    /// 获取伤害上限
    /// </summary>
    public static int GetAtkMax()
    {
        // Built like GetAtkMin but from a base of 5 and each item's AtkMax.
        int num = 5;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                num += mWearEquips[i].AtkMax;
        }

        num += mTrainLevels[0] * HJConst.TrainValues[0];
        num += Task.GetDoneNum();
        num += Mathf.CeilToInt(num * GetStr() / 100.0f);

        int value = 0;

        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            if (Skill.mVice[i] != 0)
            {
                foreach (EffectBase effect in Skill.GetSkill(Skill.mVice[i]).mEffect)
                {
                    if (effect.mType == EffectType.AddAtk)
                        value += effect.mX;
                }
            }
        }

        num += Mathf.CeilToInt(num * value / 100.0f);

        // Keeps the range ordered so GetAtk always receives min ≤ max; GetAtkMin is fully
        // recomputed for this.
        if (num < GetAtkMin())
            num = GetAtkMin();

        return num;
    }

    /// <summary>
    /// 获取防御
    /// </summary>
    public static int GetDef()
    {
        int num = 1;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                num += mWearEquips[i].Def;
        }

        // Training index 2, then agility as a percentage, then AddDef skill percentages, in that
        // order.
        num += mTrainLevels[2] * HJConst.TrainValues[2];
        num += Mathf.CeilToInt(num * GetAgi() / 100.0f);

        int value = 0;

        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            if (Skill.mVice[i] != 0)
            {
                foreach (EffectBase effect in Skill.GetSkill(Skill.mVice[i]).mEffect)
                {
                    if (effect.mType == EffectType.AddDef)
                        value += effect.mX;
                }
            }
        }

        num += Mathf.CeilToInt(num * value / 100.0f);

        return num;
    }

    /// <summary>
    /// 获取命中
    /// </summary>
    public static int GetHit()
    {
        // Base hit of 80 is raised by gear and capped at 100, with no lower floor.
        int num = 80;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                num += mWearEquips[i].Hit;
        }

        if (num > 100)
            num = 100;

        return num;
    }

    /// <summary>
    /// 获取闪避
    /// </summary>
    public static int GetDodge()
    {
        // A plain sum of item dodge, with no base or cap; GetTenacity reads it as a percentage.
        int num = 0;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                num += mWearEquips[i].Dodge;
        }

        return num;
    }

    /// <summary>
    /// 获取魔法
    /// </summary>
    public static int GetMagic()
    {
        int num = 0;

        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            if (mWearEquips[i] != null)
                num += mWearEquips[i].Magic;
        }

        // Shares the physical attack's training and achievement bonuses, but scales by
        // intelligence and AddMagic instead.
        num += mTrainLevels[0] * HJConst.TrainValues[0];
        num += Task.GetDoneNum();
        num += Mathf.CeilToInt(num * GetInt() / 100.0f);

        int value = 0;

        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            if (Skill.mVice[i] != 0)
            {
                foreach (EffectBase effect in Skill.GetSkill(Skill.mVice[i]).mEffect)
                {
                    if (effect.mType == EffectType.AddMagic)
                        value += effect.mX;
                }
            }
        }

        num += Mathf.CeilToInt(num * value / 100.0f);

        return num;
    }

    /// <summary>
    /// 获取伤害随机值
    /// </summary>
    public static int GetAtk()
    {
        // Range is ordered because GetAtkMax never returns less than GetAtkMin.
        return HJRandom.Get(GetAtkMin(), GetAtkMax());
    }

    /// <summary>
    /// 是否暴击
    /// </summary>
    public static bool IsCrit()
    {
        // The test is inclusive, so a roll equal to the crit value still crits; IsHit uses a
        // strict comparison.
        return HJRandom.Get(100) <= GetCrit();
    }

    /// <summary>
    /// 是否命中
    /// </summary>
    public static bool IsHit()
    {
        return HJRandom.Get(100) < GetHit();
    }

    /// <summary>
    /// 获取吸血概率
    /// </summary>
    public static int GetVampire()
    {
        // Returns the summed mX of matching passive effects with no gear or base. A skill id
        // placed in two slots counts twice, and the three getters below work the same way.
        int value = 0;

        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            if (Skill.mVice[i] != 0)
            {
                foreach (EffectBase effect in Skill.GetSkill(Skill.mVice[i]).mEffect)
                {
                    if (effect.mType == EffectType.AddVampire)
                        value += effect.mX;
                }
            }
        }

        return value;
    }

    /// <summary>
    /// 获取伤害降低
    /// </summary>
    public static int GetReduceHurt()
    {
        int value = 0;

        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            if (Skill.mVice[i] != 0)
            {
                foreach (EffectBase effect in Skill.GetSkill(Skill.mVice[i]).mEffect)
                {
                    if (effect.mType == EffectType.ReduceHurt)
                        value += effect.mX;
                }
            }
        }

        return value;
    }

    /// <summary>
    /// 获取反击
    /// </summary>
    public static int GetCounterAttack()
    {
        int value = 0;

        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            if (Skill.mVice[i] != 0)
            {
                foreach (EffectBase effect in Skill.GetSkill(Skill.mVice[i]).mEffect)
                {
                    if (effect.mType == EffectType.CounterAttack)
                        value += effect.mX;
                }
            }
        }

        return value;
    }

    /// <summary>
    /// 获取反击魔法
    /// </summary>
    public static int GetCounterMagic()
    {
        int value = 0;

        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            if (Skill.mVice[i] != 0)
            {
                foreach (EffectBase effect in Skill.GetSkill(Skill.mVice[i]).mEffect)
                {
                    if (effect.mType == EffectType.CounterMagic)
                        value += effect.mX;
                }
            }
        }

        return value;
    }

    /// <summary>
    /// 复活
    /// </summary>
    public static bool CheckIsRevive()
    {
        // Allows one revival until mCanRevive is set back to true elsewhere.
        if (mCanRevive == false)
            return false;

        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            if (Skill.mVice[i] != 0)
            {
                foreach (EffectBase effect in Skill.GetSkill(Skill.mVice[i]).mEffect)
                {
                    if (effect.mType == EffectType.Revive)
                    {
                        // Each Revive effect rolls separately against its mY chance; the first
                        // success ends the search.
                        if (HJRandom.Get(100) < effect.mY)
                        {
                            mCanRevive = false;
                            // Heals mX percent of maximum HP, and the HP setter clamps the result.
                            HP += Mathf.CeilToInt(GetHPMax() * effect.mX / 100.0f);
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Cleared by a successful revival, which blocks further revivals.
    /// </summary>
    public static bool mCanRevive = true;

    /// <summary>
    /// 当前BUFF
    /// </summary>
    public static List<Buff> mBuffs = new List<Buff>();

    /// <summary>
    /// 清除BUFF
    /// </summary>
    public static void ClearBuff()
    {
        // Only the hero's list is cleared; each Monster keeps its own.
        mBuffs.Clear();
    }
}


/// <summary>
/// 技能
/// </summary>
public static class Skill
{
    /// <summary>
    /// 主动技能
    /// </summary>
    public static int[] mMain = new int[HJConst.MaxWearMainSkill];

    /// <summary>
    /// 被动技能
    /// </summary>
    public static int[] mVice = new int[HJConst.MaxWearViceSkill];

    /// <summary>
    /// 技能集合
    /// </summary>
    public static Dictionary<int, int> mSkills = new Dictionary<int, int>();


    /// <summary>
    /// 技能等级所需个数
    /// </summary>
    public static ObscuredInt[] mLevelCost = new ObscuredInt[] { 10, 20, 40, 80, 160, 320, 640, 1280, 2560 };

    /// <summary>
    /// 技能等级个数
    /// </summary>
    public static ObscuredInt[] mLevelNum = new ObscuredInt[] { 1, 11, 31, 71, 151, 311, 631, 1271, 2551, 5111 };

    /// <summary>
    /// 添加技能
    /// </summary>
    public static void AddSkill(int id)
    {
        // The value is a copy count, not a level; GetLevel turns counts into levels.
        if (mSkills.ContainsKey(id))
            mSkills[id]++;
        else
            mSkills.Add(id, 1);
    }

    /// <summary>
    /// 获取某个技能个数
    /// </summary>
    public static int GetCount(int id)
    {
        // Returns 0 for a skill never obtained.
        if (mSkills.ContainsKey(id))
            return mSkills[id];

        return 0;
    }

    /// <summary>
    /// 获取某个技能等级
    /// </summary>
    public static int GetLevel(int id)
    {
        if (mSkills.ContainsKey(id))
        {
            int num = mSkills[id];

            // mLevelNum holds cumulative copy counts, each being the previous one plus the
            // matching mLevelCost. A count of 1–10 is level 1, and 11–30 is level 2; a count of
            // 5111, the last threshold, keeps the top level.
            for (int i = 0; i < 10; i++)
            {
                // A stored count of 0 is below the first threshold and gives level 0, the same as
                // an unknown id.
                if (num < mLevelNum[i])
                    return i;
            }
            return SkillData.GetMaxLevel(id);
        }

        return 0;
    }

    /// <summary>
    /// 获取某个技能
    /// </summary>
    public static SkillBase GetSkill(int id)
    {
        // Levels are read live from copy counts, so adding copies changes the passive bonuses used
        // in Hero's getters immediately.
        return SkillData.GetSkill(id, Skill.GetLevel(id));
    }
}

/// <summary>
/// 成就
/// </summary>
public static class Task
{
    /// <summary>
    /// 任务集合
    /// </summary>
    private static Dictionary<int, int> mTasks = new Dictionary<int, int>();

    /// <summary>
    /// 清空任务
    /// </summary>
    public static void Clear()
    {
        mTasks.Clear();
    }

    /// <summary>
    /// 设置任务
    /// </summary>
    public static void SetTask(int id, int num)
    {
        // Overwrites progress unconditionally, including values above or below the target.
        if (mTasks.ContainsKey(id) == false)
            mTasks.Add(id, num);
        else
            mTasks[id] = num;
    }

    /// <summary>
    /// 获取任务完成情况
    /// </summary>
    public static int GetNum(int id)
    {
        // Missing ids count as 0 progress.
        if (mTasks.ContainsKey(id))
            return mTasks[id];

        return 0;
    }

    /// <summary>
    /// 检查任务
    /// </summary>
    public static void CheckTask(TaskType type, int num, bool isAdd = true)
    {
        // Walks every achievement and registers each unseen one at 0, so a check for any type
        // fills mTasks for all of them.
        foreach (int id in AchievementData.mAchievements.Keys)
        {
            if (mTasks.ContainsKey(id) == false)
                mTasks.Add(id, 0);

            AchievementBase achievement = AchievementData.GetAchievementByID(id);

            if (achievement.mTaskType == type)
            {
                // Finished achievements are skipped, so the completion tip appears only once
                // unless SetTask lowers the progress.
                if (mTasks[id] >= achievement.mParm)
                    continue;

                // Add mode accumulates events; otherwise only a higher value is stored. Hero's
                // level report uses the second mode.
                if (isAdd)
                    mTasks[id] += num;
                else
                {
                    if (mTasks[id] < num)
                        mTasks[id] = num;
                }

                // Progress is clamped to the target. A level target of 10 reached by reporting
                // level 12 stores 10.
                if (mTasks[id] >= achievement.mParm)
                {
                    mTasks[id] = achievement.mParm;
                    Tips.Show(string.Format("恭喜完成<{0}>成就", achievement.mName));
                }
            }
        }
    }

    /// <summary>
    /// 获取成就完成个数
    /// </summary>
    public static int GetDoneNum()
    {
        // Each count here adds one to hero attack and magic.
        int num = 0;

        foreach (int id in AchievementData.mAchievements.Keys)
        {
            AchievementBase achievement = AchievementData.mAchievements[id];

            if (Task.GetNum(id) >= achievement.mParm)
                num++;
        }

        return num;
    }
}

/// <summary>
/// 怪物
/// </summary>
public class Monster
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public Monster(int id, bool isBoss)
    {
        MonsterBase monster = MonsterData.GetMonsterByID(id);
        MonsterPrefixBase prefix;
        MonsterQualityBase quality;

        // Bosses always use prefix id 1 and quality id 5. Other monsters get both from data chosen
        // by the MonsterQuality artifact's parameter.
        if (isBoss)
        {
            prefix = MonsterPrefixData.GetPrefixByID(1);
            quality = MonsterQualityData.GetQualityByID(5);
        }
        else
        {
            ArtifactBase artifact = ArtifactData.GetArtifact(ArtifactType.MonsterQuality, Hero.GetArtifactLevel(ArtifactType.MonsterQuality));

            prefix = MonsterPrefixData.GetPrefix(artifact.mParm);
            quality = MonsterQualityData.GetQuality(artifact.mParm);
        }

        // The color entry is indexed by quality id minus one, so quality ids must start at 1 and
        // stay within Language.mColorList.
        Name = Language.mColorList[quality.mID - 1] + prefix.mName + monster.mName + "</color>";
        Level = monster.mLevel;
        // Prefix and quality are percentages that are added, with 100 removed once. A 120 prefix
        // and 150 quality give 170%, so 1000 base HP becomes 1700.
        HPMax = (long)Mathf.Ceil(monster.mHP / 100.0f * (prefix.mHP + quality.mHP - 100));
        MinAtk = Mathf.CeilToInt(monster.mMinAtk * (prefix.mMinAtk + quality.mMinAtk - 100) / 100.0f);
        MaxAtk = Mathf.CeilToInt(monster.mMaxAtk * (prefix.mMaxAtk + quality.mMaxAtk - 100) / 100.0f);

        // Rounding can leave MinAtk above MaxAtk, so MaxAtk is raised to keep GetAtk's range
        // ordered.
        if (MinAtk > MaxAtk)
            MaxAtk = MinAtk;

        Def = Mathf.CeilToInt(monster.mDef * (prefix.mDef + quality.mDef - 100) / 100.0f);
        Crit = monster.mCrit + prefix.mCrit + quality.mCrit;
        CritValue = monster.mCritValue + prefix.mCritValue + quality.mCritValue;
        // Attack speed multiplies the two percentages instead: 1000 × 1.2 × 1.5 = 1800.
        AtkSpeed = Mathf.CeilToInt(monster.mAtkSpeed * prefix.mAtkSpeed / 100.0f * quality.mAtkSpeed / 100.0f);
        // ItemLucky scales both experience and money from GetExp and GetMoney, so a boss's
        // doubling doubles both base rewards.
        ItemLucky = prefix.mItemLucky + quality.mItemLucky - 100;

        if (isBoss)
            ItemLucky *= 2;

        mSkillID = SkillData.GetMonsterSkill(isBoss);
        mSkillLevel = monster.mSkillLevel;

        // Must come last, because the HP setter clamps to HPMax, which is 0 until assigned above.
        HP = HPMax;
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    public Monster(string name, int level, long hp, int minAtk, int maxAtk, int def, int crit, int critValue, int atkSpeed, int skillID, int skillLevel)
    {
        // Uses the same fixed prefix and quality as a boss, but ItemLucky is not doubled.
        MonsterPrefixBase prefix = MonsterPrefixData.GetPrefixByID(1);
        MonsterQualityBase quality = MonsterQualityData.GetQualityByID(5);

        Name = Language.mColorList[quality.mID - 1] + prefix.mName + name + "</color>";
        Level = level;
        HPMax = (long)Mathf.Ceil(hp / 100.0f * (prefix.mHP + quality.mHP - 100));
        // Casting to long first makes the product a long, so large inputs do not wrap as int
        // before the division.
        MinAtk = Mathf.CeilToInt((long)minAtk * (prefix.mMinAtk + quality.mMinAtk - 100) / 100.0f);
        MaxAtk = Mathf.CeilToInt((long)maxAtk * (prefix.mMaxAtk + quality.mMaxAtk - 100) / 100.0f);

        if (MinAtk > MaxAtk)
            MaxAtk = MinAtk;

        Def = Mathf.CeilToInt((long)def * (prefix.mDef + quality.mDef - 100) / 100.0f);
        Crit = crit + prefix.mCrit + quality.mCrit;
        CritValue = critValue + prefix.mCritValue + quality.mCritValue;
        AtkSpeed = Mathf.CeilToInt(atkSpeed * prefix.mAtkSpeed / 100.0f * quality.mAtkSpeed / 100.0f);
        ItemLucky = prefix.mItemLucky + quality.mItemLucky - 100;

        mSkillID = skillID;
        mSkillLevel = skillLevel;

        // As in the other constructor, this must follow HPMax or the clamp would zero it.
        HP = HPMax;
    }

    /// <summary>
    /// Buff
    /// </summary>
    public List<Buff> mBuffs = new List<Buff>();

    /// <summary>
    /// 生命
    /// </summary>
    private ObscuredLong mHP;

    public ObscuredLong HP
    {
        set
        {
            mHP = value;

            // Same clamp rule as the hero, against this monster's own HPMax.
            if (mHP > HPMax)
                mHP = HPMax;
            else if (mHP < 0)
                mHP = 0;
        }

        get
        {
            return mHP;
        }
    }

    /// <summary>
    /// 名字
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// 等级
    /// </summary>
    public ObscuredInt Level { get; private set; }

    /// <summary>
    /// 怪物最大生命
    /// </summary>
    public ObscuredLong HPMax { get; private set; }

    /// <summary>
    /// 最小伤害
    /// </summary>
    public ObscuredInt MinAtk { get; private set; }

    /// <summary>
    /// 最大伤害
    /// </summary>
    public ObscuredInt MaxAtk { get; private set; }

    /// <summary>
    /// 防御
    /// </summary>
    public ObscuredInt Def { get; private set; }

    /// <summary>
    /// 暴击
    /// </summary>
    public ObscuredInt Crit { get; private set; }

    /// <summary>
    /// 暴击值
    /// </summary>
    public ObscuredInt CritValue { get; private set; }

    /// <summary>
    /// 攻击速度
    /// </summary>
    public ObscuredInt AtkSpeed { get; private set; }

    /// <summary>
    /// 技能
    /// </summary>
    public ObscuredInt mSkillID;

    /// <summary>
    /// 等级
    /// </summary>
    public ObscuredInt mSkillLevel;

    /// <summary>
    /// 物品率
    /// </summary>
    public ObscuredInt ItemLucky { get; private set; }

    /// <summary>
    /// 攻击力
    /// </summary>
    public int GetAtk()
    {
        // MinAtk ≤ MaxAtk is ensured by both constructors.
        return HJRandom.Get(MinAtk, MaxAtk);
    }

    /// <summary>
    /// 是否暴击
    /// </summary>
    public bool IsCrit()
    {
        // Inclusive comparison, matching the hero's IsCrit.
        return HJRandom.Get(100) <= Crit;
    }

    /// <summary>
    /// 击杀经验
    /// </summary>
    public int GetExp()
    {
        // Level 20 at 150 luck gives 30. Training index 4 then adds a percentage: 2 levels at a
        // value of 5 is 10%, for 33.
        int num = Mathf.CeilToInt(Level * ItemLucky / 100.0f);
        num += Mathf.CeilToInt(num * Hero.mTrainLevels[4] * HJConst.TrainValues[4] / 100.0f);
        return num;
    }

    /// <summary>
    /// 击杀金钱
    /// </summary>
    public int GetMoney()
    {
        // Same as GetExp, but the bonus comes from training index 5.
        int num = Mathf.CeilToInt(Level * ItemLucky / 100.0f);
        num += Mathf.CeilToInt(num * Hero.mTrainLevels[5] * HJConst.TrainValues[5] / 100.0f);
        return num;
    }
}
