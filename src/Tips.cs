/*
 * Shows a short message for 1.5 seconds. The static Show stores the text and raises a flag; the
 * scene's Tips instance shows the message in its next Update and schedules Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tips : MonoBehaviour
{
    public GameObject mGameObject;            //弹窗对象

    public Text mText;

    private static bool mIsCreateTips;
    private static string mTipsText;

    void Update()
    {
        if (mIsCreateTips)
        {
            mIsCreateTips = false;
            mGameObject.SetActive(true);
            mText.text = mTipsText;
            // Cancels any pending Close so a new tip stays up for the full 1.5 seconds. Invoke
            // finds Close by its name, so renaming that method stops the hide.
            CancelInvoke();
            Invoke("Close", 1.5f);
        }
    }

    void Start()
    {
        mGameObject.SetActive(false);
    }

    void Close()
    {
        mGameObject.SetActive(false);
    }

    public static void Show(string text)
    {
        mIsCreateTips = true;
        mTipsText = text;
    }
}
