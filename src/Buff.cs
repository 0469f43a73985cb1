/*
 * Plain data holding a remaining count and, for some effects, a percentage for each buff or
 * debuff.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buff {
	public int mBleedLastTimes;
	public int mBleedHurtPer;
	public int mSilentLastTimes;
	public int mAtkUpLastTimes;
	public int mAtkUpPer;
	public int mDefUpLastTimes;
	public int mDefUpPer;
	public int mDizzyLastTimes;
}
