/*
 * Equipment shop. ShopLayer fills one EquipShopInfo row per entry of Hero.mShopEquips, shows the
 * refresh cost, and can restock every slot for money. Each row compares its item with the worn one
 * and prices it. When bought, the item moves into the bag and a new item is stocked in the same
 * slot. Info clicks go back to the layer, which hands the item to its EquipBagInfo panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class EquipShopInfo : MonoBehaviour
{
    public Button mInfoButton;
    public Button mBuyButton;
    public Text mName;
    public Text mPrize;
    public Equip mEquip;
    int mIndex;
    ShopLayer mShopLayer;
    void Start()
    {
        this.mInfoButton.onClick.AddListener(() =>
        {
            this.ClickInfo();
        });
        this.mBuyButton.onClick.AddListener(() =>
        {
            this.ClickBuy();
        });
    }
    /// <summary>
    /// Ten times Price, reduced by training slot 6 percent: Price 50 with level 4 and value 5 gives
    /// ceil(500*80/100) = 400.
    /// </summary>
    int GetEquipPrice()
    {
        return Mathf.CeilToInt(mEquip.Price * 10 * (100 - Hero.mTrainLevels[6] * HJConst.TrainValues[6]) / 100f);
    }
    /// <summary>
    /// Must run before the buttons are used, since it sets the item, layer and slot index they rely
    /// on.
    /// </summary>
    public void SetData(Equip equip, ShopLayer layer, int index)
    {
        this.mEquip = equip;
        this.mShopLayer = layer;
        this.mIndex = index;
        // The item sits in its slot only while DPS and tenacity are read. The previous item,
        // possibly null, is then restored.
        Equip preWearEquip = Hero.mWearEquips[equip.Type];
        int preDPS = Hero.GetDPS();
        int preTenacity = Hero.GetTenacity();
        Hero.mWearEquips[equip.Type] = equip;
        int newDPS = Hero.GetDPS();
        int newTenacity = Hero.GetTenacity();
        Hero.mWearEquips[equip.Type] = preWearEquip;
        string name = this.mEquip.Name;
        // Red plus means a gain, equals means no change, and green minus means a loss. The DPS
        // mark comes first, then the tenacity mark.
        if (newDPS > preDPS)
        {
            name += "<color=#ff0000ff>+</color>";
        }
        else if (newDPS == preDPS)
        {
            name += "=";
        }
        else
        {
            name += "<color=#00ff00ff>-</color>";
        }
        if (newTenacity > preTenacity)
        {
            name += "<color=#ff0000ff>+</color>";
        }
        else if (newTenacity == preTenacity)
        {
            name += "=";
        }
        else
        {
            name += "<color=#00ff00ff>-</color>";
        }
        this.mName.text = name;
        this.mPrize.text = GetEquipPrice().ToString();
    }
    void ClickInfo()
    {
        this.mShopLayer.ShowBagInfo(this.mEquip);
    }
    void ClickBuy()
    {
        if (Hero.mMoney < GetEquipPrice())
        {
            Tips.Show("金钱不足");
            return;
        }
        Hero.mMoney -= GetEquipPrice();
        // The bought object itself enters the bag. Its slot gets a fresh item at the highest
        // monster level, and the row redraws with it.
        Hero.mEquips.Add(this.mEquip);
        ArtifactBase artifactBase = ArtifactData.GetArtifact(ArtifactType.ShopQuality, Hero.GetArtifactLevel(ArtifactType.ShopQuality));
        Equip equip = new Equip(EquipData.GetEquip(), MonsterManager.GetMaxMonsterLevel(), artifactBase.mParm);
        Hero.mShopEquips[this.mIndex] = equip;
        this.SetData(equip, this.mShopLayer, this.mIndex);
        MonoSingleton<Boot>.GetInstance().RefreshMain();
    }
}
public class ShopLayer : MonoBehaviour
{
    public Button mMaskButton;
    public Button mCloseButton;
    public Button mRefreshButton;
    public Text mRefreshCost;
    public EquipBagInfo mEquipBagInfo;
    public EquipShopInfo[] mEquipShopInfos = new EquipShopInfo[HJConst.MaxShopEquip];
    void Start()
    {
        this.mMaskButton.onClick.AddListener(() =>
        {
            this.Close();
        });
        this.mCloseButton.onClick.AddListener(() =>
        {
            this.Close();
        });
        this.mRefreshButton.onClick.AddListener(() =>
        {
            this.RefreshShop();
        });
    }
    /// <summary>
    /// Twenty per level of the strongest monster, so level 30 costs 600.
    /// </summary>
    int GetRefreshMoney()
    {
        return Mathf.CeilToInt(MonsterManager.GetMaxMonsterLevel() * 20);
    }
    public void Refresh()
    {
        // Needs at least as many rows in mEquipShopInfos as there are shop slots.
        for (int i = 0; i < Hero.mShopEquips.Length; i++)
        {
            this.mEquipShopInfos[i].SetData(Hero.mShopEquips[i], this, i);
        }
        this.mRefreshCost.text = GetRefreshMoney().ToString() + "G";
    }
    public void Show()
    {
        this.gameObject.SetActive(true);
        this.Refresh();
    }
    public void ShowBagInfo(Equip equip)
    {
        this.mEquipBagInfo.SetData(equip);
    }
    public void RefreshShop()
    {
        if (Hero.mMoney < GetRefreshMoney())
        {
            Tips.Show("金钱不足");
            return;
        }
        // The task is credited before money is deducted, and both happen only after the money
        // check passes.
        Task.CheckTask(TaskType.ShopRefresh, 1, true);
        Hero.mMoney -= GetRefreshMoney();
        ArtifactBase artifactBase = ArtifactData.GetArtifact(ArtifactType.ShopQuality, Hero.GetArtifactLevel(ArtifactType.ShopQuality));
        for (int i = 0; i < Hero.mShopEquips.Length; i++)
        {
            Hero.mShopEquips[i] = new Equip(EquipData.GetEquip(), MonsterManager.GetMaxMonsterLevel(), artifactBase.mParm);
        }
        this.Refresh();
        MonoSingleton<Boot>.GetInstance().RefreshMain();
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
    
}
