/*
 * Hero status panel and stage navigation. Refresh writes labels from the static Hero and MapData
 * state, and the two buttons move Hero.mMap and Hero.mMapLevel within the unlocked range before
 * calling Refresh.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainHero : MonoBehaviour {
    public Text mLevel;
    public Text mMoney;
    public Text mMap;
    public Text mProgress;
    public Button mBackward;
    public Button mForward;
    void Start()
    {
        this.mBackward.onClick.AddListener(() => {
            this.ClickBackward();
        });
        this.mForward.onClick.AddListener(() => {
            this.ClickForward();
        });
    }
    public void Refresh()
    {
        this.mLevel.text = Hero.mLevel.ToString()+" ("+Hero.mRebrith.ToString()+")";
        this.mMoney.text = Hero.mMoney.ToString();
        this.mMap.text = MapData.GetMapDataByMapID(Hero.mMap).mName;
        string text = Hero.mMapLevel + " / " + MapData.GetMaxLevel(Hero.mMap);
        // Every sixth stage gets the boss tag: stage 12 gives 12 % 6 == 0, stage 13 does not.
        if (Hero.mMapLevel % 6 == 0)
        {
            text += " (BOSS)";
        }
        this.mProgress.text = text;
    }
    void ClickForward()
    {
        // Below the furthest map, the player walks past the last stage onto stage 1 of the next
        // map. On the furthest map, stages stop at mMapMaxLevel.
        if (Hero.mMap < Hero.mMapMax)
        {
            if (Hero.mMapLevel < MapData.GetMaxLevel(Hero.mMap))
            {
                Hero.mMapLevel++;
            }
            else
            {
                Hero.mMap++;
                Hero.mMapLevel = 1;
            }
        }
        else
        {
            
            if (Hero.mMapLevel < Hero.mMapMaxLevel)
            {
               Hero.mMapLevel++;
            }

        }
        this.Refresh();
    }
    void ClickBackward()
    {
        // At stage 1 of map 1 the method returns without Refresh. From stage 1 of any later map it
        // lands on the previous map's last stage.
        if (Hero.mMapLevel <= 1)
        {
            if (Hero.mMap <= 1)
            {
                return;
            }
            Hero.mMap--;
            Hero.mMapLevel = MapData.GetMaxLevel(Hero.mMap);
        }
        else
        {
            Hero.mMapLevel--;
        }
        this.Refresh();
    }
}
