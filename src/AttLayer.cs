/*
 * Attribute window that holds the info sheet and the point panel. Show activates the window and
 * refreshes both, and both the mask and the close button hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttLayer : MonoBehaviour
{
    public AttAdd mAttAdd;
    public AttInfo mAttInfo;
    public Button mMaskButton;
    public Button mCloseButton;

    void Start()
    {
        mMaskButton.onClick.AddListener(() => {
            Close();
        });
        mCloseButton.onClick.AddListener(() => {
            Close();
        });
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Refresh();
    }

    /// <summary>
    /// Both children redraw from Hero state, so call this after any stat change.
    /// </summary>
    public void Refresh()
    {
        mAttInfo.Refresh();
        mAttAdd.Refresh();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
