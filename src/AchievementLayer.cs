/*
 * Drives the achievement panel, which closes when the mask is tapped. Show activates the panel,
 * writes the overall progress line and rebuilds the list of rows over several frames. The rebuild
 * destroys the existing rows and waits a frame. Then, for each achievement, it loads a done or
 * not-done row prefab, puts it under the list parent and fills it through AchievementInfo.SetData,
 * yielding one frame per row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementLayer : MonoBehaviour
{
    public Button mMaskButton;
    public Text mProgress;
    public GameObject mListParent;

    void Start()
    {
        mMaskButton.onClick.AddListener(() =>
        {
            Close();
        });
    }

    public void Show()
    {
        gameObject.SetActive(true);
        int count = AchievementData.mAchievements.Count;
        int doneNum = Task.GetDoneNum();
        // The bonus shown equals the number of finished achievements, one damage point each; for
        // example, 5 of 20 done shows 5 points.
        mProgress.text = string.Format("成就进度:{0}/{1}     成就加成:{2}点伤害",doneNum, count, doneNum);
        // Stops a rebuild that is still running, so two coroutines never add rows to the same
        // list.
        StopAllCoroutines();
        StartCoroutine(AsyncPropList());
    }

    private IEnumerator AsyncPropList()
    {
        // GetComponentsInChildren also returns the container's own Transform, so the loop skips it
        // to keep the container.
        var allObject = mListParent.GetComponentsInChildren<Transform>();
        foreach (var item in allObject)
        {
            if (item.gameObject != mListParent)
            {
                Destroy(item.gameObject);
            }
        }
        // Destroy only takes effect at the end of the frame, so waiting one frame lets the old
        // rows go before new ones are added.
        yield return 0;
        foreach (var id in AchievementData.mAchievements.Keys)
        {
            AchievementBase ach = AchievementData.mAchievements[id];
            int doneNum = Task.GetNum(id);
            string prefab;
            // Finished achievements use the prefab with suffix 2; unfinished ones use suffix 1.
            if (doneNum >= ach.mParm)
            {
                prefab = "2";
            }
            else
            {
                prefab = "1";
            }
            var taskObject = Resources.Load("Prefab/Achievement/AchievementInfo" + prefab, typeof(GameObject)) as GameObject;
            GameObject infoObject = Instantiate(taskObject, mListParent.transform);
            var info = infoObject.GetComponent<AchievementInfo>();
            info.SetData(ach, doneNum);
            yield return 0;
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
