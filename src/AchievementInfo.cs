/*
 * Fills one achievement row with its name and description on two lines, and with completion as a
 * percentage of the target count, capped at 100%.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就信息
/// </summary>
public class AchievementInfo : MonoBehaviour
{
    public Text mName;
    public Text mResult;

    public void SetData(AchievementBase ach, int doneNum)
    {
        mName.text = ach.mName + "\r\n" + ach.mDesc;

        if (doneNum >= ach.mParm)
        {
            mResult.text = "100%";
        }
        else
        {
            // The percentage is rounded up, so 1 of 3 done shows 34%.
            mResult.text = Mathf.CeilToInt(doneNum * 100f / ach.mParm) + "%";
        }
    }
}
