/*
 * Shows one worn slot, with a placeholder label when it is empty, and lets the player inspect the
 * item or move it back to the bag.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipOnInfo : MonoBehaviour
{
    public Button mInfoButton;
    public Button mOffButton;
    public Text mName;

    public Equip mEquip;
    EquipLayer mLayer;
    void Start()
    {
        mInfoButton.onClick.AddListener(() =>
        {
            ClickInfo();
        });

        mOffButton.onClick.AddListener(() =>
        {
            ClickOff();
        });
    }

    public void SetData(Equip equip, EquipLayer layer)
    {
        mEquip = equip;
        mLayer = layer;

        if (mEquip == null)
        {
            mName.text = "无";
        }
        else
        {
            mName.text = mEquip.Name;
        }
    }

    void ClickInfo()
    {
        if (mEquip != null)
        {
            mLayer.ShowWearInfo(mEquip);
        }
    }

    void ClickOff()
    {
        if (mEquip != null)
        {
            // The item joins the bag list and gets a bag row before the slot is cleared and the
            // slot rows are redrawn.
            Hero.mEquips.Add(mEquip);
            mLayer.AddBagEquip(mEquip);
            Hero.mWearEquips[mEquip.Type] = null;
            mLayer.Refresh();
        }
    }
}
