/*
 * Popup for a worn item: SetData shows it and fills mInfo, and the close button hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipWearInfo : MonoBehaviour
{
    public Button mCloseButton;
    public EquipInfo mInfo;

    void Start()
    {
        mCloseButton.onClick.AddListener(() =>
        {
            Close();
        });
    }

    public void SetData(Equip equip)
    {
        gameObject.SetActive(true);
        mInfo.SetData(equip, 0, 0);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
