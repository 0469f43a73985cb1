/*
 * Most tests start with Play.NewHero, set static game state (Hero, Skill, Task, MonsterManager)
 * directly, then press buttons with Play.Click or Play.Open, step frames with Play.Frames or
 * Play.Until, and read results back from the shown texts and Play.Tip. That state is static and
 * shared, so every test rebuilds the hero before changing anything. The idle-fight and trial tests
 * fix the random sequence with HJRandom.Set so the fight runs the same way every time.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, each through the scene the example host builds.
/// </summary>
public class JobTests
{
    [Fact]
    public void Start_ShowsANewHeroAndStartsTheFight()
    {
        // A new hero's first screen shows level text '1 (0)', no money, the first map at stage 1
        // of 6, eight shop items, and a fight log that is searching for a monster.
        Assert.Equal("勇者", Play.StartName);
        Assert.Equal("1 (0)", Play.StartLevel);
        Assert.Equal("0", Play.StartMoney);
        Assert.Equal("新手村", Play.StartMap);
        Assert.Equal("1 / 6", Play.StartProgress);
        Assert.Equal(8, Play.StartShopItems);
        Assert.Contains("寻找怪物中", Play.StartFight);

        // Stage 6 of a six-stage map is the boss stage and gets the BOSS suffix. RefreshMain
        // redraws the panel after the field is written directly.
        Play.NewHero();
        Hero.mMapLevel = 6;
        Play.Boot.RefreshMain();
        Assert.Equal("6 / 6 (BOSS)", Play.Boot.mMainLayer.mMainHero.mProgress.text);
    }

    [Fact]
    public void IdleFight_WinsTheFirstStageAndUnlocksTheNext()
    {
        // HJRandom.Set fixes the rolls so the first monster is a 史莱姆 and the fight is won within
        // the limits used below.
        Play.NewHero(true);
        HJRandom.Set(3);
        Assert.True(Play.Until(() => Play.FightText.Contains("发现怪物"), 10));
        Play.Frames(1);
        Assert.True(Play.Boot.mMainLayer.mMainInfo.mObjectMonsters[0].activeSelf);
        Assert.Contains("史莱姆", Play.Boot.mMainLayer.mMainInfo.mTextMonstersName[0].text);
        Assert.True(Play.Until(() => Play.FightText.Contains("战斗胜利"), 60));
        Assert.True(Hero.Exp > 0);
        Assert.True(Hero.mMoney > 0);
        // Winning stage 1 raises both the highest unlocked stage and the current stage to 2, which
        // the progress text shows as '2 / 6'.
        Assert.Equal(2, (int)Hero.mMapMaxLevel);
        Assert.Equal(2, (int)Hero.mMapLevel);
        Assert.Equal("2 / 6", Play.Boot.mMainLayer.mMainHero.mProgress.text);

        // A life-stealing monster killed by counter damage stays dead while another one lives.
        Play.NewHero(true);
        HJRandom.Set(3);
        Assert.True(Play.Until(() => Play.FightText.Contains("发现怪物"), 10));
        // The found monsters are replaced by two built here. 甲 is cut to 1 HP, while 乙 differs
        // from it only in the third constructor argument, so a monster is still alive when 甲
        // falls.
        MonsterManager.mMonsters.Clear();
        MonsterManager.mMonsters.Add(new Monster("甲", 1, 1000, 1, 1, 0, 0, 100, 1500, 13, 1));
        MonsterManager.mMonsters.Add(new Monster("乙", 1, 1000000000, 1, 1, 0, 0, 100, 1500, 13, 1));
        MonsterManager.mMonsters[0].HP = 1;
        // Skill 1002 is learned and put in the first vice slot, the god weapon is worn, and a buff
        // with mDizzyLastTimes 9 is added. After HJRandom.Set(18), Until's limit of 1 requires the
        // counter-damage message on 甲 at once, and its HP must then be exactly 0.
        Skill.AddSkill(1002);
        Skill.mVice[0] = 1002;
        Hero.mWearEquips[0] = Play.GodWeapon();
        Hero.mBuffs.Add(new Buff { mDizzyLastTimes = 9 });
        HJRandom.Set(18);
        Assert.True(Play.Until(() => Play.FightText.Contains("甲</color>受到反伤"), 1));
        Assert.Equal(0L, (long)MonsterManager.mMonsters[0].HP);
    }

    [Fact]
    public void StageChoice_StepsThroughUnlockedStagesOnly()
    {
        Play.NewHero();
        MainHero main = Play.Boot.mMainLayer.mMainHero;
        // On stage 1 of the first map there is nowhere to go back to, so the text stays '1 / 6'.
        Play.Click(main.mBackward);
        Assert.Equal("1 / 6", main.mProgress.text);
        // Map 2 is now the furthest reached, with stage 2 its highest unlocked stage. Going
        // forward from stage 6 of map 1 therefore lands on stage 1 of map 2.
        Hero.mMapMax = 2;
        Hero.mMapMaxLevel = 2;
        Hero.mMapLevel = 6;
        Play.Click(main.mForward);
        Assert.Equal("幽暗森林", main.mMap.text);
        Assert.Equal("1 / 6", main.mProgress.text);
        // The first click reaches '2 / 6' and the second is refused, because stage 2 is the limit
        // on map 2. Map 1 had no such limit at stage 6, so the cap applies only to the furthest
        // map.
        Play.Click(main.mForward);
        Play.Click(main.mForward);
        Assert.Equal("2 / 6", main.mProgress.text);
        // Going back from stage 1 of map 2 lands on the last stage of map 1, its boss stage.
        Play.Click(main.mBackward);
        Play.Click(main.mBackward);
        Assert.Equal("新手村", main.mMap.text);
        Assert.Equal("6 / 6 (BOSS)", main.mProgress.text);
    }

    [Fact]
    public void Attributes_SpendPointsAndResetForGold()
    {
        Play.NewHero();
        // There are five free points. The strength button spends 1, and the ten-step vitality
        // button can then spend only the 4 left, so vitality ends at 4, not 10.
        Hero.mPoint = 5;
        Play.Open(menu => menu.mAttButton);
        AttLayer layer = Play.Boot.mAttLayer;
        Assert.Equal("2-5", layer.mAttInfo.mAtk.text);
        Play.Click(layer.mAttAdd.mStr1Button);
        Play.Click(layer.mAttAdd.mVit10Button);
        Assert.Equal(1, (int)Hero.mStr);
        Assert.Equal(4, (int)Hero.mVit);
        Assert.Equal("0", layer.mAttAdd.mPoint.text);
        Assert.Equal("11", layer.mAttInfo.mHP.text);

        // A reset is refused with no money. With exactly 100 it returns all 5 points, zeroes
        // strength and vitality and leaves 0G, so here it takes the whole 100.
        Play.Click(layer.mAttAdd.mResetButton);
        Assert.Equal("金钱不足", Play.Tip());
        Hero.mMoney = 100;
        Play.Click(layer.mAttAdd.mResetButton);
        Assert.Equal(5, (int)Hero.mPoint);
        Assert.Equal(0, (int)Hero.mStr + Hero.mVit);
        Assert.Equal(0, (int)Hero.mMoney);
    }

    [Fact]
    public void Equipment_ShowsComparesWearsTakesOffAndSells()
    {
        Play.NewHero();
        // Both helmets are head pieces. 新头盔 has 5 where 旧头盔 has 1 in two stat arguments, and a
        // last argument of 3 against 1, which is the sale price seen below.
        Equip worn = new Equip(13, 1, 1, "旧头盔", EquipType.Head, 0, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1);
        Equip better = new Equip(13, 1, 1, "新头盔", EquipType.Head, 0, 0, 0, 0, 0, 5, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0, 3);
        Hero.mWearEquips[1] = worn;
        Hero.mEquips.Add(better);
        Play.Open(menu => menu.mEquipButton);
        EquipLayer layer = Play.Boot.mEquipLayer;
        Assert.Equal("1/100", layer.mBagSpaceText.text);
        Assert.Equal("无", layer.mEquipOnInfos[0].mName.text);
        Assert.Equal("旧头盔", layer.mEquipOnInfos[1].mName.text);
        EquipOffInfo row = Assert.Single(layer.mBagParent.GetComponentsInChildren<EquipOffInfo>());
        // A bag row whose item beats the piece worn in its slot carries a red '+' after its name.
        Assert.Equal("新头盔=<color=#FF0000FF>+</color>", row.mName.text);

        // The worn slot's info button opens the single-item view. A bag row's info button opens a
        // comparison with the worn helmet on the left and the bag one on the right, with its
        // tenacity shown coloured.
        Play.Click(layer.mEquipOnInfos[1].mInfoButton);
        Assert.Equal("旧头盔", layer.mEquipWearInfo.mInfo.mName.text);
        Play.Click(row.mInfoButton);
        Assert.Equal("旧头盔", layer.mEquipBagInfo.mLeftInfo.mName.text);
        Assert.Equal("<color=#ff2121ff>坚韧:+5</color>", layer.mEquipBagInfo.mRightInfo.mTenacity.text);

        // Wearing from the bag swaps: the bag item goes on and the replaced one returns to the
        // bag. Taking the worn one off then raises the bag count to 2/100.
        Play.Click(row.mOnButton);
        Assert.Same(better, Hero.mWearEquips[1]);
        Assert.Equal(new[] { worn }, Hero.mEquips);
        Play.Click(layer.mEquipOnInfos[1].mOffButton);
        Assert.Null(Hero.mWearEquips[1]);
        Assert.Equal("2/100", layer.mBagSpaceText.text);

        EquipOffInfo sold = layer.mBagParent.GetComponentsInChildren<EquipOffInfo>().First(info => info.mEquip == better);
        // Selling 新头盔 pays its last constructor argument, 3, in gold and removes only that item.
        Play.Click(sold.mSellButton);
        Assert.Equal("售卖获得:3G", Play.Tip());
        Assert.Equal(3, (int)Hero.mMoney);
        Assert.Equal(new[] { worn }, Hero.mEquips);

        Hero.mEquips.Add(better);
        // With 铁盔 worn, the one-click sale here takes only the weaker 旧头盔, for 1G, and keeps 新头盔,
        // which beats the worn helmet.
        Hero.mWearEquips[1] = new Equip(13, 1, 1, "铁盔", EquipType.Head, 0, 0, 0, 0, 0, 3, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 2);
        Play.Click(layer.mOnceSellButton);
        Assert.Equal("售卖获得:1G", Play.Tip());
        Assert.Equal(new[] { better }, Hero.mEquips);
    }

    [Fact]
    public void Shop_BuysWithMoneyAndRestocks()
    {
        Play.NewHero();
        Play.Open(menu => menu.mShopButton);
        ShopLayer shop = Play.Boot.mShopLayer;
        // A refresh costs 20G, and every listed price is ten times the item's Price.
        Assert.Equal("20G", shop.mRefreshCost.text);
        for (int i = 0; i < 8; i++)
        {
            Assert.StartsWith(Hero.mShopEquips[i].Name, shop.mEquipShopInfos[i].mName.text);
            Assert.Equal((Hero.mShopEquips[i].Price * 10).ToString(), shop.mEquipShopInfos[i].mPrize.text);
        }
        // Buying with no money is refused and leaves the bag empty. With 1000G the item moves to
        // the bag, the money drops by Price × 10, and its shop slot gets a new item.
        Play.Click(shop.mEquipShopInfos[0].mBuyButton);
        Assert.Equal("金钱不足", Play.Tip());
        Assert.Empty(Hero.mEquips);

        Hero.mMoney = 1000;
        Equip bought = Hero.mShopEquips[0];
        Play.Click(shop.mEquipShopInfos[0].mBuyButton);
        Assert.Equal(new[] { bought }, Hero.mEquips);
        Assert.Equal(1000 - bought.Price * 10, (int)Hero.mMoney);
        Assert.NotSame(bought, Hero.mShopEquips[0]);
        Play.Click(shop.mEquipShopInfos[1].mInfoButton);
        Assert.True(shop.mEquipBagInfo.gameObject.activeSelf);

        // Exactly 20G pays for one refresh, which replaces at least slot 1's item, and leaves
        // nothing for a second refresh.
        Hero.mMoney = 20;
        Equip old = Hero.mShopEquips[1];
        Play.Click(shop.mRefreshButton);
        Assert.Equal(0, (int)Hero.mMoney);
        Assert.NotSame(old, Hero.mShopEquips[1]);
        Play.Click(shop.mRefreshButton);
        Assert.Equal("金钱不足", Play.Tip());
    }

    [Fact]
    public void Skills_ListFilterEquipAndTakeOff()
    {
        Play.NewHero();
        // Six skills are learned. Five show in the main list and one in the vice list.
        foreach (int id in new[] { 1, 2, 3, 13, 20, 1000 })
        {
            Skill.AddSkill(id);
        }
        // Giving skill 2's entry the count at mLevelNum[9] puts it at level 9, which its slot
        // later shows as '多重射击(9)'.
        Skill.mSkills[2] = (int)Skill.mLevelNum[9];
        Play.Open(menu => menu.mSkillButton);
        Play.Frames(8);
        SkillLayer layer = Play.Boot.mSkillLayer;
        Assert.Equal("无", layer.mSkillOnInfos[0].mName.text);
        Assert.Single(layer.mSkillViceParent.GetComponentsInChildren<SkillOffInfo>());
        // The second filter keeps only skills 1 and 13 of the main list. The first filter brings
        // back all five.
        Play.Click(layer.mShow2Button);
        Play.Frames(6);
        Assert.Equal(new[] { 1, 13 }, layer.mSkillMainParent.GetComponentsInChildren<SkillOffInfo>().Select(row => row.mID));
        Play.Click(layer.mShow1Button);
        Play.Frames(6);
        SkillOffInfo[] rows = layer.mSkillMainParent.GetComponentsInChildren<SkillOffInfo>();
        Assert.Equal(5, rows.Length);

        Play.Click(rows[0].mInfoButton);
        // A fresh skill shows level 1 and a fragment count of 0/10.
        Assert.Equal("技能等级:1", layer.mSkillInfo.mLevel.text);
        Assert.Contains("碎片数量:0/10", layer.mSkillInfo.mNum.text);
        // Only four main slots exist. The fifth equip is refused with the full-bar tip, and the
        // slots keep the first four rows in click order.
        for (int i = 0; i < 5; i++)
        {
            Play.Click(rows[i].mOnButton);
        }
        Assert.Equal("技能栏已满", Play.Tip());
        Assert.Equal(rows.Take(4).Select(row => row.mID), Skill.mMain);
        Assert.Equal("重击(1)", layer.mSkillOnInfos[0].mName.text);
        Assert.Equal("多重射击(9)", layer.mSkillOnInfos[1].mName.text);

        // Taking off slot 0 moves the other three skills up one slot and leaves 0 in the last, so
        // filled slots stay packed at the front.
        Play.Click(layer.mSkillOnInfos[0].mOffButton);
        Assert.Equal(rows.Skip(1).Take(3).Select(row => row.mID).Append(0), Skill.mMain);
    }

    [Fact]
    public void Training_BuysLevelsWithinGoldHeroLevelAndCap()
    {
        Play.NewHero();
        Play.Open(menu => menu.mTrainButton);
        TrainLayer layer = Play.Boot.mTrainLayer;
        // Row 0 costs 10G: it is refused with no money and bought with 1000G, leaving 990. A
        // second level is refused because training may not pass the hero's level of 1.
        Assert.Equal("10G", layer.mTrainInfos[0].mCost.text);
        Play.Click(layer.mTrainInfos[0].mTrain);
        Assert.Equal("金钱不足", Play.Tip());
        Hero.mMoney = 1000;
        Play.Click(layer.mTrainInfos[0].mTrain);
        Assert.Equal("进攻训练(1) 所有伤害增加1", layer.mTrainInfos[0].mName.text);
        Assert.Equal(990, (int)Hero.mMoney);
        Play.Click(layer.mTrainInfos[0].mTrain);
        Assert.Equal("训练等级不能超过英雄等级", Play.Tip());
        // Even at hero level 60, row 6 stops at 50, its cap.
        Hero.mLevel = 60;
        Hero.mTrainLevels[6] = 50;
        Play.Click(layer.mTrainInfos[6].mTrain);
        Assert.Equal("训练等级已达上限", Play.Tip());

        // With 100G, one-click training raises row 0 to 2 and rows 1 to 5 to 1, skips the capped
        // row 6, and spends 90G.
        Hero.mMoney = 100;
        Play.Click(layer.mOnceTrainButton);
        Assert.Equal(new[] { 2, 1, 1, 1, 1, 1, 50 }, Hero.mTrainLevels.Select(level => (int)level));
        Assert.Equal(10, (int)Hero.mMoney);
    }

    [Fact]
    public void Rebirth_NeedsTheMapAndResetsForPoints()
    {
        Play.NewHero();
        Play.Open(menu => menu.mRebrithButton);
        RebrithLayer layer = Play.Boot.mRebrithLayer;
        // The text offers the first rebirth. With only the starting map reached, it is refused for
        // the stage requirement.
        Assert.StartsWith("一转", layer.mText.text);
        Play.Click(layer.mRebrithButton);
        Assert.Equal("关卡未达到要求", Play.Tip());

        // Map 6 and level 30 are enough here. Rebirth 1 sets level and map back to 1, grants 100
        // attribute points and 1 artifact point, empties the bag and closes the layer.
        Hero.mMapMax = 6;
        Hero.mLevel = 30;
        Hero.mEquips.Add(Play.GodWeapon());
        Play.Click(layer.mRebrithButton);
        Assert.Equal("转生成功，请继续加油", Play.Tip());
        Assert.Equal(new[] { 1, 1, 1, 100, 1 }, new int[] { Hero.mRebrith, Hero.mLevel, Hero.mMapMax, Hero.mPoint, Hero.mActifactPoint });
        Assert.Empty(Hero.mEquips);
        Assert.False(layer.gameObject.activeSelf);

        // At rebirth 3, opening the layer only tips that the rebirth limit is reached and leaves
        // the layer closed.
        Hero.mRebrith = 3;
        Play.Open(menu => menu.mRebrithButton);
        Assert.Equal("恭喜你已经达到当前版本转生上限", Play.Tip());
        Assert.False(layer.gameObject.activeSelf);
    }

    [Fact]
    public void Artifacts_UpgradeSpendsAPointUpToTheMax()
    {
        Play.NewHero();
        Play.Open(menu => menu.mArtifactButton);
        ArtifactLayer layer = Play.Boot.mArtifactLayer;
        // Every artifact starts at level 0 of 1. An upgrade needs an artifact point; with one,
        // artifact 0 reaches 1/1, no points are left, and GetSearchTime becomes 2000. A further
        // upgrade is refused at the maximum.
        Assert.All(layer.mArtifactInfos, info => Assert.Equal("Lv.0/1", info.mLevel.text));
        Play.Click(layer.mArtifactInfos[0].mLevelUp);
        Assert.Equal("剩余神器升级点数不足", Play.Tip());
        Hero.mActifactPoint = 1;
        Play.Click(layer.mArtifactInfos[0].mLevelUp);
        Assert.Equal("Lv.1/1", layer.mArtifactInfos[0].mLevel.text);
        Assert.Equal("剩余神器升级点数:0", layer.mLastText.text);
        Assert.Equal(2000, Hero.GetSearchTime());
        Play.Click(layer.mArtifactInfos[0].mLevelUp);
        Assert.Equal("神器等级已达上限", Play.Tip());
    }

    [Fact]
    public void Achievements_ListProgressWithTheDoneRowPrefab()
    {
        Play.NewHero();
        // Task 1 at 10 completes one achievement, which gives '1/11' and a 1-damage bonus. Task 4
        // at 50 leaves another achievement half done.
        Task.SetTask(1, 10);
        Task.SetTask(4, 50);
        Play.Open(menu => menu.mAchievementButton);
        Play.Frames(12);
        AchievementLayer layer = Play.Boot.mAchievementLayer;
        Assert.Equal("成就进度:1/11     成就加成:1点伤害", layer.mProgress.text);
        AchievementInfo[] rows = layer.mListParent.GetComponentsInChildren<AchievementInfo>();
        Assert.Equal(11, rows.Length);
        // Row 0, finished, is built from the AchievementInfo2 prefab, and row 3, half done, from
        // AchievementInfo1, so the object name tells which prefab each row used.
        Assert.Equal(("AchievementInfo2", "100%"), (rows[0].gameObject.name, rows[0].mResult.text));
        Assert.Equal(("AchievementInfo1", "50%"), (rows[3].gameObject.name, rows[3].mResult.text));
    }

    [Fact]
    public void Settings_SellTogglesExportImportAndDelete()
    {
        Play.NewHero();
        Hero.mSellSettings[2] = true;
        Play.Open(menu => menu.mAboutButton);
        SettingLayer layer = Play.Boot.mSettingLayer;
        // The toggles mirror mSellSettings both ways: a set flag shows as on, and turning a toggle
        // on sets its flag.
        Assert.True(layer.mToggles[2].isOn);
        layer.mToggles[0].isOn = true;
        Assert.True(Hero.mSellSettings[0]);

        Hero.mLevel = 7;
        // After export, the clipboard holds the same string as the stored 'save' entry.
        Play.Click(layer.mExportButton);
        string save = GUIUtility.systemCopyBuffer;
        Assert.Equal(PlayerPrefs.GetString("save"), save);
        // An empty clipboard and text that is not a save are both refused with the same tip, and
        // the layer stays open.
        GUIUtility.systemCopyBuffer = string.Empty;
        Play.Click(layer.mImportButton);
        Assert.Equal("导入存档失败，请先复制存档", Play.Tip());
        GUIUtility.systemCopyBuffer = "不是存档";
        Play.Click(layer.mImportButton);
        Assert.Equal("导入存档失败，请先复制存档", Play.Tip());
        Assert.True(layer.gameObject.activeSelf);

        // Importing the earlier export restores level 7 and sell flag 0, both changed since the
        // export, and closes the layer.
        Hero.mLevel = 1;
        Hero.mSellSettings[0] = false;
        GUIUtility.systemCopyBuffer = save;
        Play.Click(layer.mImportButton);
        Assert.Equal("导入存档成功", Play.Tip());
        Assert.Equal(7, (int)Hero.mLevel);
        Assert.True(Hero.mSellSettings[0]);
        Assert.False(layer.gameObject.activeSelf);

        // Delete asks first through the Popup on Boot. No keeps everything; Yes resets the level,
        // the artifact levels and every sell flag.
        Popup popup = Play.Boot.GetComponent<Popup>();
        Play.Open(menu => menu.mAboutButton);
        Play.Click(layer.mDelButton);
        Assert.Equal("确认删除存档？（清空所有数据）", popup.mText.text);
        Play.Click(popup.mTwoNoButton);
        Assert.Equal(7, (int)Hero.mLevel);
        Hero.mArtifactLevels[0] = 1;
        Play.Click(layer.mDelButton);
        Play.Click(popup.mTwoYesButton);
        Assert.Equal(1, (int)Hero.mLevel);
        Assert.Equal(0, Hero.GetArtifactLevel(ArtifactType.Search));
        Assert.DoesNotContain(true, Hero.mSellSettings);
    }

    [Fact]
    public void Settings_ImportEmptiesTheWornSlotsTheSaveLeavesEmpty()
    {
        Play.NewHero();
        // The helmet is in the bag when the save is exported and worn afterwards. Importing puts
        // it back in the bag and clears every worn slot, so a slot the save leaves empty does not
        // keep what is worn now.
        Equip helmet = new Equip(13, 1, 1, "铁盔", EquipType.Head, 0, 0, 0, 0, 0, 3, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 2);
        Hero.mEquips.Add(helmet);
        Play.Open(menu => menu.mAboutButton);
        Play.Click(Play.Boot.mSettingLayer.mExportButton);
        Play.Open(menu => menu.mEquipButton);
        Play.Click(Assert.Single(Play.Boot.mEquipLayer.mBagParent.GetComponentsInChildren<EquipOffInfo>()).mOnButton);
        Assert.Same(helmet, Hero.mWearEquips[1]);

        Play.Open(menu => menu.mAboutButton);
        Play.Click(Play.Boot.mSettingLayer.mImportButton);
        Assert.Equal("导入存档成功", Play.Tip());
        Assert.Equal("铁盔", Assert.Single(Hero.mEquips).Name);
        Assert.All(Hero.mWearEquips, Assert.Null);
    }

    [Fact]
    public void Save_KeepsTheHeroForTheNextStart()
    {
        Play.NewHero();
        Hero.mLevel = 12;
        Hero.mMoney = 345;
        Hero.mWearEquips[0] = Play.GodWeapon();
        Hero.mEquips.Add(new Equip(13, 2, 3, "头盔", EquipType.Head, 0, 0, 0, 0, 0, 4, 6, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9));
        Skill.AddSkill(1000);
        Skill.mVice[0] = 1000;
        Task.SetTask(2, 500);
        Play.Click(Play.Boot.mMainLayer.mMainFuntion.mSaveButton);
        // The save tip appears only after frames have passed, so the test waits with Until.
        Assert.True(Play.Until(() => Play.Tip() == "保存成功!", 100));

        // Everything saved is cleared by hand, so a successful LoadGame (a positive result) has to
        // restore the level, money, worn weapon, bag helmet fields, skill 1000's count and vice
        // slot, and task 2. Text that is not a save gives -1.
        Hero.mLevel = 1;
        Hero.mMoney = 0;
        Hero.mWearEquips[0] = null;
        Hero.mEquips.Clear();
        Skill.mSkills.Clear();
        Skill.mVice[0] = 0;
        Task.Clear();
        Assert.True(SaveLoad.LoadGame() > 0);
        Assert.Equal((12, 345), ((int)Hero.mLevel, (int)Hero.mMoney));
        Assert.Equal(("神剑", 1000000000), (Hero.mWearEquips[0].Name, (int)Hero.mWearEquips[0].AtkMin));
        Equip helmet = Assert.Single(Hero.mEquips);
        Assert.Equal(("头盔", 1, 6, 9), (helmet.Name, helmet.Type, (int)helmet.HP, (int)helmet.Price));
        Assert.Equal((1, 1000), (Skill.GetCount(1000), Skill.mVice[0]));
        Assert.Equal(500, Task.GetNum(2));
        Assert.Equal(-1, SaveLoad.LoadGame("不是存档"));

        // Engine.Quit saves: level 4, set just before the call, comes back on the next load.
        Hero.mLevel = 4;
        Engine.Quit();
        Hero.mLevel = 1;
        SaveLoad.LoadGame();
        Assert.Equal(4, (int)Hero.mLevel);

        // After the stored save is emptied, a new one is written within Until's limit without any
        // button being pressed.
        PlayerPrefs.SetString("save", string.Empty);
        Assert.True(Play.Until(() => PlayerPrefs.GetString("save") != string.Empty, 100));
    }

    [Fact]
    public void OfflineReward_PaysForTimeAwayOverTwoMinutes()
    {
        Play.NewHero();
        OffLineLayer layer = Play.Boot.mOffLineLayer;
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        // OffLineReward is handed LoadGame's result for a save dated 60 s ago. That pays no reward
        // and shows no layer, yet mLastTime is still set.
        Play.Boot.mLastTime = 0;
        SaveLoad.SaveGame(now - 60000);
        Play.Boot.OffLineReward(SaveLoad.LoadGame());
        Assert.True(Play.Until(() => Play.Boot.mLastTime != 0, 100));
        Assert.False(layer.gameObject.activeSelf);

        // 181 000 ms is 3 min 1 s, shown as '0小时3分' with 19 experience and 19 gold. That is enough
        // to lift the hero above level 1, and Close hides the layer.
        SaveLoad.SaveGame(now - 181000);
        Play.Boot.OffLineReward(SaveLoad.LoadGame());
        Assert.True(Play.Until(() => layer.gameObject.activeSelf, 100));
        Assert.StartsWith("离线时间:0小时3分\n获得经验:19\n获得金钱:19", layer.mReward.text);
        Assert.True((int)Hero.mLevel > 1);
        Play.Frames(1);
        Play.Click(layer.mCloseButton);
        Assert.False(layer.gameObject.activeSelf);
    }

    [Fact]
    public void Trial_OpensAfterTheLastMapAndKeepsTheFloor()
    {
        Play.NewHero();
        // The trial button only tips that the feature is in development. Calling Fight directly is
        // refused until map 23 is cleared.
        Play.Click(Play.Boot.mMainLayer.mMainFuntion.mEndlessButton);
        Assert.Equal("开发中", Play.Tip());
        Play.Boot.mEndlessLayer.Fight();
        Play.Frames(1);
        Assert.Equal("通关黑翼之巢(23)后开启", Play.Tip());

        // With map 23 cleared, the god weapon and fixed rolls, floor 1 is won and mEndless becomes
        // 1, which a save and load keep.
        Hero.mMapMax = 23;
        Hero.mWearEquips[0] = Play.GodWeapon();
        HJRandom.Set(5);
        Play.Boot.mEndlessLayer.Fight();
        Assert.True(Play.Until(() => Hero.mEndless == 1, 90));
        Assert.Contains("战斗胜利！层数+1", Play.FightText);

        SaveLoad.SaveGame(0);
        Hero.mEndless = 0;
        SaveLoad.LoadGame();
        Assert.Equal(1, (int)Hero.mEndless);

        // At floor 46 one monster is named with mEndlessNames[0], and every monster has over 6 000
        // 000 000 HP and a minimum attack above 150 000 000.
        Hero.mEndless = 46;
        Play.Boot.mEndlessLayer.Fight();
        Assert.True(Play.Until(() => MonsterManager.mMonsters.Any(lord => lord.Name.Contains(Language.mEndlessNames[0])), 10));
        Assert.All(MonsterManager.mMonsters, lord => Assert.True(lord.HPMax > 6000000000L && lord.MinAtk > 150000000));
    }

    [Fact]
    public void ErrorDisplay_ShowsLoggedErrorsAsTips()
    {
        Play.NewHero();
        // Debug.LogError raises Application.logMessageReceived, and one frame later the message
        // shows as a tip.
        Debug.LogError("读取失败");
        Play.Frames(1);
        Assert.Equal("读取失败", Play.Tip());
    }

    [Fact]
    public void CheatStop_TipsAndStopsGameTime()
    {
        Play.NewHero(true);
        // SpeedCheat tips and freezes play: the fight log stays unchanged through 50 frames and
        // changes within 2 frames once Time.timeScale is set back to 1.
        Play.Boot.SpeedCheat();
        Play.Frames(1);
        Assert.Equal("不要作弊哦!", Play.Tip());
        string fight = Play.FightText;
        Play.Frames(50);
        Assert.Equal(fight, Play.FightText);
        Time.timeScale = 1;
        Play.Frames(2);
        Assert.NotEqual(fight, Play.FightText);
    }
}
