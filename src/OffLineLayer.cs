using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Offline reward popup: simulates kills for the time away and pays out in one go.
/// </summary>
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
        // Time is in milliseconds; absences under two minutes give no reward and no popup.
        if (time < 120 * 1000)
        {
            return;
        }
        this.gameObject.SetActive(true);
        // Random is seeded from the last saved time, so reopening after the same absence repeats
        // the same drops.
        HJRandom.Set(Convert.ToInt32(MonoSingleton<Boot>.GetInstance().mLastTime / 10000f));
        ArtifactBase artifactBase = ArtifactData.GetArtifact(ArtifactType.OfflineSpeed, Hero.GetArtifactLevel(ArtifactType.OfflineSpeed));
        // One simulated kill per mParm seconds of absence, e.g. 3,600,000 ms with mParm 10 gives
        // 360 kills.
        int num = Mathf.CeilToInt(time / 1000f / artifactBase.mParm);
        int maxMonsterLevel = MonsterManager.GetMaxMonsterLevel();
        int num2 = 0;
        int num3 = 0;
        int num4 = 0; // 装备数量
        int num5 = 0; // 技能数量
        for (int i = 0; i < num; i++)
        {
            // Each kill gives the highest monster level as exp and gold, raised by train slots 4
            // and 5 as a percent bonus.
            num2 += maxMonsterLevel + Mathf.CeilToInt(maxMonsterLevel * Hero.mTrainLevels[4] * HJConst.TrainValues[4] / 100f);
            num3 += maxMonsterLevel + Mathf.CeilToInt(maxMonsterLevel * Hero.mTrainLevels[5] * HJConst.TrainValues[5] / 100f);
            ArtifactBase artifactBase2 = ArtifactData.GetArtifact(ArtifactType.OfflineDrop, Hero.GetArtifactLevel(ArtifactType.OfflineDrop));
            ArtifactBase artifactBase3 = ArtifactData.GetArtifact(ArtifactType.SkillDrop, Hero.GetArtifactLevel(ArtifactType.SkillDrop));
            // Equip drops stop once the bag holds 100 items.
            if (Hero.mEquips.Count < 100)
            {
                int num6 = 15;
                // Drop odds: with mParm 100 the roll range is 0 to 14 and only 15 hits, about 1 in
                // 15; a larger mParm raises the lower bound and so the chance.
                int num7 = Mathf.CeilToInt(num6 - num6 * 100f / artifactBase2.mParm);
                int num8 = HJRandom.Get(0, num6 - num7) + num7;
                if (num8 == num6)
                {
                    Equip equip = new Equip(EquipData.GetEquip(), maxMonsterLevel, artifactBase2.mParm);
                    // Qualities marked for selling in settings are turned straight into gold
                    // instead of filling the bag.
                    if (Hero.mSellSettings[equip.QualityID - 1])
                    {
                        num3 += equip.Price;
                    }
                    else
                    {
                        Hero.mEquips.Add(equip);
                        num4++;
                    }
                }
            }

            // Skill drops use the same scheme with a base of 100; a zero skill id means nothing
            // was available and is not counted.
            if (Hero.mLevel > 0)
            {
                int num9 = 100;
                int num10 = Mathf.CeilToInt(num9 - num9 * 100f / artifactBase3.mParm);
                int num11 = HJRandom.Get(0, num9 - num10) + num10;
                if (num11 == num9)
                {
                    int num12 = SkillData.GetRandomSkill();
                    if (num12 != 0)
                    {
                        Skill.AddSkill(num12);
                        num5++;
                    }
                }
            }
        }
        Hero.Exp += num2;
        Hero.mMoney += num3;
        Task.CheckTask(TaskType.Money, num3, true);
        this.mReward.text = string.Format("离线时间:{0}小时{1}分\n获得经验:{2}\n获得金钱:{3}\n获得{4}件装备\n获得{5}技能碎片", new object[]
        {
            Mathf.FloorToInt(time / 3600000f),
            Mathf.FloorToInt(time / 60000f) % 60,
            num2,
            num3,
            num4,
            num5
        });
        // Saving right after payout stops the same absence from being rewarded twice.
        SaveLoad.SaveGame(MonoSingleton<Boot>.GetInstance().mLastTime);
        MonoSingleton<Boot>.GetInstance().RefreshMain();
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
