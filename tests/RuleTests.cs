/*
 * Each test starts from a new hero, sets static hero fields, then runs frames until a fight text,
 * tip or task counter shows the expected rule result.
 */
using Xunit;

/// <summary>
/// The rules the jobs rest on: levels, stage progress, defeat, escape and drops.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Returns the text after the last newline; with no newline, LastIndexOf gives -1 and the whole
    /// log comes back.
    /// </summary>
    static string LastFightLine()
    {
        return Play.FightText.Substring(Play.FightText.LastIndexOf('\n') + 1);
    }

    /// <summary>
    /// Starts the normal fight at full HP on a stage that is also the best one reached.
    /// </summary>
    static void FightOn(int map, int level)
    {
        Hero.HP = Hero.GetHPMax();
        Hero.mMap = map;
        Hero.mMapMax = map;
        Hero.mMapLevel = level;
        Hero.mMapMaxLevel = level;
        Play.Boot.mMainLayer.StartFight(FightType.Normal);
    }

    static void FightBoss(int map)
    {
        Play.NewHero();
        // Stage 6 is each map's last, and the god weapon wins its fight; 30 s of game time is at
        // most 300 frames.
        Hero.mWearEquips[0] = Play.GodWeapon();
        FightOn(map, 6);
        Assert.True(Play.Until(() => Play.FightText.Contains("战斗胜利"), 30));
    }

    [Fact]
    public void LevelUps_GivePointsAndRaiseTheLevelAchievement()
    {
        Play.NewHero();
        Hero.Exp = 10;
        // 10 exp is expected to give one level-up: level 2, exp 0, 10 points.
        Assert.Equal((2, 0, 10), ((int)Hero.mLevel, (int)Hero.Exp, (int)Hero.mPoint));
        Hero.mLevel = 9;
        Hero.Exp = 810;
        Play.Frames(1);
        Assert.Equal("恭喜完成<初出茅庐>成就", Play.Tip());
        Hero.mLevel = 99;
        Hero.Exp = 98010;
        Assert.Equal((100, 45), ((int)Hero.mLevel, (int)Hero.mPoint));
    }

    [Fact]
    public void ClearingAMapsLastStage_OpensTheNextMap()
    {
        FightBoss(1);
        Assert.Equal((2, 2, 1, 1), ((int)Hero.mMap, (int)Hero.mMapMax, (int)Hero.mMapLevel, (int)Hero.mMapMaxLevel));
    }

    [Fact]
    public void ClearingTheLastMap_KeepsTheHeroOnItAndFighting()
    {
        FightBoss(23);
        // A rise in task 4's counter shows another fight won after the boss, while the stage stays
        // at map 23, stage 6.
        int kills = Task.GetNum(4);
        Assert.True(Play.Until(() => Task.GetNum(4) > kills, 30));
        Assert.Equal((23, 23, 6, 6), ((int)Hero.mMap, (int)Hero.mMapMax, (int)Hero.mMapLevel, (int)Hero.mMapMaxLevel));
    }

    [Fact]
    public void Defeat_EndsInRecoveryAndCountsADeath()
    {
        Play.NewHero();
        FightOn(23, 5);
        Assert.True(Play.Until(() => Play.FightText.Contains("战斗失败！赶快逃命！"), 30));
        // One second of game time, 10 frames, for recovery to begin.
        Assert.True(Play.Until(() => LastFightLine().StartsWith("恢复中"), 1));
        Assert.Equal(1, Task.GetNum(5));
        Assert.True(Play.Until(() => LastFightLine().StartsWith("寻找怪物中"), 30));
        Assert.Equal(Hero.GetHPMax(), (long)Hero.HP);
    }

    [Fact]
    public void AFightWithoutResultIn90Seconds_EndsAsAnEscape()
    {
        Play.NewHero();
        // With 1000000000 as the helmet's twelfth argument, the test expects neither a win nor a
        // loss at map 23 stage 5; 100 s covers the 90 s limit.
        Hero.mWearEquips[1] = new Equip(13, 1, 1, "铁盔", EquipType.Head, 0, 0, 0, 0, 0, 0, 1000000000, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1);
        FightOn(23, 5);
        Assert.True(Play.Until(() => Play.FightText.Contains("战斗失败！怪物逃跑了！"), 100));
    }

    [Fact]
    public void Drops_GoToTheBagUnlessTheirQualityIsSold()
    {
        Play.NewHero();
        // A fixed seed makes the drops of the 60 kills repeat between runs.
        HJRandom.Set(7);
        for (int i = 0; i < 60; i++)
        {
            MonsterManager.CreateMonster(1, 6);
            MonsterManager.CalculateRewards();
        }
        Assert.NotEmpty(Hero.mEquips);
        Assert.NotEmpty(Skill.mSkills);

        Hero.mEquips.Clear();
        for (int i = 0; i < 5; i++)
        {
            // With sell settings 0 to 4 on, the test expects every dropped quality to be sold,
            // leaving the cleared bag empty.
            Hero.mSellSettings[i] = true;
        }
        for (int i = 0; i < 40; i++)
        {
            MonsterManager.CreateMonster(1, 6);
            MonsterManager.CalculateRewards();
        }
        Assert.Empty(Hero.mEquips);
    }
}
