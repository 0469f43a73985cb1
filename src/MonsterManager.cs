/*
 * Static encounter state. It builds the monster list for a map stage or for endless mode, names
 * the group, and turns a finished fight into rewards. Stages come in blocks of six: levels 1 to 5
 * of a block spawn that many copies of the block's regular monster, and level 6 spawns the block's
 * boss group. CalculateRewards reads the current list, so it must run after the fight's
 * CreateMonster call and before the next one clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MonsterManager
{
    public static List<Monster> mMonsters = new List<Monster>();
    public static int mMap;
    public static int mMapLevel;

    public static void CreateMonster(int mapID, int mapLevel)
    {
        // The previous encounter is cleared first, and mMap and mMapLevel record which stage is
        // now active.
        mMonsters.Clear();
        mMap = mapID;
        mMapLevel = mapLevel;
        int monsterCount;
        // mapLevel % 6 gives the position within a block. For example, level 9 gives 3 monsters,
        // and level 12 gives 0, which takes the boss branch below with a count of 1 that is not
        // used there.
        if (mapLevel % 6 == 1)
        {
            monsterCount = 1;
        }
        else if (mapLevel % 6 == 2)
        {
            monsterCount = 2;
        }
        else if (mapLevel % 6 == 3)
        {
            monsterCount = 3;
        }
        else if (mapLevel % 6 == 4)
        {
            monsterCount = 4;
        }
        else if (mapLevel % 6 == 5)
        {
            monsterCount = 5;
        }
        else
        {
            monsterCount = 1;
        }
        MapBase mapBase = MapData.GetMapDataByMapID(mapID);
        if (mapLevel % 6 == 0)
        {
            // Boss group index: level 12 gives floor(12/6) - 1 = 1, the second boss group.
            List<int> monsterIDLst = mapBase.mBossIDs[Mathf.FloorToInt(mapLevel / 6f) - 1];
            foreach (var item in monsterIDLst)
            {
                Monster monster = new Monster(item, true);
                mMonsters.Add(monster);
            }
        }
        else
        {
            // Regular monster index: level 9 gives floor(9/6) = 1, so levels 7 to 11 all share
            // mMonsterIDs[1].
            int monsterID = mapBase.mMonsterIDs[Mathf.FloorToInt(mapLevel / 6f)];
            for (int i = 0; i < monsterCount; i++)
            {
                Monster monster = new Monster(monsterID, false);
                mMonsters.Add(monster);
            }
        }
    }

    public static void CreateEndlessMonster()
    {
        mMonsters.Clear();
        // Stats grow with the square of Hero.mEndless. For example, mEndless 10 gives 50,000,000 +
        // 100,000,000 = 150,000,000 HP and 5,500,000 minimum attack. The cast makes the HP product
        // compute in long.
        long hpMax = 50000000 + (long)Hero.mEndless * Hero.mEndless * 1000000;
        int atkMin = 500000 + Hero.mEndless * Hero.mEndless * 50000;
        int atkMax = 600000 + Hero.mEndless * Hero.mEndless * 50000;
        // Defense is half of the maximum attack, rounded up.
        int def = Mathf.CeilToInt(atkMax / 2f);
        int crit = 50;
        int critValue = 300;
        int atkSpeed = 1500;
        // The four endless monsters share the same stats and differ only in name and in the
        // second-to-last argument.
        mMonsters.Add(new Monster(Language.mEndlessNames[0], 1, hpMax, atkMin, atkMax, def, crit, critValue, atkSpeed, 13, 5));
        mMonsters.Add(new Monster(Language.mEndlessNames[1], 1, hpMax, atkMin, atkMax, def, crit, critValue, atkSpeed, 20, 5));
        mMonsters.Add(new Monster(Language.mEndlessNames[2], 1, hpMax, atkMin, atkMax, def, crit, critValue, atkSpeed, 30, 5));
        mMonsters.Add(new Monster(Language.mEndlessNames[3], 1, hpMax, atkMin, atkMax, def, crit, critValue, atkSpeed, 1, 5));
    }

    public static string GetMonstersName()
    {
        string names = string.Empty;
        foreach (var item in mMonsters)
        {
            names += item.Name;
            // Each entry is compared by reference with the last one, so no comma follows the final
            // name.
            if (item != mMonsters[mMonsters.Count - 1])
            {
                names += ",";
            }
        }
        return names;
    }

    public static string CalculateRewards()
    {
        string rewardStr = string.Empty;
        int amountExp = 0;
        int amountMoney = 0;
        foreach (var item in mMonsters)
        {
            amountExp += item.GetExp();
            amountMoney += item.GetMoney();

            // Drop multipliers come from the MonsterDrop and SkillDrop artifacts at the hero's
            // levels, with mParm as a percentage; for example, ItemLucky 20 with mParm 150 gives
            // ceil(30) = 30.
            ArtifactBase artifactEquip = ArtifactData.GetArtifact(ArtifactType.MonsterDrop, Hero.GetArtifactLevel(ArtifactType.MonsterDrop));
            ArtifactBase artifactSkill = ArtifactData.GetArtifact(ArtifactType.SkillDrop, Hero.GetArtifactLevel(ArtifactType.SkillDrop));
            int rateEquip = Mathf.CeilToInt(item.ItemLucky * artifactEquip.mParm / 100f);
            int rateSkill = Mathf.CeilToInt(item.ItemLucky * artifactSkill.mParm / 100f);
            //掉落装备逻辑
            if (Hero.mEquips.Count < HJConst.MaxEquip)
            {
                // Reached only while the bag holds fewer than HJConst.MaxEquip items, and an item
                // drops only when the roll equals rateTotal.
                int rateTotal = 15;
                // rateTempV shifts the roll. With rateEquip 30, ceil(15 - 1500/30) = -35, so the
                // roll is Get(0, 50) - 35, and a drop needs Get to return 50. With rateEquip 100
                // the roll is Get(0, 15); a larger rateEquip narrows the range.
                int rateTempV = Mathf.CeilToInt(rateTotal - rateTotal * 100f / rateEquip);
                int rateTemp = HJRandom.Get(0, rateTotal - rateTempV) + rateTempV;
                if (rateTemp == rateTotal)
                {
                    Equip equip = new Equip(EquipData.GetEquip(), item.Level, rateEquip);
                    // Item qualities flagged in mSellSettings become gold instead of going into
                    // the bag; QualityID counts from 1.
                    if (Hero.mSellSettings[equip.QualityID - 1])
                    {
                        amountMoney += equip.Price;
                    }
                    else
                    {
                        Hero.mEquips.Add(equip);
                        rewardStr += equip.Name + ",";
                    }
                }
            }
            //掉落技能逻辑
            if (Hero.mLevel > 0)
            {
                int rateTotal = 100;
                // Same scheme with rateTotal 100: rateSkill 100 gives rateTempV 0 and a roll of
                // Get(0, 100).
                int rateTempV = Mathf.CeilToInt(rateTotal - rateTotal * 100f / rateSkill);
                int rateTemp = HJRandom.Get(0, rateTotal - rateTempV) + rateTempV;
                if (rateTemp == rateTotal)
                {
                    int skill = SkillData.GetRandomSkill();
                    // A 0 from GetRandomSkill adds no fragment.
                    if (skill != 0)
                    {
                        Skill.AddSkill(skill);
                        rewardStr += Skill.GetSkill(skill).mName + "碎片,";
                    }
                }
            }
        }
        // Experience and gold, including gold from auto-sold drops, are totalled over all monsters
        // and applied once after the loop.
        rewardStr += amountExp + "经验,";
        Hero.Exp = Hero.Exp + amountExp;
        rewardStr += amountMoney + "G";
        Hero.mMoney = Hero.mMoney + amountMoney;
        // The money task advances by the gold earned in this fight.
        Task.CheckTask(TaskType.Money, amountMoney, true);
        Boot.GetInstance().RefreshMain();
        return rewardStr;
    }

    /// <summary>
    /// 获取最大挑战到的副本中, 出现的最大等级的怪物等级
    /// </summary>
    /// <returns></returns>
    public static int GetMaxMonsterLevel()
    {
        MapBase mapBase = MapData.GetMapDataByMapID(Hero.mMapMax);
        int monsterID;
        int mapLevelMax = Hero.mMapMaxLevel;
        // The highest reached level is stepped back by one unless it is 1. For example,
        // mMapMaxLevel 7 checks level 6, and so the first boss group of that map.
        if (mapLevelMax > 1)
        {
            mapLevelMax--;
        }
        if (mapLevelMax % 6 == 0)
        {
            // Uses the level of the first monster in the boss group.
            monsterID = mapBase.mBossIDs[Mathf.FloorToInt(mapLevelMax / 6f) - 1][0];
        }
        else
        {
            monsterID = mapBase.mMonsterIDs[Mathf.FloorToInt(mapLevelMax / 6f)];
        }
        return MonsterData.GetMonsterByID(monsterID).mLevel;
    }
}
