/*
 * Drives the skill panel. Fixed slot widgets show the equipped main and passive skills from
 * Skill.mMain and Skill.mVice, while two parents hold one spawned entry per owned but unequipped
 * skill, added a frame at a time by coroutines. Ids of 1000 and up are passive and go under
 * mSkillViceParent; smaller nonzero ids are main skills. Show rebuilds both lists, and the four
 * filter buttons rebuild only the main list through ShowMain. Entry widgets call back into
 * AddBagSkill, Refresh and ShowInfo when a skill is equipped or removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillLayer : MonoBehaviour
{
    public Button mMaskButton;
    public Button mShow1Button;
    public Button mShow2Button;
    public Button mShow3Button;
    public Button mShow4Button;

    public GameObject mSkillMainParent;
    public GameObject mSkillViceParent;
    public SkillInfo mSkillInfo;

    public SkillOnInfo[] mSkillOnInfos = new SkillOnInfo[HJConst.MaxWearMainSkill + HJConst.MaxWearViceSkill];

    /// <summary>
    /// Holds the running filter coroutine; AsyncPropList checks it to stop adding main skills once
    /// a filter has started.
    /// </summary>
    Coroutine mMainCoroutine;
    
    void Start()
    {
        mMaskButton.onClick.AddListener(() =>
        {
            Close();
        });

        mShow1Button.onClick.AddListener(() =>
        {
            ShowMain(SkillType.All);
        });
        mShow2Button.onClick.AddListener(() =>
        {
            ShowMain(SkillType.Atk1);
        });
        mShow3Button.onClick.AddListener(() =>
        {
            ShowMain(SkillType.Atk2);
        });
        mShow4Button.onClick.AddListener(() =>
        {
            ShowMain(SkillType.Magic);
        });
    }

    /// <summary>
    /// Main slots fill the first widgets, then passive slots follow offset by mMain.Length; if
    /// mMain has four entries, mVice[0] shows in mSkillOnInfos[4].
    /// </summary>
    public void Refresh()
    {
        //正在装备的技能
        for (int i = 0; i < Skill.mMain.Length; i++)
        {
            mSkillOnInfos[i].SetData(Skill.mMain[i], this);
        }
        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            mSkillOnInfos[i + Skill.mMain.Length].SetData(Skill.mVice[i], this);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);

        Refresh();

        //未装备的技能
        StopAllCoroutines();
        mMainCoroutine = null;
        StartCoroutine(AsyncPropList());
    }

    IEnumerator AsyncPropList()
    {
        // GetComponentsInChildren includes the parent's own Transform, so the parent is skipped
        // and only spawned entries are destroyed.
        Transform[] allObject = mSkillMainParent.GetComponentsInChildren<Transform>();
        foreach (var obj in allObject)
        {
            if (obj.gameObject != mSkillMainParent)
            {
                Destroy(obj.gameObject);
            }
        }
        allObject = mSkillViceParent.GetComponentsInChildren<Transform>();
        foreach (var obj in allObject)
        {
            if (obj.gameObject != mSkillViceParent)
            {
                Destroy(obj.gameObject);
            }
        }
        // Destroy takes effect at the end of the frame, so waiting one frame lets the old entries
        // go before new ones are added.
        yield return 0;
        
        foreach (int id in Skill.mSkills.Keys)
        {
            //是否正在装备
            bool bContinue = false;
            for (int i = 0; i < Skill.mMain.Length; i++)
            {
                if (id == Skill.mMain[i])
                {
                    bContinue = true;
                    break;
                }
            }
            if (bContinue)
            {
                continue;
            }
            for (int i = 0; i < Skill.mVice.Length; i++)
            {
                if (id == Skill.mVice[i])
                {
                    bContinue = true;
                    break;
                }
            }
            // Once a filter has started, it alone fills the active list.
            if (bContinue || (id < 1000 && mMainCoroutine != null))
            {
                continue;
            }

            AddBagSkill(id);
            // Adds one entry per frame to spread instantiation over several frames.
            yield return 0;
        }

    }

    /// <summary>
    /// Stops the previous filter first so only one filter fills the main list at a time.
    /// </summary>
    void ShowMain(SkillType type)
    {
        if (mMainCoroutine != null)
        {
            StopCoroutine(mMainCoroutine);
        }
        mMainCoroutine = StartCoroutine(AsyncMainList(type));
    }

    /// <summary>
    /// Clears and refills only the main list; passive entries under mSkillViceParent stay as they
    /// are.
    /// </summary>
    IEnumerator AsyncMainList(SkillType type)
    {
        Transform[] allObject = mSkillMainParent.GetComponentsInChildren<Transform>();
        foreach (var obj in allObject)
        {
            if (obj.gameObject != mSkillMainParent)
            {
                Destroy(obj.gameObject);
            }
        }
        yield return 0;

        foreach (int id in Skill.mSkills.Keys)
        {
            //是否正在装备
            bool bContinue = false;
            for (int i = 0; i < Skill.mMain.Length; i++)
            {
                if (id == Skill.mMain[i])
                {
                    bContinue = true;
                    break;
                }
            }
            if (bContinue)
            {
                continue;
            }

            //是否大于1000，大于1000为被动
            if (id < 1000)
            {
                if (type == SkillType.All)
                {
                    AddBagSkill(id);
                    yield return 0;
                }
                else
                {
                    // The level 1 data decides the category: the first effect's type must be
                    // CloseAtk for Atk1, LongAtk for Atk2 or MagicAtk for Magic, and other skills
                    // are left out of filtered views.
                    SkillBase skill = SkillData.GetSkill(id, 1);
                    if (skill.mEffect[0].mType == EffectType.CloseAtk && type == SkillType.Atk1)
                    {
                        AddBagSkill(id);
                        yield return 0;
                    }
                    else if (skill.mEffect[0].mType == EffectType.LongAtk && type == SkillType.Atk2)
                    {
                        AddBagSkill(id);
                        yield return 0;
                    }
                    else if (skill.mEffect[0].mType == EffectType.MagicAtk && type == SkillType.Magic)
                    {
                        AddBagSkill(id);
                        yield return 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads a different prefab and parent for passive ids so each kind lands in its own list.
    /// </summary>
    public void AddBagSkill(int id)
    {
        if (id < 1000)
        {
            GameObject obj = Resources.Load("Prefab/Skill/SkillOffInfo", typeof(GameObject)) as GameObject;
            GameObject item = Instantiate(obj, mSkillMainParent.transform);
            SkillOffInfo skillOnInfo = item.GetComponent<SkillOffInfo>();
            skillOnInfo.SetData(id, this);
        }
        else
        {
            GameObject obj = Resources.Load("Prefab/Skill/SkillOffInfo2", typeof(GameObject)) as GameObject;
            GameObject item = Instantiate(obj, mSkillViceParent.transform);
            SkillOffInfo skillOnInfo = item.GetComponent<SkillOffInfo>();
            skillOnInfo.SetData(id, this);
        }
    }

    public void ShowInfo(int id)
    {
        mSkillInfo.SetData(id);
    }


    public void Close()
    {
        gameObject.SetActive(false);
    }
}
