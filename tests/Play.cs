using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The one scene of the test run, built by the example host's Scene and started on its first frame;
/// tests share it one after another and drive frames of a fixed 0.1 s.
/// </summary>
public static class Play
{
    public static readonly Boot Boot;
    public static readonly string StartLevel;
    public static readonly string StartName;
    public static readonly string StartMoney;
    public static readonly string StartMap;
    public static readonly string StartProgress;
    public static readonly string StartFight;
    public static readonly int StartShopItems;
    static readonly TimeServer Server = new TimeServer();

    static Play()
    {
        PlayerPrefs.FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        File.Delete(PlayerPrefs.FilePath);
        Boot = Scene.Build(Server.Url);
        Engine.Frame(0.1f);
        MainHero hero = Boot.mMainLayer.mMainHero;
        StartLevel = hero.mLevel.text;
        StartMoney = hero.mMoney.text;
        StartMap = hero.mMap.text;
        StartProgress = hero.mProgress.text;
        StartName = Boot.mMainLayer.mMainInfo.mTextHeroName.text;
        StartFight = Boot.mMainLayer.mMainFight.mFightText.text;
        StartShopItems = Array.FindAll(Hero.mShopEquips, equip => equip != null).Length;
    }

    public static Tips Tips
    {
        get { return Boot.GetComponent<Tips>(); }
    }

    public static string FightText
    {
        get { return Boot.mMainLayer.mMainFight.mFightText.text; }
    }

    /// <summary>
    /// A fresh hero through the setting layer's delete, with the fight stopped and no tip.
    /// </summary>
    public static void NewHero(bool fight = false)
    {
        Time.timeScale = 1;
        Boot.mSettingLayer.YesDel();
        if (!fight)
        {
            Boot.mMainLayer.mMainFight.StopAllCoroutines();
        }
        Tips.mText.text = string.Empty;
        Frames(1);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(0.1f);
        }
    }

    /// <summary>
    /// Runs frames until the condition holds, for at most maxSeconds of game time and 20 s of real time;
    /// each frame gives a request to the time server a millisecond.
    /// </summary>
    public static bool Until(Func<bool> condition, float maxSeconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 0; i < maxSeconds * 10 && clock.Elapsed.TotalSeconds < 20; i++)
        {
            Engine.Frame(0.1f);
            if (condition())
            {
                return true;
            }
            Thread.Sleep(1);
        }
        return false;
    }

    /// <summary>
    /// Clicks a button the way a player does; it must be active.
    /// </summary>
    public static void Click(Button button)
    {
        Assert.True(button.gameObject.activeInHierarchy, button.gameObject.name + " is not shown");
        button.onClick.Invoke();
        Frames(1);
    }

    public static string Tip()
    {
        return Tips.mGameObject.activeSelf ? Tips.mText.text : string.Empty;
    }

    /// <summary>
    /// Opens a screen from the main menu and lets its scripts start.
    /// </summary>
    public static void Open(Func<MainFuntion, Button> button)
    {
        Click(button(Boot.mMainLayer.mMainFuntion));
        Frames(2);
    }

    /// <summary>
    /// A saved-item weapon strong enough to end any fight at once.
    /// </summary>
    public static Equip GodWeapon()
    {
        return new Equip(1, 5, 1, "神剑", EquipType.Weapon, 10, 1000000000, 1000000000, 0, 0, 0, 1000000000, 0, 0, 20, 0, 0, 0, 0, 0, 0, 1);
    }
}
