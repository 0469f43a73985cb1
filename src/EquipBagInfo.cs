/*
 * Equipment comparison popup. The item worn in the same slot goes on the left and the candidate on
 * the right, with DPS and tenacity changes found by briefly equipping the candidate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EquipBagInfo : MonoBehaviour
{
    public Button mCloseButton;
    public EquipInfo mLeftInfo;
    public EquipInfo mRightInfo;

    void Start()
    {
        mCloseButton.onClick.AddListener(() => { Close(); });
    }

    public void SetData(Equip equipRight)
    {
        gameObject.SetActive(true);
        Equip equipLeft = Hero.mWearEquips[equipRight.Type];
        int dps = Hero.GetDPS();
        int tenacity = Hero.GetTenacity();
        // The candidate is swapped in only long enough to read the new stats, and the worn item is
        // put back right after, before anything else reads Hero.
        Hero.mWearEquips[equipRight.Type] = equipRight;
        int dps_new = Hero.GetDPS();
        int tenacity_new = Hero.GetTenacity();
        Hero.mWearEquips[equipRight.Type] = equipLeft;
        // If the slot is empty, the left panel hides, because EquipInfo.SetData deactivates itself
        // on null.
        mLeftInfo.SetData(equipLeft);
        mRightInfo.SetData(equipRight, dps_new - dps, tenacity_new - tenacity);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
