/*
 * Read-only attribute sheet. Refresh copies the hero's level, rebirth count, experience, DPS,
 * tenacity and derived combat stats into the text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttInfo : MonoBehaviour
{
    public Text mLevel;
    public Text mExp;
    public Text mDPS;
    public Text mTenacity;
    public Text mHP;
    public Text mAtk;
    public Text mAtkSpeed;
    public Text mMagic;
    public Text mDef;
    public Text mCrit;
    public Text mCritValue;
    public Text mHit;
    public Text mDodge;
    public Text mRecover;
    public Text mSearch;

    public void Refresh()
    {
        // Shows the level followed by the rebirth count in parentheses.
        mLevel.text = Hero.mLevel.ToString() + " (" + Hero.mRebrith + ")";
        mExp.text = Hero.Exp + "/" + Hero.GetExpMax();
        mDPS.text = Hero.GetDPS().ToString();
        mTenacity.text = Hero.GetTenacity().ToString();
        mHP.text = Hero.GetHPMax().ToString();
        mAtk.text = Hero.GetAtkMin() + "-" + Hero.GetAtkMax();
        // Attack speed and search time are held in milliseconds and shown in seconds, so 1500
        // becomes 1.5s.
        mAtkSpeed.text = Hero.GetAtkSpeed() / 1000f + "s";
        mMagic.text = Hero.GetMagic().ToString();
        mDef.text = Hero.GetDef().ToString();
        mCrit.text = Hero.GetCrit() + "%";
        mCritValue.text = Hero.GetCritValue() + "%";
        mHit.text = Hero.GetHit() + "%";
        mDodge.text = Hero.GetDodge() + "%";
        mRecover.text = Hero.GetRecover() + "%/s";
        mSearch.text = Hero.GetSearchTime() / 1000f + "s";
    }
}
