/*
 * Main-screen menu bar that turns button clicks into requests to the Boot singleton. Start
 * registers one listener per button. Most listeners call a private Click method that asks Boot to
 * open the matching layer, so this class holds no state and every layer switch goes through Boot.
 * The save button skips that step and calls Boot.SaveGame directly.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainFuntion : MonoBehaviour
{
    public Button mAttButton;
    public Button mEquipButton;
    public Button mShopButton;
    public Button mSkillButton;
    public Button mTrainButton;
    public Button mRebrithButton;
    public Button mArtifactButton;
    public Button mEndlessButton;
    public Button mPetButton;
    public Button mSaveButton;
    public Button mAchievementButton;
    public Button mAboutButton;
    /// <summary>
    /// Listeners are added here, so the buttons respond only after this component has started.
    /// Every Button field must be assigned, because a null field throws at its AddListener call and
    /// stops the registrations after it.
    /// </summary>
    void Start()
    {
        this.mEquipButton.onClick.AddListener(() =>
        {
            this.ClickEquip();
        });
        this.mAttButton.onClick.AddListener(() =>
        {
            this.ClickAtt();
        });
        this.mShopButton.onClick.AddListener(() =>
        {
            this.ClickShop();
        });
        this.mSkillButton.onClick.AddListener(() =>
        {
            this.ClickSkill();
        });
        this.mTrainButton.onClick.AddListener(() =>
        {
            this.ClickTrain();
        });
        this.mRebrithButton.onClick.AddListener(() =>
        {
            this.ClickRebrith();
        });
        mArtifactButton.onClick.AddListener(() =>
        {
            ClickArtifact();
        });
        this.mEndlessButton.onClick.AddListener(() =>
        {
            this.ClickEndless();
        });
        this.mPetButton.onClick.AddListener(() =>
        {
            this.ClickPet();
        });
        this.mSaveButton.onClick.AddListener(() =>
        {
            // Saving goes straight to Boot rather than through a Click method, and Boot.SaveGame
            // decides what the true flag means.
            MonoSingleton<Boot>.GetInstance().SaveGame(true);
        });
        this.mAchievementButton.onClick.AddListener(() =>
        {
            this.ClickAchievement();
        });
        this.mAboutButton.onClick.AddListener(() =>
        {
            ClickAbout();
        });
    }
    /// <summary>
    /// Each Click method looks up the Boot singleton when the button is pressed rather than caching
    /// it.
    /// </summary>
    void ClickEquip()
    {
        MonoSingleton<Boot>.GetInstance().OpenEquipLayer();
    }
    void ClickAtt()
    {
        MonoSingleton<Boot>.GetInstance().OpenAttLayer();
    }
    void ClickShop()
    {
        MonoSingleton<Boot>.GetInstance().OpenShopLayer();
    }
    void ClickSkill()
    {
        MonoSingleton<Boot>.GetInstance().OpenSkillLayer();
    }
    void ClickTrain()
    {
        MonoSingleton<Boot>.GetInstance().OpenTrainLayer();
    }
    void ClickRebrith()
    {
        MonoSingleton<Boot>.GetInstance().OpenRebrithLayer();
    }
    void ClickArtifact()
    {
        MonoSingleton<Boot>.GetInstance().OpenArtifactLayer();
    }
    void ClickEndless()
    {
        MonoSingleton<Boot>.GetInstance().OpenEndlessLayer();
    }
    void ClickPet()
    {

    }
    void ClickAchievement()
    {
        MonoSingleton<Boot>.GetInstance().OpenAchievementLayer();
    }
    /// <summary>
    /// The About button lands here, and the layer Boot is asked to open is the setting layer.
    /// </summary>
    void ClickAbout()
    {
        MonoSingleton<Boot>.GetInstance().OpenSettingLayer();
    }
}
