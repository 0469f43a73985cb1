/*
 * Builds equipment items, either by rolling every stat from a base definition, a level and a luck
 * value, or by taking all stats as given. The rolling constructor picks a prefix and a quality
 * from the luck value. Main stats are then scaled by the prefix and quality main percentages and
 * by level, and a quality-dependent number of distinct bonus slots is drawn. Secondary stats are
 * filled only in the drawn slots, and a price is derived at the end. Every stat is read-only after
 * construction.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class Equip {

	/// <summary>
	/// Prefix and quality both come from the same luck value, and quality.mID must be at least 1
	/// because it indexes the color list and sets the slot count.
	/// </summary>
	public Equip(EquipBase equip, int level, int itemLucky) {
		EquipPrefixBase prefix = EquipPrefixData.GetPrefix(itemLucky);
		EquipQualityBase quality = EquipQualityData.GetQuality(itemLucky);
		ID = equip.mID;
		QualityID = quality.mID;
		Level = level;
		// The color tag is chosen by quality id minus one and closed by the trailing tag, so
		// quality id 1 uses the first color entry.
		Name = Language.mColorList[quality.mID - 1] + prefix.mName + equip.mName + "</color>";
		Type = (int)equip.mType;
		// Attack space and crit are rolled straight from their ranges, with no prefix, quality or
		// level scaling; a missing range gives 0.
		if (equip.mAtkSpace != null) {
			AtkSpace = HJRandom.Get(equip.mAtkSpace.mMin, equip.mAtkSpace.mMax);
		} else {
			AtkSpace = 0;
		}
		if (equip.mAtkMin != null) {
			// Each bound is scaled by (prefix.mMain + quality.mMain - 100) percent, rounded up,
			// then multiplied by level. For example, a min of 10 with main percentages 110 and 120
			// gives 10 * 130 / 100 = 13, which is 65 at level 5.
			AtkMin = HJRandom.Get(Mathf.CeilToInt(equip.mAtkMin.mMin * (prefix.mMain + quality.mMain - 100) / 100f) * Level, Mathf.CeilToInt(equip.mAtkMin.mMax * (prefix.mMain + quality.mMain - 100) / 100f) * Level);
		} else {
			AtkMin = 0;
		}
		if (equip.mAtkMax != null) {
			AtkMax = HJRandom.Get(Mathf.CeilToInt(equip.mAtkMax.mMin * (prefix.mMain + quality.mMain - 100) / 100f) * Level, Mathf.CeilToInt(equip.mAtkMax.mMax * (prefix.mMain + quality.mMain - 100) / 100f) * Level);
		} else {
			AtkMax = 0;
		}
		if (equip.mCrit != null) {
			Crit = HJRandom.Get(equip.mCrit.mMin, equip.mCrit.mMax);
		} else {
			Crit = 0;
		}
		if (equip.mMagic != null) {
			Magic = HJRandom.Get(Mathf.CeilToInt(equip.mMagic.mMin * (prefix.mMain + quality.mMain - 100) / 100f) * Level, Mathf.CeilToInt(equip.mMagic.mMax * (prefix.mMain + quality.mMain - 100) / 100f) * Level);
		} else {
			Magic = 0;
		}
		if (equip.mDef != null) {
			Def = HJRandom.Get(Mathf.CeilToInt(equip.mDef.mMin * (prefix.mMain + quality.mMain - 100) / 100f) * Level, Mathf.CeilToInt(equip.mDef.mMax * (prefix.mMain + quality.mMain - 100) / 100f) * Level);
		} else {
			Def = 0;
		}
		if (equip.mHP != null) {
			HP = HJRandom.Get(Mathf.CeilToInt(equip.mHP.mMin * (prefix.mMain + quality.mMain - 100) / 100f) * Level, Mathf.CeilToInt(equip.mHP.mMax * (prefix.mMain + quality.mMain - 100) / 100f) * Level);
		} else {
			HP = 0;
		}
		// The number of bonus slots is quality id minus one, so quality 1 gets none and quality 3
		// gets two.
		int qualityCount = quality.mID - 1;
		bool[] rolled = new bool[9];
		List<int> openSlots;
		// Weapon type 0 may draw from all nine slots, type 3 leaves out slot 5 (Str), and every
		// other type leaves out slot 7 (Int).
		if (EquipData.GetWeaponType(ID) == 0) {
			openSlots = new List<int> {0, 1, 2, 3, 4, 5, 6, 7, 8};
		} else if (EquipData.GetWeaponType(ID) == 3) {
			openSlots = new List<int> {0, 1, 2, 3, 4, 6, 7, 8};
		} else {
			openSlots = new List<int> {0, 1, 2, 3, 4, 5, 6, 8};
		}
		// Each drawn slot is removed from the list, so no slot is chosen twice.
		for (int i = 0; i < qualityCount; i++) {
			int rand = HJRandom.Get(openSlots.Count);
			rolled[openSlots[rand]] = true;
			openSlots.RemoveAt(rand);
		}
		// A drawn slot still yields 0 when the base has no range for that stat, so a bonus draw
		// can come to nothing.
		if (rolled[0] && equip.mAddCrit != null) {
			AddCrit = HJRandom.Get(equip.mAddCrit.mMin, equip.mAddCrit.mMax);
		} else {
			AddCrit = 0;
		}
		if (rolled[1] && equip.mCritValue != null) {
			CritValue = HJRandom.Get(equip.mCritValue.mMin, equip.mCritValue.mMax);
		} else {
			CritValue = 0;
		}
		if (rolled[2] && equip.mHit != null) {
			Hit = HJRandom.Get(equip.mHit.mMin, equip.mHit.mMax);
		} else {
			Hit = 0;
		}
		if (rolled[3] && equip.mDodge != null) {
			Dodge = HJRandom.Get(equip.mDodge.mMin, equip.mDodge.mMax);
		} else {
			Dodge = 0;
		}
		if (rolled[4] && equip.mAtkSpeed != null) {
			AtkSpeed = HJRandom.Get(equip.mAtkSpeed.mMin, equip.mAtkSpeed.mMax);
		} else {
			AtkSpeed = 0;
		}
		if (rolled[5] && equip.mStr != null) {
			// Str, Agi, Int and Vit scale like the main stats but use the prefix and quality vice
			// percentages instead.
			Str = HJRandom.Get(Mathf.CeilToInt(equip.mStr.mMin * (prefix.mVice + quality.mVice - 100) / 100f) * Level, Mathf.CeilToInt(equip.mStr.mMax * (prefix.mVice + quality.mVice - 100) / 100f) * Level);
		} else {
			Str = 0;
		}
		if (rolled[6] && equip.mAgi != null) {
			Agi = HJRandom.Get(Mathf.CeilToInt(equip.mAgi.mMin * (prefix.mVice + quality.mVice - 100) / 100f) * Level, Mathf.CeilToInt(equip.mAgi.mMax * (prefix.mVice + quality.mVice - 100) / 100f) * Level);
		} else {
			Agi = 0;
		}
		if (rolled[7] && equip.mInt != null) {
			Int = HJRandom.Get(Mathf.CeilToInt(equip.mInt.mMin * (prefix.mVice + quality.mVice - 100) / 100f) * Level, Mathf.CeilToInt(equip.mInt.mMax * (prefix.mVice + quality.mVice - 100) / 100f) * Level);
		} else {
			Int = 0;
		}
		if (rolled[8] && equip.mVit != null) {
			Vit = HJRandom.Get(Mathf.CeilToInt(equip.mVit.mMin * (prefix.mVice + quality.mVice - 100) / 100f) * Level, Mathf.CeilToInt(equip.mVit.mMax * (prefix.mVice + quality.mVice - 100) / 100f) * Level);
		} else {
			Vit = 0;
		}
		// The price is level times quality id times all four percentages taken as fractions. For
		// example, level 10, quality 2 and every percentage at 100 give 20.
		Price = Mathf.CeilToInt(Level * quality.mID * prefix.mMain / 100f * quality.mMain / 100f * prefix.mVice / 100f * quality.mVice / 100f);
	}

	/// <summary>
	/// Takes every stat exactly as passed, with no rolling, scaling or name coloring.
	/// </summary>
	public Equip(int id, int qualityID, int level, string name, EquipType type, int atkSpace, int atkMin, int atkMax, int crit, int magic, int def, int hp, int addCrit, int critValue, int hit, int dodge, int atkSpeed, int str, int agi, int _int, int vit, int price) {
		ID = id;
		QualityID = qualityID;
		Level = level;
		Name = name;
		Type = (int)type;
		AtkSpace = atkSpace;
		AtkMin = atkMin;
		AtkMax = atkMax;
		Crit = crit;
		Magic = magic;
		Def = def;
		HP = hp;
		AddCrit = addCrit;
		CritValue = critValue;
		Hit = hit;
		Dodge = dodge;
		AtkSpeed = atkSpeed;
		Str = str;
		Agi = agi;
		Int = _int;
		Vit = vit;
		Price = price;
	}

	public int ID {get; private set;}
	public int QualityID {get; private set;}
	/// <summary>
	/// ObscuredInt keeps the value encoded in memory and converts implicitly to and from int.
	/// </summary>
	public ObscuredInt Level {get; private set;}
	public string Name {get; private set;}
	public int Type {get; private set;}
	public ObscuredInt AtkSpace {get; private set;}
	public ObscuredInt AtkMin {get; private set;}
	public ObscuredInt AtkMax {get; private set;}
	public ObscuredInt Crit {get; private set;}
	public ObscuredInt Magic {get; private set;}
	public ObscuredInt Def {get; private set;}
	public ObscuredInt HP {get; private set;}
	public ObscuredInt AddCrit {get; private set;}
	public ObscuredInt CritValue {get; private set;}
	public ObscuredInt Hit {get; private set;}
	public ObscuredInt Dodge {get; private set;}
	public ObscuredInt AtkSpeed {get; private set;}
	public ObscuredInt Str {get; private set;}
	public ObscuredInt Agi {get; private set;}
	public ObscuredInt Int {get; private set;}
	public ObscuredInt Vit {get; private set;}
	public ObscuredInt Price {get; private set;}
}
