/*
 * Runs the equipment panel over the static Hero.mWearEquips slots and the Hero.mEquips bag. Show
 * activates the panel, refreshes the slot rows and the bag counter, then rebuilds the bag rows
 * across several frames in a coroutine. Slot and bag rows call back into AddBagEquip, the info
 * popups and Refresh after they move equipment. OnceSell sells each bag item that would raise
 * neither DPS nor tenacity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipLayer : MonoBehaviour
{
    public Button mMaskButton;
    public Button mCloseButton;
    public Button mOnceSellButton;
    public Text mBagSpaceText;
    public GameObject mBagParent;

    public EquipWearInfo mEquipWearInfo;
    public EquipBagInfo mEquipBagInfo;
    public EquipOnInfo[] mEquipOnInfos = new EquipOnInfo[HJConst.MaxWearEquip];

    void Start()
    {
        mMaskButton.onClick.AddListener(() =>
        {
            Close();
        });

        mCloseButton.onClick.AddListener(() =>
        {
            Close();
        });

        mOnceSellButton.onClick.AddListener(() =>
        {
            OnceSell();
        });
    }

    public void Refresh()
    {
        for (int i = 0; i < HJConst.MaxWearEquip; i++)
        {
            mEquipOnInfos[i].SetData(Hero.mWearEquips[i], this);
        }

        mBagSpaceText.text = Hero.mEquips.Count.ToString() + "/" + HJConst.MaxEquip;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Refresh();
        // Stops a rebuild left running by an earlier Show, so two coroutines never add rows into
        // the same parent.
        StopAllCoroutines();
        StartCoroutine(AsyncPropList());
    }

    IEnumerator AsyncPropList()
    {
        // The result includes mBagParent itself, hence the check below. Destroy only takes effect
        // at the end of the frame, so the yield lets old rows go before new ones are added.
        Transform[] allObject = mBagParent.GetComponentsInChildren<Transform>();

        for (int i = 0; i < allObject.Length; i++)
        {
            if (allObject[i].gameObject != mBagParent)
            {
                Destroy(allObject[i].gameObject);
            }
        }

        yield return 0;

        for (int i = 0; i < Hero.mEquips.Count; i++)
        {
            AddBagEquip(Hero.mEquips[i]);
            // Yields after items 0, 10, 20 and so on, so 25 items arrive in batches of 1, 10, 10
            // and 4.
            if (i % 10 == 0)
            {
                yield return 0;
            }
        }
    }

    public void AddBagEquip(Equip equip)
    {
        GameObject equipOffInfo = Resources.Load("Prefab/Equip/EquipOffInfo", typeof(GameObject)) as GameObject;
        GameObject placeholderObj = GameObject.Instantiate(equipOffInfo, mBagParent.transform);
        EquipOffInfo Info = placeholderObj.GetComponent<EquipOffInfo>();
        Info.SetData(equip, this);
    }

    public void ShowWearInfo(Equip equip)
    {
        mEquipWearInfo.SetData(equip);
    }

    public void ShowBagInfo(Equip equip)
    {
        mEquipBagInfo.SetData(equip);
    }

    void OnceSell()
    {
        int totalPrice = 0;
        // Each bag item is worn briefly in its own slot to measure DPS and tenacity, then the
        // previously worn item is put back.
        for (int i = 0; i < Hero.mEquips.Count; i++)
        {
            int type = Hero.mEquips[i].Type;
            Equip preWearEquip = Hero.mWearEquips[type];

            int preDPS = Hero.GetDPS();
            int preTenacity = Hero.GetTenacity();

            Hero.mWearEquips[type] = Hero.mEquips[i];

            int newDPS = Hero.GetDPS();
            int newTenacity = Hero.GetTenacity();
            Hero.mWearEquips[type] = preWearEquip;

            if (newDPS <= preDPS && newTenacity <= preTenacity)
            {
                totalPrice += Hero.mEquips[i].Price;
                Hero.mMoney += Hero.mEquips[i].Price;
                Task.CheckTask(TaskType.Money, Hero.mEquips[i].Price, true);
                // Removing at i and stepping i back keeps the next item from being skipped:
                // selling both of two items runs i = 0, then -1, then 0 again.
                Hero.mEquips.RemoveAt(i);
                i--;
            }
        }

        if (totalPrice > 0)
        {
            // Show rebuilds every bag row, so rows for sold items disappear. When nothing sells,
            // neither the panel nor the money changes.
            Show();
            Boot.GetInstance().RefreshMain();
            Tips.Show("售卖获得:" + totalPrice + "G");
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
