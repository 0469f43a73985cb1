/*
 * Drives the attribute point panel. Buttons spend free points on strength, agility, vitality or
 * intelligence, and a reset button returns all spent points for gold that scales with hero level.
 * Each spend is clamped to the points left, written to Hero, and then Boot refreshes the main
 * screen and the attribute layer. Refresh shows each total with the points spent on it in
 * parentheses.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttAdd : MonoBehaviour
{
    public Text mStr;
    public Text mAgi;
    public Text mVit;
    public Text mInt;
    public Text mPoint;
    public Button mStr1Button;
    public Button mAgi1Button;
    public Button mVit1Button;
    public Button mInt1Button;
    public Button mStr10Button;
    public Button mAgi10Button;
    public Button mVit10Button;
    public Button mInt10Button;
    /// <summary>转晶消耗</summary>
    public Text mResetCost;
    public Button mResetButton;

    void Start()
    {
        mStr1Button.onClick.AddListener(() =>
        {
            ClickStr(1);
        });
        // This second set of buttons spends up to 100 points per tap rather than 1.
        mStr10Button.onClick.AddListener(() =>
        {
            ClickStr(100);
        });

        mAgi1Button.onClick.AddListener(() =>
        {
            ClickAgi(1);
        });
        mAgi10Button.onClick.AddListener(() =>
        {
            ClickAgi(100);
        });

        mVit1Button.onClick.AddListener(() =>
        {
            ClickVit(1);
        });
        mVit10Button.onClick.AddListener(() =>
        {
            ClickVit(100);
        });

        mInt1Button.onClick.AddListener(() =>
        {
            ClickInt(1);
        });
        mInt10Button.onClick.AddListener(() =>
        {
            ClickInt(100);
        });

        mResetButton.onClick.AddListener(() => 
        {
            ClickReset();
        });
    }

    public void Refresh()
    {
        // The total value comes first, followed by the points spent on it.
        mStr.text = Hero.GetStr() + "(" + Hero.mStr + ")";
        mAgi.text = Hero.GetAgi() + "(" + Hero.mAgi + ")";
        mVit.text = Hero.GetVit() + "(" + Hero.mVit + ")";
        mInt.text = Hero.GetInt() + "(" + Hero.mInt + ")";
        mPoint.text = Hero.mPoint.ToString();
        // The reset price grows with level: hero level times HJConst.ResetCost.
        mResetCost.text = (Hero.mLevel * HJConst.ResetCost) + "G";
    }

    private void ClickStr(int num)
    {
        // Clamps the request to the points left so the pool cannot go below zero; for example, 100
        // requested with 37 left adds 37.
        num = num > Hero.mPoint ? (int)Hero.mPoint : num;
        Hero.mStr = Hero.mStr + num;
        Hero.mPoint = Hero.mPoint - num;
        Boot.GetInstance().RefreshMain();
        Boot.GetInstance().RefreshAtt();
    }

    private void ClickAgi(int num)
    {
        num = num > Hero.mPoint ? (int)Hero.mPoint : num;
        Hero.mAgi = Hero.mAgi + num;
        Hero.mPoint = Hero.mPoint - num;
        Boot.GetInstance().RefreshMain();
        Boot.GetInstance().RefreshAtt();
    }

    private void ClickVit(int num)
    {
        num = num > Hero.mPoint ? (int)Hero.mPoint : num;
        Hero.mVit = Hero.mVit + num;
        Hero.mPoint = Hero.mPoint - num;
        Boot.GetInstance().RefreshMain();
        Boot.GetInstance().RefreshAtt();
    }

    private void ClickInt(int num)
    {
        num = num > Hero.mPoint ? (int)Hero.mPoint : num;
        Hero.mInt = Hero.mInt + num;
        Hero.mPoint = Hero.mPoint - num;
        Boot.GetInstance().RefreshMain();
        Boot.GetInstance().RefreshAtt();
    }

    private void ClickReset()
    {
        // When gold is short, the reset is refused and nothing is deducted.
        if (Hero.mMoney < Hero.mLevel * HJConst.ResetCost)
        {
            Tips.Show("金钱不足");
        }
        else
        {
            Hero.mMoney = Hero.mMoney - Hero.mLevel * HJConst.ResetCost;
            // The spent points go back to the pool before the four stats are zeroed, because the
            // sum reads them.
            Hero.mPoint = Hero.mPoint + Hero.mStr + Hero.mAgi + Hero.mInt + Hero.mVit;
            Hero.mStr = 0;
            Hero.mAgi = 0;
            Hero.mInt = 0;
            Hero.mVit = 0;
            Refresh();
            Boot.GetInstance().RefreshAtt();
            Boot.GetInstance().RefreshMain();
        }
    }
}
