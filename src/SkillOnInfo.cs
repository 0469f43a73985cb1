/*
 * Renders one equip slot; a nonzero id can show its details or be unequipped back into the bag
 * list, while id 0 shows the none label and ignores clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillOnInfo : MonoBehaviour
{
    public Button mInfoButton;
    public Button mOffButton;
    public Text mName;
    public int mID;

    SkillLayer mLayer;
    void Start()
    {
        mInfoButton.onClick.AddListener(() =>
        {
            ClickInfo();
        });
        mOffButton.onClick.AddListener(() =>
        {
            ClickOff();
        });
    }

    public void SetData(int id, SkillLayer layer)
    {
        mID = id;
        mLayer = layer;
        if (id == 0)
        {
            mName.text = Language.mNone;
        }
        else
        {
            mName.text = Skill.GetSkill(id).mName + "(" + Skill.GetLevel(id) + ")";
        }
    }

    void ClickInfo()
    {
        if (mID == 0)
        {
            return;
        }
        mLayer.ShowInfo(mID);
    }

    /// <summary>
    /// Removes the id by shifting later entries left and zeroing the last, which keeps equipped
    /// skills packed at the front. For example [5, 7, 9, 0] with 7 removed becomes [5, 9, 0, 0], so
    /// ClickOn's search for the first 0 still finds the end of the list.
    /// </summary>
    void ClickOff()
    {
        if (mID == 0)
        {
            return;
        }

        //大于1000为被动
        if (mID < 1000)
        {
            for (int i = 0; i < Skill.mMain.Length; i++)
            {
                if (Skill.mMain[i] == mID)
                {
                    for (int j = i; j < Skill.mMain.Length - 1; j++)
                    {
                        Skill.mMain[j] = Skill.mMain[j +1];
                    }
                    Skill.mMain[Skill.mMain.Length - 1] = 0;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < Skill.mVice.Length; i++)
            {
                if (Skill.mVice[i] == mID)
                {
                    for (int j = i; j < Skill.mVice.Length - 1; j++)
                    {
                        Skill.mVice[j] = Skill.mVice[j + 1];
                    }
                    Skill.mVice[Skill.mVice.Length - 1] = 0;
                    break;
                }
            }
        }

        // Adds a new bag entry for the removed skill and redraws all slots.
        mLayer.AddBagSkill(mID);
        mLayer.Refresh();
    }
}
