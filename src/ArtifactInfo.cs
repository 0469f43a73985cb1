/*
 * Shows one artifact row. SetData writes the artifact's name, its effect and level/max for the
 * hero's current level. The level-up button spends one artifact point to raise that level.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArtifactInfo : MonoBehaviour
{
    /// <summary>名字</summary>
    public Text mName;
    /// <summary>效果</summary>
    public Text mDesc;
    /// <summary>等级</summary>
    public Text mLevel;
    /// <summary>立即升级</summary>
    public Button mLevelUp;

    private ArtifactType mID;

    void Start()
    {
        mLevelUp.onClick.AddListener(() => {
            LevelUp();
        });
    }

    public void SetData(ArtifactType id)
    {
        mID = id;
        ArtifactBase artifact = ArtifactData.GetArtifact(id, Hero.GetArtifactLevel(id));
        mName.text = artifact.mName;
        mDesc.text = artifact.mDesc;
        mLevel.text = "Lv." + Hero.GetArtifactLevel(id) + "/" + ArtifactData.GetMaxLevel(id);
    }

    public void LevelUp()
    {
        // Checks the level cap first and the free points second; either failure shows a tip and
        // changes nothing.
        if (Hero.GetArtifactLevel(mID) < ArtifactData.GetMaxLevel(mID))
        {
            if (Hero.mActifactPoint > 0)
            {
                Hero.mArtifactLevels[(int)mID]++;
                Hero.mActifactPoint--;
                // After the level rises and the point is spent, Boot is asked to open the artifact
                // layer again so it redraws with the new values.
                Boot.GetInstance().OpenArtifactLayer();
            }
            else
            {
                Tips.Show("剩余神器升级点数不足");
            }
        }
        else
        {
            Tips.Show("神器等级已达上限");
        }
    }
}
