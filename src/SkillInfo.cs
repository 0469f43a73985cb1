/*
 * Shows a detail panel for one skill: name, whether it is a main or passive skill, its level, its
 * description and fragment progress toward the next level, and hides itself for the empty id 0 or
 * when its close button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillInfo : MonoBehaviour
{
    public Button mCloseButton;
    public Text mName;
    public Text mType;
    public Text mLevel;
    public Text mDesc;
    public Text mNum;

    void Start()
    {
        mCloseButton.onClick.AddListener(() =>
        {
            Close();
        });
    }

    /// <summary>
    /// Id 0 marks an empty slot, so the panel is hidden and nothing is looked up.
    /// </summary>
    public void SetData(int id)
    {
        if (id == 0)
        {
            gameObject.SetActive(false);
            return;
        }


        gameObject.SetActive(true);

        int level = Skill.GetLevel(id);

        SkillBase skill = SkillData.GetSkill(id, level);
        mName.text = skill.mName;
        mType.text = id >= 1000 ? Language.mSkillVice : Language.mSkillMain;
        mLevel.text = Language.mSkillLevel + level;
        mDesc.text = Language.mColorEquipMain + skill.mDesc + Language.mColorEnd;
        // Shows fragments held past mLevelNum[level - 1] over mLevelCost[level - 1]; levels start
        // at 1, hence the index. For example 15 held, 10 and 20 in those entries gives 5/20.
        mNum.text = Language.mColorEquipVice + Language.mSkillPartNum + (Skill.mSkills[id] - Skill.mLevelNum[level - 1]) + "/" + Skill.mLevelCost[level - 1] + Language.mColorEnd;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
