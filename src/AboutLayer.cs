/*
 * A panel that can be dismissed. Show activates its GameObject, the mask button hides it again
 * through Close, and the test button is routed to Test.
 */
using UnityEngine;
using UnityEngine.UI;
public class AboutLayer : MonoBehaviour
{
    public Button mMaskButton;
    public Button mTestButton;
    void Start()
    {
        this.mMaskButton.onClick.AddListener(() =>
        {
            this.Close();
        });
        this.mTestButton.onClick.AddListener(() =>
        {
            this.Test();
        });
    }
    public void Show()
    {
        this.gameObject.SetActive(true);
    }
    public void Test()
    {

    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
