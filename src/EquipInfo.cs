/*
 * Equipment tooltip. For a null item, SetData hides the tooltip. Otherwise it writes the name,
 * weapon type and item level, and shows each stat line only when that stat is nonzero. Base stats
 * are colored blue and bonus stats purple. Optional DPS and tenacity changes from a comparison are
 * shown red when positive and green when negative, and hidden when zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipInfo : MonoBehaviour
{
    public Text mName;
    public Text mWeaponType;
    /// <summary>等级</summary>
    public Text mLevel;
    public Text mAtkSpace;
    public Text mAtk;
    public Text mMagic;
    public Text mCrit;
    public Text mDef;
    public Text mHP;
    public Text mAddCrit;
    public Text mCritValue;
    public Text mHit;
    public Text mDodge;
    public Text mAtkSpeed;
    public Text mStr;
    public Text mAgi;
    public Text mInt;
    public Text mVit;

    public Text mDPS;
    public Text mTenacity;

    /// <summary>
    /// dps and tenacity default to 0, so a plain display shows no comparison lines.
    /// </summary>
    public void SetData(Equip equip, int dps = 0, int tenacity = 0)
    {
        if (equip == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            mName.text = equip.Name;
            int weaponType = EquipData.GetWeaponType(equip.ID);
            // Weapon type 0 means no weapon label. Other values index Language.mWeaponType
            // starting from 1, so type 1 reads element 0.
            if (weaponType == 0)
            {
                mWeaponType.gameObject.SetActive(false);
            }
            else
            {
                mWeaponType.gameObject.SetActive(true);
                mWeaponType.text = Language.mWeaponType[weaponType - 1];
            }
            mLevel.text = "物品等级:" + equip.Level;
            // Each line's text is set even while the line is hidden; only the active flag decides
            // what is visible.
            mAtkSpace.gameObject.SetActive(equip.AtkSpace != 0);
            // AtkSpace is stored in tenths of a second, so 25 shows 2.5s.
            mAtkSpace.text = "<color=#44cef6ff>攻击间隔:" + (equip.AtkSpace / 10f) + "s</color>";
            // The attack line shows when either bound is nonzero.
            mAtk.gameObject.SetActive(equip.AtkMin != 0 || equip.AtkMax != 0);
            mAtk.text = "<color=#44cef6ff>攻击:" + equip.AtkMin + "-" + equip.AtkMax + "</color>";
            mMagic.gameObject.SetActive(equip.Magic != 0);
            mMagic.text = "<color=#44cef6ff>法术伤害:" + equip.Magic + "</color>";
            mCrit.gameObject.SetActive(equip.Crit != 0);
            mCrit.text = "<color=#44cef6ff>暴击:" + equip.Crit + "%</color>";
            mDef.gameObject.SetActive(equip.Def != 0);
            mDef.text = "<color=#44cef6ff>防御:" + equip.Def + "</color>";
            mHP.gameObject.SetActive(equip.HP != 0);
            mHP.text = "<color=#44cef6ff>生命值:" + equip.HP + "</color>";

            mAddCrit.gameObject.SetActive(equip.AddCrit != 0);
            mAddCrit.text = "<color=#8d4bbbff>暴击:" + equip.AddCrit + "%</color>";
            mCritValue.gameObject.SetActive(equip.CritValue != 0);
            mCritValue.text = "<color=#8d4bbbff>暴击伤害:" + equip.CritValue + "%</color>";
            mHit.gameObject.SetActive(equip.Hit != 0);
            mHit.text = "<color=#8d4bbbff>命中:" + equip.Hit + "%</color>";
            mDodge.gameObject.SetActive(equip.Dodge != 0);
            mDodge.text = "<color=#8d4bbbff>闪避:" + equip.Dodge + "%</color>";
            mAtkSpeed.gameObject.SetActive(equip.AtkSpeed != 0);
            mAtkSpeed.text = "<color=#8d4bbbff>攻速:" + equip.AtkSpeed + "%</color>";

            // Attribute bonuses are flat amounts, so unlike the lines above they have no percent
            // sign.
            mStr.gameObject.SetActive(equip.Str != 0);
            mStr.text = "<color=#8d4bbbff>力量:" + equip.Str + "</color>";
            mAgi.gameObject.SetActive(equip.Agi != 0);
            mAgi.text = "<color=#8d4bbbff>敏捷:" + equip.Agi + "</color>";
            mInt.gameObject.SetActive(equip.Int != 0);
            mInt.text = "<color=#8d4bbbff>智力:" + equip.Int + "</color>";
            mVit.gameObject.SetActive(equip.Vit != 0);
            mVit.text = "<color=#8d4bbbff>体质:" + equip.Vit + "</color>";
            
            // A positive change gets an explicit plus sign; a negative one already carries its
            // minus from the number.
            if (dps > 0)
            {
                mDPS.gameObject.SetActive(true);
                mDPS.text = "<color=#ff2121ff>伤害:+" + dps + "</color>";
            }
            else if (dps < 0)
            {
                mDPS.gameObject.SetActive(true);
                mDPS.text = "<color=#00e500ff>伤害:" + dps + "</color>";
            }
            else
            {
                mDPS.gameObject.SetActive(false);
            }
            if (tenacity > 0)
            {
                mTenacity.gameObject.SetActive(true);
                mTenacity.text = "<color=#ff2121ff>坚韧:+" + tenacity + "</color>";
            }
            else if (tenacity < 0)
            {
                mTenacity.gameObject.SetActive(true);
                mTenacity.text = "<color=#00e500ff>坚韧:" + tenacity + "</color>";
            }
            else
            {
                mTenacity.gameObject.SetActive(false);
            }
        }
    }
}
