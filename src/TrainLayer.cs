/*
 * Lists the training rows and offers a one-click option that spends money across all trainings in
 * turn until nothing more can be bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainLayer : MonoBehaviour
{
    public Button mMaskButton;
    public Button mOnceTrainButton;
    public TrainInfo[] mTrainInfos = new TrainInfo[7];

    void Start()
    {
        mMaskButton.onClick.AddListener(() =>
        {
            Close();
        });

        mOnceTrainButton.onClick.AddListener(() =>
        {
            OnceTrain();
        });
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // Row i is bound to training i, so the order of mTrainInfos must match HJConst.TrainValues
        // and Language.mTrainName.
        for (int i = 0; i < mTrainInfos.Length; i++)
        {
            mTrainInfos[i].SetData(i);
        }
    }

    /// <summary>
    /// Each pass buys at most one level of each training that meets the cap, hero-level and money
    /// checks, so money is spread round-robin rather than spent on the first training. A pass that
    /// buys nothing leaves bContinue true and ends the loop. Levels cannot pass the hero level,
    /// which does not change here, so the passes run out.
    /// </summary>
    public void OnceTrain()
    {
        while (true)
        {
            bool bContinue = true;
            for (int i = 0; i < Hero.mTrainLevels.Length; i++)
            {
                if (HJConst.TrainMax[i] == 0 || Hero.mTrainLevels[i] < HJConst.TrainMax[i])
                {
                    if (Hero.mTrainLevels[i] < Hero.mLevel)
                    {
                        int cost = Hero.GetTrainCost(i);
                        if (cost <= Hero.mMoney)
                        {
                            Hero.mMoney -= cost;
                            Hero.mTrainLevels[i]++;
                            bContinue = false;
                        }
                    }
                }
            }

            if (bContinue)
            {
                break;
            }
        }

        // Redraws every row afterwards, since the loop changes levels and costs without touching
        // the rows.
        Show();
        Boot.GetInstance().RefreshMain();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
