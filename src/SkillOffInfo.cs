/*
 * Renders one unequipped skill in the bag list, opening its details through the owning SkillLayer
 * or moving it into the first free equip slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillOffInfo : MonoBehaviour
{
    public Button mInfoButton;
    public Button mOnButton;
    public Text mName;
    public int mID;

    SkillLayer mLayer;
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
    }

    public void SetData(int id, SkillLayer layer)
    {
        mID = id;
        mLayer = layer;
        mName.text = Skill.GetSkill(id).mName + "(" + Skill.GetLevel(id) + ")";
    }

    void ClickInfo()
    {
        mLayer.ShowInfo(mID);
    }

    /// <summary>
    /// Puts the id into the first 0 entry of mMain or mVice, depending on whether it is below 1000.
    /// On success this bag entry is destroyed and the slot widgets refreshed; when no slot is 0,
    /// the skill bar full tip is shown and nothing changes.
    /// </summary>
    void ClickOn()
    {
        bool bSuccess = false;
        //大于1000为被动
        if (mID < 1000)
        {
            for (int i = 0; i < Skill.mMain.Length; i++)
            {
                if (Skill.mMain[i] == 0)
                {
                    bSuccess = true;
                    Skill.mMain[i] = mID;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < Skill.mVice.Length; i++)
            {
                if (Skill.mVice[i] == 0)
                {
                    bSuccess = true;
                    Skill.mVice[i] = mID;
                    break;
                }
            }
        }

        if (bSuccess)
        {
            Destroy(gameObject);
            mLayer.Refresh();
        }
        else
        {
            Tips.Show(Language.mSkillFull);
        }
    }
}
