/*
 * Shows one bag item with markers for how wearing it would change DPS and tenacity. It lets the
 * player inspect, wear or sell the item, updating the static Hero lists and asking the owning
 * EquipLayer to redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipOffInfo : MonoBehaviour
{
    public Button mInfoButton;
    public Button mOnButton;
    public Button mSellButton;
    public Text mName;

    public Equip mEquip;
    EquipLayer mLayer;

    void Start()
    {
        mInfoButton.onClick.AddListener(() =>
        {
            ClickInfo();
        });

        mOnButton.onClick.AddListener(() =>
        {
            ClickOn();
        });

        mSellButton.onClick.AddListener(() =>
        {
            ClickSell();
        });
    }

    public void SetData(Equip equip, EquipLayer layer)
    {
        mEquip = equip;
        mLayer = layer;

        // The item is worn briefly to measure both stats, then the previously worn item, possibly
        // null, is restored.
        Equip preWearEquip = Hero.mWearEquips[equip.Type];

        int preDPS = Hero.GetDPS();
        int preTenacity = Hero.GetTenacity();

        Hero.mWearEquips[equip.Type] = equip;

        int newDPS = Hero.GetDPS();
        int newTenacity = Hero.GetTenacity();

        Hero.mWearEquips[equip.Type] = preWearEquip;

        string name = mEquip.Name;

        // Markers come DPS first, then tenacity: a red plus for a rise, "=" for no change and a
        // green minus for a drop, so a pure upgrade reads as two pluses.
        if (newDPS > preDPS)
        {
            name += "<color=#FF0000FF>+</color>";
        }
        else if (newDPS == preDPS)
        {
            name += "=";
        }
        else
        {
            name += "<color=#00FF00FF>-</color>";
        }

        if (newTenacity > preTenacity)
        {
            name += "<color=#FF0000FF>+</color>";
        }
        else if (newTenacity == preTenacity)
        {
            name += "=";
        }
        else
        {
            name += "<color=#00FF00FF>-</color>";
        }

        mName.text = name;
    }

    void ClickInfo()
    {
        mLayer.ShowBagInfo(mEquip);
    }

    void ClickOn()
    {
        // An item already worn in that slot goes back into the bag and gets its own new row before
        // this item takes the slot.
        if (Hero.mWearEquips[mEquip.Type] != null)
        {
            Hero.mEquips.Add(Hero.mWearEquips[mEquip.Type]);
            mLayer.AddBagEquip(Hero.mWearEquips[mEquip.Type]);
        }
        Hero.mWearEquips[mEquip.Type] = mEquip;
        Hero.mEquips.Remove(mEquip);
        // This row is destroyed rather than rebuilt, because Refresh only redraws the slot rows
        // and the bag counter.
        Destroy(gameObject);
        mLayer.Refresh();
    }

    void ClickSell()
    {
        Tips.Show("售卖获得:" + mEquip.Price + "G");
        Hero.mMoney += mEquip.Price;
        Task.CheckTask(TaskType.Money, mEquip.Price, true);
        Hero.mEquips.Remove(mEquip);
        Destroy(gameObject);
        mLayer.Refresh();
        Boot.GetInstance().RefreshMain();
    }
}
