/*
 * Main-screen facade. StartFight forwards to MainFight, and Refresh updates the hero name label
 * and then the hero panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainLayer : MonoBehaviour {
    public MainFight mMainFight;
    public MainFuntion mMainFuntion;
    public MainHero mMainHero;
    public MainInfo mMainInfo;

    public void StartFight(FightType type)
    {
        this.mMainFight.StartFight(type);
    }
    public void Refresh()
    {
        this.mMainInfo.ChangeHeroName();
        this.mMainHero.Refresh();
    }
}
