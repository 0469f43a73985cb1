/*
 * Entry point for endless mode. Show only displays an in-development tip. Fight opens once the
 * hero reaches map 23; it restores full HP, starts an endless fight on the main layer and hides
 * this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndlessLayer : MonoBehaviour
{
    public Button mFightButton;
    public Text mText;

    void Start()
    {
        mFightButton.onClick.AddListener(() => {
            Fight();
        });
    }

    /// <summary>
    /// 显示层
    /// </summary>
    public void Show()
    {
        Tips.Show("开发中");
    }

    /// <summary>
    /// 战斗
    /// </summary>
    public void Fight()
    {
        // Hero.mMapMax must be at least 23, otherwise the fight is blocked with a tip.
        if (Hero.mMapMax < 23)
        {
            Tips.Show("通关黑翼之巢(23)后开启");
            return;
        }
        Hero.HP = Hero.GetHPMax();
        Boot.GetInstance().mMainLayer.StartFight(FightType.Endless);
        Boot.GetInstance().RefreshMain();
        gameObject.SetActive(false);
        Tips.Show("开始挑战, 祝你好运");
    }
}
