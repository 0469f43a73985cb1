/*
 * Save management and auto-sell options. Show copies Hero.mSellSettings into the toggles, and
 * ToggleValueChange writes a toggle back. Import loads a save from the system clipboard through
 * SaveLoad.LoadGame, and Export saves and copies the stored string there. Delete goes through a
 * confirmation popup to YesDel, which resets hero, task and skill state.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingLayer : MonoBehaviour
{
    public Button mDelButton;
    public Button mImportButton;
    public Button mExportButton;
    public Toggle[] mToggles = new Toggle[5];
    void Start()
    {
        this.mDelButton.onClick.AddListener(() =>
        {
            this.ClickDel();
        });
        this.mImportButton.onClick.AddListener(() =>
        {
            this.Import();
        });
        this.mExportButton.onClick.AddListener(() =>
        {
            this.Export();
        });
    }
    public void Show()
    {
        this.gameObject.SetActive(true);
        // Five toggles are assumed. Each index matches an equip QualityID minus 1 in the offline
        // sell check.
        for (int i=0;i<5;i++)
        {
            this.mToggles[i].isOn = Hero.mSellSettings[i];
        }
    }
    void Import()
    {
        if (string.IsNullOrEmpty(GUIUtility.systemCopyBuffer))
        {
            Tips.Show("导入存档失败，请先复制存档");
            return;
        }
        // LoadGame returns -1 on failure and shows its own tip; the screen then stays open.
        long saveTime = SaveLoad.LoadGame(GUIUtility.systemCopyBuffer);
        if (saveTime!=-1)
        {
            Tips.Show("导入存档成功");
            // After a successful load, the fight restarts and the main screen is redrawn from the
            // loaded data.
            MonoSingleton<Boot>.GetInstance().mMainLayer.StartFight(FightType.Normal);
            MonoSingleton<Boot>.GetInstance().RefreshMain();
            this.gameObject.SetActive(false);
        }
    }
    void Export()
    {
        Tips.Show("注意：导入存档时不能获得离线奖励");
        SaveLoad.SaveGame(0);
        // The clipboard receives whatever PlayerPrefs holds under "save" right after SaveGame(0)
        // runs.
        GUIUtility.systemCopyBuffer = PlayerPrefs.GetString("save");
    }
    public void ToggleValueChange(int i)
    {
        Hero.mSellSettings[i] = mToggles[i].isOn;
    }
    public void ClickDel()
    {
        // Nothing is reset unless YesDel is chosen. The second callback is null, so declining runs
        // nothing here.
        Popup.Show("确认删除存档？（清空所有数据）", PopupType.Two, YesDel, null);
    }
    public void YesDel()
    {
        // Unlike a rebirth, this also clears the rebirth count, endless progress, artifact levels,
        // sell settings, tasks and skills.
        Hero.mLevel = 1;
        Hero.Exp = 0;
        Hero.mRebrith = 0;
        Hero.mEndless = 0;
        Hero.mMoney = 0;
        Hero.mActifactPoint = 0;
        Hero.mMap = 1;
        Hero.mMapLevel = 1;
        Hero.mMapMax = 1;
        Hero.mMapMaxLevel = 1;
        Hero.mStr = 0;
        Hero.mAgi = 0;
        Hero.mVit = 0;
        Hero.mInt = 0;
        Hero.mPoint = 0;
        for (int i = 0; i < Hero.mTrainLevels.Length; i++)
        {
            Hero.mTrainLevels[i] = 0;
        }
        for (int i = 0; i < Hero.mArtifactLevels.Length; i++)
        {
            Hero.mArtifactLevels[i] = 0;
        }
        for (int i = 0; i < Hero.mSellSettings.Length; i++)
        {
            Hero.mSellSettings[i] = false;
        }
        for (int i = 0; i < Hero.mWearEquips.Length; i++)
        {
            Hero.mWearEquips[i] = null;
        }
        Hero.mEquips.Clear();
        for (int i = 0; i < Hero.mShopEquips.Length; i++)
        {
            // Artifact levels are zero by now, so the shop is restocked at level 1 with a fixed
            // parameter of 100.
            Hero.mShopEquips[i] = new Equip(EquipData.GetEquip(), 1, 100);
        }
        Task.Clear();
        for (int i = 0; i < Skill.mMain.Length; i++)
        {
            Skill.mMain[i] = 0;
        }
        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            Skill.mVice[i] = 0;
        }
        Skill.mSkills.Clear();
        // HP is refilled last so it matches the reset maximum.
        Hero.HP = Hero.GetHPMax();
        MonoSingleton<Boot>.GetInstance().mMainLayer.StartFight(FightType.Normal);
        MonoSingleton<Boot>.GetInstance().RefreshMain();
        this.gameObject.SetActive(false);
    }
}
