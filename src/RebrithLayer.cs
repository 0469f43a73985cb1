/*
 * Rebirth panel. Show checks that RebrithData has a next entry and describes it. Rebrith requires
 * the furthest map to exceed that entry's mMap, resets most progress, grants the entry's points
 * and restarts a normal fight.
 */
using UnityEngine;
using UnityEngine.UI;
public class RebrithLayer : MonoBehaviour
{
    public Button mMaskButton;
    public Button mRebrithButton;
    public Text mText;
    void Start()
    {
        this.mMaskButton.onClick.AddListener(() =>
        {
            this.Close();
        });
        this.mRebrithButton.onClick.AddListener(() =>
        {
            this.Rebrith();
        });
    }
    public void Show()
    {
        // Without a next entry, a tip is shown and the panel stays closed.
        if (!RebrithData.HasNext(Hero.mRebrith + 1))
        {
            Tips.Show("恭喜你已经达到当前版本转生上限");
            return;
        }
        this.gameObject.SetActive(true);
        RebrithBase rebrith = RebrithData.GetRebrith(Hero.mRebrith + 1);
        this.mText.text = rebrith.mDesc + "\r\n\r\n注：转生后等级变为1级，并失去所有装备，属性点，训练等级，金钱，经验，关卡进度";
    }
    public void Rebrith()
    {
        RebrithBase rebrith = RebrithData.GetRebrith(Hero.mRebrith + 1);
        // The furthest map must be strictly beyond mMap: with mMap 5, mMapMax 5 is refused and 6
        // passes.
        if (Hero.mMapMax <= rebrith.mMap)
        {
            Tips.Show("关卡未达到要求");
            return;
        }
        Hero.mLevel = 1;
        Hero.Exp = 0;
        Hero.mRebrith++;
        Hero.mMoney = 0;
        // Artifact points accumulate while attribute points are replaced. Artifact levels, skills
        // and sell settings are kept.
        Hero.mActifactPoint += rebrith.mArtifact;
        Hero.mMap = 1;
        Hero.mMapLevel = 1;
        Hero.mMapMax = 1;
        Hero.mMapMaxLevel = 1;
        Hero.mStr = 0;
        Hero.mAgi = 0;
        Hero.mVit = 0;
        Hero.mInt = 0;
        Hero.mPoint = rebrith.mPoint;
        for (int i = 0; i < Hero.mTrainLevels.Length; i++)
        {
            Hero.mTrainLevels[i] = 0;
        }
        for (int i = 0; i < Hero.mWearEquips.Length; i++)
        {
            Hero.mWearEquips[i] = null;
        }
        Hero.mEquips.Clear();
        ArtifactBase artifactBase = ArtifactData.GetArtifact(ArtifactType.ShopQuality, Hero.GetArtifactLevel(ArtifactType.ShopQuality));
        for (int i = 0; i < Hero.mShopEquips.Length; i++)
        {
            // Restocked at level 1 because progress was just reset, while still using the
            // ShopQuality artifact parameter.
            Hero.mShopEquips[i] = new Equip(EquipData.GetEquip(), 1, artifactBase.mParm);
        }
        // HP is refilled after stats, equipment and training are cleared, so it uses the new
        // maximum.
        Hero.HP = Hero.GetHPMax();
        Task.CheckTask(TaskType.Rebrith, Hero.mRebrith, false);
        MonoSingleton<Boot>.GetInstance().mMainLayer.StartFight(FightType.Normal);
        MonoSingleton<Boot>.GetInstance().RefreshMain();
        this.gameObject.SetActive(false);
        Tips.Show("转生成功，请继续加油");
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
