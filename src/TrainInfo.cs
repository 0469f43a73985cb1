/*
 * Renders one training row with its current level, bonus and price, and buys one level when the
 * button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainInfo : MonoBehaviour
{
    public Text mName;
    public Text mCost;
    public Button mTrain;
    int mID;
    void Start()
    {
        mTrain.onClick.AddListener(() =>
        {
            Train();
        });
    }




    public void SetData(int id)
    {
        mID = id;
        // The bonus is level times HJConst.TrainValues[id]; for example id 1 at level 3 shows 12.
        mName.text = string.Format(Language.mTrainName[id], Hero.mTrainLevels[id], Hero.mTrainLevels[id] * HJConst.TrainValues[id]);
        mCost.text = Hero.GetTrainCost(mID) + Language.mMoney;
    }

    /// <summary>
    /// Checks in order: the HJConst.TrainMax cap (0 means none), then that the training stays below
    /// the hero level, then money. Each failure shows its own tip. On success it spends the money,
    /// raises the level, redraws this row and refreshes the main screen.
    /// </summary>
    public void Train()
    {
        if (HJConst.TrainMax[mID] == 0 || Hero.mTrainLevels[mID] < HJConst.TrainMax[mID])
        {
            if (Hero.mTrainLevels[mID] < Hero.mLevel)
            {
                int cost = Hero.GetTrainCost(mID);
                if (cost <= Hero.mMoney)
                {
                    Hero.mMoney -= cost;
                    Hero.mTrainLevels[mID] ++;
                    SetData(mID);
                    Boot.GetInstance().RefreshMain();
                }
                else
                {
                    Tips.Show(Language.mMoneyNotEnough);
                }
            }
            else
            {
                Tips.Show(Language.mTrainLevelMax);
            }
        }
        else
        {
            Tips.Show(Language.mTrainMax);
        }
    }
}
