/*
 * Live bars for the hero, up to HJConst.MaxMonster monsters and the pet. Start records each bar's
 * full width from the layout. At most every 0.02 seconds, Update rewrites the value labels and
 * moves each bar a step toward current/max of that width through CheckSizeDelta, so bars animate
 * rather than jump. Monster slots follow MonsterManager.mMonsters, and the pet panel follows
 * PetManager.HasPet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MainInfo : MonoBehaviour {
    public Image mImageHeroHP;
    public Text mTextHeroHP;
    public Image mImageHeroExp;
    public Text mTextHeroExp;
    public Text mTextHeroName;
    public GameObject[] mObjectMonsters = new GameObject[HJConst.MaxMonster];
    public Image[] mImageMonstersHP = new Image[HJConst.MaxMonster];
    public Text[] mTextMonstersHP = new Text[HJConst.MaxMonster];
	public Text[] mTextMonstersName = new Text[HJConst.MaxMonster];
    float mHeroImageWidth;
    float mAnimationSpeed = 2;
    public GameObject mObjectPet;
    public Image mImagePetHP;
    public Text mTextPetHP;
    public Image mImagePetMP;
    public Text mTextPetMP;
    public Image mImagePetExp;
    public Text mTextPetExp;
    public Text mTextPetName;
    float mPetImageWidth;
    float mMonsterImageWidth;
    // Use this for initialization
    void Start () {
        // Full widths are read once, so the bars must be at full size when Start runs. All monster
        // slots share slot 0's width.
        mHeroImageWidth = mImageHeroHP.rectTransform.rect.width;
        mPetImageWidth = mImagePetHP.rectTransform.rect.width;
        mMonsterImageWidth = mImageMonstersHP[0].rectTransform.rect.width;
    }
	
	// Update is called once per frame
    float mUpdateDelay;
	void Update () {
        // The accumulator is reset to 0 rather than reduced by 0.02, so any overshoot is dropped.
        mUpdateDelay += Time.deltaTime;
        if (mUpdateDelay>0.02f)
        {
            mUpdateDelay = 0;
            this.CheckHeroInfo();
            this.CheckMonsterInfo();
            this.CheckPetInfo();
        }
	}
    /// <summary>
    /// Moves the width toward the rounded target by Time.deltaTime * mAnimationSpeed of the gap.
    /// For example, width 100, target 50 and deltaTime 0.02 give t 0.04 and Lerp 98, which floors
    /// to 98. Ceil when growing and Floor when shrinking keep steps from shrinking below one unit
    /// without passing the integer target, so the bar reaches it.
    /// </summary>
    void CheckSizeDelta(RectTransform rectTransform, float to)
    {
        to = Mathf.RoundToInt(to);
        float fromWidth = Mathf.Lerp(rectTransform.sizeDelta.x, to, Time.deltaTime * mAnimationSpeed);
        if (rectTransform.sizeDelta.x<to)
        {
            fromWidth = Mathf.Ceil(fromWidth);
        }
        else
        {
            fromWidth = Mathf.Floor(fromWidth);
        }
        rectTransform.sizeDelta = new Vector2(fromWidth, rectTransform.sizeDelta.y);

    }
    void CheckHeroInfo()
    {
        this.mTextHeroHP.text = Hero.HP + "/" + Hero.GetHPMax();
        // The Exp bar also uses the HP bar's width as its full width.
        this.CheckSizeDelta(mImageHeroHP.rectTransform, mHeroImageWidth*Hero.HP / Hero.GetHPMax());
        this.mTextHeroExp.text = Hero.Exp + "/" + Hero.GetExpMax();
        this.CheckSizeDelta(mImageHeroExp.rectTransform, mHeroImageWidth* Hero.Exp / Hero.GetExpMax());
    }
    void CheckMonsterInfo()
    {
        for (int i=0;i<HJConst.MaxMonster;i++)
        {
            // SetActive is called only when the wanted state differs from activeSelf.
            bool oldActive = mObjectMonsters[i].activeSelf;
            List<Monster> monsters = MonsterManager.mMonsters;
            if (i<monsters.Count)
            {
                if (!oldActive)
                {
                    this.mObjectMonsters[i].SetActive(true);
                }
                this.mTextMonstersHP[i].text = monsters[i].HP + "/" + monsters[i].HPMax;
                this.CheckSizeDelta(mImageMonstersHP[i].rectTransform, mMonsterImageWidth * monsters[i].HP / monsters[i].HPMax);
                this.mTextMonstersName[i].text = monsters[i].Name;
            }
            else
            {
                if (oldActive)
                {
                    this.mObjectMonsters[i].SetActive(false);
                }
            }
        }
    }
    void CheckPetInfo()
    {
        // With no pet, the panel is hidden and mPet is not read.
        if (!PetManager.mInstance.HasPet())
        {
            mObjectPet.SetActive(false);
            return;
        }
        else if (PetManager.mInstance.HasPet())
        {
            mObjectPet.SetActive(true);
        }
        this.mTextPetHP.text =PetManager.mInstance.mPet.mHP + "/" + PetManager.mInstance.mPet.GetHPMax();
        this.CheckSizeDelta(mImagePetHP.rectTransform, mPetImageWidth * PetManager.mInstance.mPet.mHP/ PetManager.mInstance.mPet.GetHPMax());
        this.mTextPetMP.text = PetManager.mInstance.mPet.mMP + "/" + PetManager.mInstance.mPet.GetMPMax();
        this.CheckSizeDelta(mImagePetMP.rectTransform, mPetImageWidth * PetManager.mInstance.mPet.mMP / PetManager.mInstance.mPet.GetMPMax());
        this.mTextPetExp.text = PetManager.mInstance.mPet.Exp + "/" + PetManager.mInstance.mPet.GetExpMax();
        this.CheckSizeDelta(mImagePetExp.rectTransform, mPetImageWidth * PetManager.mInstance.mPet.Exp / PetManager.mInstance.mPet.GetExpMax());
    }
    public void ChangeHeroName()
    {
        this.mTextHeroName.text = Hero.mName;
    }
}
