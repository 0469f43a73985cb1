/*
 * Shows a message panel with one or two buttons. Any code can call the static Show, which only
 * stores the text, the button layout and the callbacks and then raises a flag. The scene's Popup
 * instance picks these up in its next Update and shows the panel. A click hides the panel and then
 * runs the stored yes or no callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoBehaviour
{
    public GameObject mGameObject;            //弹窗对象

    public GameObject mOneButtonGO;
    public GameObject mTwoButtonGO;

    public Button mOneButton;
    public Button mTwoYesButton;
    public Button mTwoNoButton;

    public Text mText;

    public static PopupCB mPopupYesCB;
    public static PopupCB mPopupNoCB;

    /// <summary>
    /// Shared pending state: a second Show before the next Update overwrites the first, so only the
    /// last call appears.
    /// </summary>
    private static bool mIsCreatePop;
    private static string mPopText;
    private static PopupType mPopupType;

    void Start()
    {
        mGameObject.SetActive(false);
        // The single button and the two-button yes button both go to ClickYes and so share one yes
        // callback.
        mOneButton.onClick.AddListener(()=>{ClickYes();});
        mTwoYesButton.onClick.AddListener(()=>{ClickYes();});
        mTwoNoButton.onClick.AddListener(()=>{ClickNo();});
    }

    void Update()
    {
        if (mIsCreatePop)
        {
            mIsCreatePop = false;
            // Clearing the flag first means each Show fills the panel only once.
            mGameObject.SetActive(true);
            mText.text = mPopText;

            // Any type other than PopupType.One gets the two-button layout.
            if(mPopupType == PopupType.One)
            {
                mOneButtonGO.SetActive(true);
                mTwoButtonGO.SetActive(false);
            }
            else
            {
                mOneButtonGO.SetActive(false);
                mTwoButtonGO.SetActive(true);
            }
        }
    }

    //展示弹窗
    public static void Show(string text, PopupType type = PopupType.One, PopupCB yesCB = null, PopupCB noCB = null)
    {
        mPopupYesCB = yesCB;
        mPopupNoCB = noCB;
        mPopText = text;
        mPopupType = type;
        mIsCreatePop = true;
    }

    //点击确定
    public void ClickYes()
    {
        // The panel is hidden before the callback runs, so a callback that calls Show again gets
        // its popup on the next Update.
        mGameObject.SetActive(false);
        if (mPopupYesCB != null)
            mPopupYesCB();
    }

    //点击取消
    public void ClickNo()
    {
        mGameObject.SetActive(false);
        if (mPopupNoCB != null)
            mPopupNoCB();
    }
}
