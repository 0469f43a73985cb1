/*
 * Shows the artifact panel, which closes when the mask is tapped. Show writes the remaining
 * upgrade points and fills each row, using the row's array index as its ArtifactType.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArtifactLayer : MonoBehaviour
{
    /// <summary>
    /// Row i shows ArtifactType i, so the order of the rows must match the enum.
    /// </summary>
    public ArtifactInfo[] mArtifactInfos = new ArtifactInfo[9];
    /// <summary>遮罩btn</summary>
    public Button mMaskButton;
    /// <summary>剩余点数</summary>
    public Text mLastText;

    void Start()
    {
        mMaskButton.onClick.AddListener(() => {
            Close();
        });
    }

    public void Show()
    {
        gameObject.SetActive(true);
        mLastText.text = "剩余神器升级点数:" + Hero.mActifactPoint;
        for (int i = 0; i < mArtifactInfos.Length; i++)
        {
            mArtifactInfos[i].SetData((ArtifactType)i);
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
