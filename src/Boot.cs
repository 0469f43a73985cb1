/*
 * Starts the game: picks a canvas scale mode from the screen shape, initialises the data tables,
 * restores the save, then starts a normal fight on the main layer. It holds the UI layers and
 * opens or refreshes them on request. Save times come from a network time service. GetTimesSave
 * fetches the time and writes the save, and CheckOffLineReward compares it with the saved time to
 * show the offline reward. mLastTime carries the last fetched time between these coroutines, the
 * autosave, focus changes and quit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Boot : MonoSingleton<Boot>
{
    //上次存档时间
    public long mLastTime = 0;
    //网络时间服务器
    public string mTimeUrl = "http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";
    public MainLayer mMainLayer;
    public AttLayer mAttLayer;
    public EquipLayer mEquipLayer;
    public ShopLayer mShopLayer;
    public OffLineLayer mOffLineLayer;
    public SkillLayer mSkillLayer;
    public TrainLayer mTrainLayer;
    public SettingLayer mSettingLayer;
    public AchievementLayer mAchievementLayer;
    public RebrithLayer mRebrithLayer;
    public ArtifactLayer mArtifactLayer;
    public EndlessLayer mEndlessLayer;

    private float mUpdateDelay;

    private void Start()
    {
        MonoSingleton<ErrorDisplay>.GetInstance();
        // At 16:9 or wider the scaler matches height (1) and narrower screens match width (0);
        // e.g. 2400x1080 gives 2.22, so height.
        if ((float)Screen.width / Screen.height >= 16f / 9f)
        {
            transform.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
        }
        else
        {
            transform.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
        // The tables must be ready before LoadGame, which builds shop equipment from EquipData on
        // a new save.
        EquipData.Init();
        EquipPrefixData.Init();
        EquipQualityData.Init();
        MapData.Init();
        MonsterData.Init();
        MonsterPrefixData.Init();
        MonsterQualityData.Init();
        SkillData.Init();
        AchievementData.Init();
        ArtifactData.Init();
        RebrithData.Init();

        long saveTime = SaveLoad.LoadGame();
        // Only a time fetched in this session goes into mLastTime, and CheckOffLineReward sets it
        // once its request succeeds.
        mLastTime = 0;
        if (saveTime != 0)
        {
            OffLineReward(saveTime);
        }
        RefreshMain();
        mMainLayer.StartFight(FightType.Normal);
    }

    private void Update()
    {
        mUpdateDelay += Time.deltaTime;
        // Autosaves about every 60 seconds of scaled time, so it stops while Time.timeScale is 0.
        if(mUpdateDelay> 60)
        {
            mUpdateDelay = 0;
            SaveGame(false);
        }
    }

    //保存游戏
    public void SaveGame(bool needShow)
    {
        StartCoroutine(GetTimesSave(needShow));
    }

    IEnumerator GetTimesSave(bool needShow)    
    {
        WWW www = new WWW(mTimeUrl);
        yield return www;
        if (www.error != null)
        {
            // Without a network time the save gets 0, so the next LoadGame returns 0 and Start
            // grants no offline reward.
            mLastTime = 0;
            SaveLoad.SaveGame(mLastTime);
            yield break;
        }
        // Drops the first two characters of the response and parses the rest as a long;
        // non-numeric text makes Convert throw.
        string timeStr = www.text.Substring(2);
        mLastTime = System.Convert.ToInt64(timeStr);
        SaveLoad.SaveGame(mLastTime);
        if (needShow)
        {
            Tips.Show("保存成功!");
        }
    }

    public void RefreshMain()
    {
        mMainLayer.Refresh();
    }

    public void OpenAttLayer()
    {
        mAttLayer.Show();
    }

    public void RefreshAtt()
    {
        mAttLayer.Refresh();
    }

    public void OpenEquipLayer()
    {
        mEquipLayer.Show();
    }

    public void OpenShopLayer()
    {
        mShopLayer.Show();
    }
    public void OpenSkillLayer()
    {
        mSkillLayer.Show();
    }
    public void OpenTrainLayer()
    {
        mTrainLayer.Show();
    }

    public void OpenSettingLayer()
    {
        mSettingLayer.Show();
    }

    public void OpenAchievementLayer()
    {
        mAchievementLayer.Show();
    }

    public void OpenRebrithLayer()
    {
        mRebrithLayer.Show();
    }

    public void OpenArtifactLayer()
    {
        mArtifactLayer.Show();
    }

    public void OpenEndlessLayer()
    {
        mEndlessLayer.Show();
    }

    IEnumerator CheckOffLineReward(long time)
    {
        WWW www = new WWW(mTimeUrl);
        yield return www;
        if(www.error!=null)
        {
            mLastTime = 0;
            yield break;
        }
        string timeStr = www.text.Substring(2);
        long nowTime = System.Convert.ToInt64(timeStr);
        mLastTime = nowTime;
        long times = nowTime - time;
        // Caps the gap at 86,400,000, one day in milliseconds; e.g. a gap of 100,000,000 is shown
        // as 86,400,000.
        if (times > 24 * 3600 * 1000)
        {
            times = 24 * 3600 * 1000;
        }
        Debug.Log(times);
        mOffLineLayer.Show(times);
    }

    /// <summary>
    /// 计算离线收益
    /// </summary>
    /// <param name="time"></param>
    public void OffLineReward(long time)
    {
        if(time!=0)
        {
            StartCoroutine(CheckOffLineReward(time));
        }
    }

    public void SpeedCheat()
    {
        Tips.Show("不要作弊哦!");
        Time.timeScale = 0;
    }

    /// <summary>
    /// Regaining focus checks the offline gap again from the last fetched time; with mLastTime 0
    /// nothing runs.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if(focus)
        {
            OffLineReward(mLastTime);
        }
    }

    private void OnApplicationQuit()
    {
        // Saves synchronously with the last fetched time, because a coroutine would not finish
        // before quit.
        SaveLoad.SaveGame(mLastTime);
    }
}
