/*
 * Grants and shows rewards for time spent offline. Show takes elapsed milliseconds and simulates
 * one kill per interval set by the OfflineSpeed artifact. Each kill adds experience and money and
 * rolls seeded equipment and skill drops. Show then applies the totals to Hero, writes the
 * summary, saves and refreshes the main screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class OffLineLayer : MonoBehaviour {
    public Button mMaskButton;
    public Button mCloseButton;
    public Text mReward;
    void Start()
    {
        this.mMaskButton.onClick.AddListener(() =>
        {
            this.Close();
        });
        this.mCloseButton.onClick.AddListener(() =>
        {
            this.Close();
        });
    }
    public void Show(long time)
    {
        // Under 120000 ms (two minutes), Show returns before the panel opens, so nothing is
        // granted or saved.
        if (time < 120 * 1000)
        {
            return;
        }
        this.gameObject.SetActive(true);
        // Seeding from Boot.mLastTime divided by 10000 makes the rolls repeat for the same
        // last-time value.
        HJRandom.Set(Convert.ToInt32(MonoSingleton<Boot>.GetInstance().mLastTime / 10000f));
        ArtifactBase speedArtifact = ArtifactData.GetArtifact(ArtifactType.OfflineSpeed, Hero.GetArtifactLevel(ArtifactType.OfflineSpeed));
        // One kill per mParm seconds, rounded up: 3600000 ms with mParm 5 gives 720 kills.
        int killCount = Mathf.CeilToInt(time / 1000f / speedArtifact.mParm);
        int maxMonsterLevel = MonsterManager.GetMaxMonsterLevel();
        int exp = 0;
        int money = 0;
        int equipCount = 0; // 装备数量
        int skillCount = 0; // 技能数量
        for (int i = 0; i < killCount; i++)
        {
            // Monster level plus a training bonus rounded up. Level 20 with train level 3 and
            // value 10 adds ceil(20*30/100) = 6, so 26 per kill.
            exp += maxMonsterLevel + Mathf.CeilToInt(maxMonsterLevel * Hero.mTrainLevels[4] * HJConst.TrainValues[4] / 100f);
            money += maxMonsterLevel + Mathf.CeilToInt(maxMonsterLevel * Hero.mTrainLevels[5] * HJConst.TrainValues[5] / 100f);
            ArtifactBase dropArtifact = ArtifactData.GetArtifact(ArtifactType.OfflineDrop, Hero.GetArtifactLevel(ArtifactType.OfflineDrop));
            ArtifactBase skillArtifact = ArtifactData.GetArtifact(ArtifactType.SkillDrop, Hero.GetArtifactLevel(ArtifactType.SkillDrop));
            // The bag check runs every kill, so drops stop once the bag reaches HJConst.MaxEquip.
            // Drops that get sold also need room.
            if (Hero.mEquips.Count < HJConst.MaxEquip)
            {
                int equipRange = 15;
                // A drop needs the roll to equal 15. With mParm 100 the roll starts at 0. With
                // mParm 150 it starts at ceil(15-10) = 5, shrinking the span given to
                // HJRandom.Get.
                int equipRollMin = Mathf.CeilToInt(equipRange - equipRange * 100f / dropArtifact.mParm);
                int equipRoll = HJRandom.Get(0, equipRange - equipRollMin) + equipRollMin;
                if (equipRoll == equipRange)
                {
                    Equip equip = new Equip(EquipData.GetEquip(), maxMonsterLevel, dropArtifact.mParm);
                    // Sell settings are indexed by QualityID - 1. A marked quality turns the drop
                    // into its Price in money instead of a bag item.
                    if (Hero.mSellSettings[equip.QualityID - 1])
                    {
                        money += equip.Price;
                    }
                    else
                    {
                        Hero.mEquips.Add(equip);
                        equipCount++;
                    }
                }
            }

            // Skill drops use the same scheme with range 100 and the SkillDrop artifact. A skill
            // ID of 0 adds and counts nothing.
            if (Hero.mLevel > 0)
            {
                int skillRange = 100;
                int skillRollMin = Mathf.CeilToInt(skillRange - skillRange * 100f / skillArtifact.mParm);
                int skillRoll = HJRandom.Get(0, skillRange - skillRollMin) + skillRollMin;
                if (skillRoll == skillRange)
                {
                    int skillID = SkillData.GetRandomSkill();
                    if (skillID != 0)
                    {
                        Skill.AddSkill(skillID);
                        skillCount++;
                    }
                }
            }
        }
        Hero.Exp += exp;
        Hero.mMoney += money;
        Task.CheckTask(TaskType.Money, money, true);
        // Whole hours, then leftover minutes: 5430000 ms gives 1 hour and 90 % 60 = 30 minutes.
        this.mReward.text = string.Format("离线时间:{0}小时{1}分\n获得经验:{2}\n获得金钱:{3}\n获得{4}件装备\n获得{5}技能碎片",
            Mathf.FloorToInt(time / 3600000f),
            Mathf.FloorToInt(time / 60000f) % 60,
            exp,
            money,
            equipCount,
            skillCount);
        SaveLoad.SaveGame(MonoSingleton<Boot>.GetInstance().mLastTime);
        MonoSingleton<Boot>.GetInstance().RefreshMain();
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
