/*
 * Loads skill rows from a CSV resource into a table keyed by skill id, then by level. It also
 * answers lookups and random picks from that table. Init must run before any other call, and each
 * call to it rebuilds the table from scratch.
 */
using UnityEngine;
using System.Collections.Generic;


public class SkillData {
	public SkillData() {
	}

	/// <summary>
	/// Row 0 is skipped as a header. Columns 0 and 1 are id and level, columns 4 to 12 hold three
	/// (effect id, value, rounds) triples, and column 13 is the last integer. An effect with an
	/// empty id is skipped, and empty value or rounds default to 0. A repeated level for the same
	/// id makes Dictionary.Add throw.
	/// </summary>
	public static void Init() {
		mSkills.Clear();
		TextAsset csvText = (TextAsset)Resources.Load("CSV/Skill", typeof(TextAsset));
		string[] line = csvText.text.Split('\n');
		for (int i = 1; i < line.Length; i++) {
			if (string.IsNullOrEmpty(line[i])) {
				continue;
			}
			string[] words = line[i].Replace("\r", string.Empty).Split(',');
			List<EffectBase> effects = new List<EffectBase>();
			for (int j = 0; j < 3; j++) {
				string effID = words[j * 3 + 4];
				if (string.IsNullOrEmpty(effID)) {
					continue;
				}
				string value = words[j * 3 + 5];
				if (string.IsNullOrEmpty(value)) {
					value = "0";
				}
				string round = words[j * 3 + 6];
				if (string.IsNullOrEmpty(round)) {
					round = "0";
				}
				effects.Add(new EffectBase(int.Parse(effID), int.Parse(value), int.Parse(round)));
			}
			SkillBase skill = new SkillBase(int.Parse(words[0]), int.Parse(words[1]), words[2], words[3], effects, int.Parse(words[13]));
			Dictionary<int, SkillBase> levelDic = mSkills.TryGet(int.Parse(words[0]));
			// A null result means this is the first row for the skill id, so its level table is
			// created here.
			if (levelDic != null) {
				levelDic.Add(int.Parse(words[1]), skill);
			} else {
				levelDic = new Dictionary<int, SkillBase>();
				levelDic.Add(int.Parse(words[1]), skill);
				mSkills.Add(int.Parse(words[0]), levelDic);
			}
		}
	}

	/// <summary>
	/// This returns the number of levels stored, which equals the highest level only when levels
	/// run from 1 without gaps.
	/// </summary>
	public static int GetMaxLevel(int id) {
		if (!mSkills.ContainsKey(id)) {
			Debug.LogError("GetMaxLevel empty :" + id);
			return 0;
		}
		return mSkills[id].Count;
	}

	public static SkillBase GetSkill(int id, int level) {
		if (!mSkills.ContainsKey(id)) {
			Debug.LogError("GetSkillByIDAndLevel empty :" + id);
			return null;
		} else {
			if (!mSkills[id].ContainsKey(level)) {
				Debug.LogError("GetSkillByIDAndLevel empty :" + level);
				return null;
			}
		}
		return mSkills[id][level];
	}

	/// <summary>
	/// Only skills whose Skill.GetCount is below Skill.mLevelNum[9] are candidates, and 0 comes
	/// back when none qualify.
	/// </summary>
	public static int GetRandomSkill() {
		List<int> ids = new List<int>();
		foreach (int id in mSkills.Keys) {
			if (Skill.GetCount(id) < Skill.mLevelNum[9]) {
				ids.Add(id);
			}
		}
		if (ids.Count > 0) {
			return ids[HJRandom.Get(ids.Count)];
		}
		return 0;
	}

	/// <summary>
	/// Bosses get id 1, 2 or 3 directly, as HJRandom.Get includes its upper bound; other
	/// monsters draw from ids under 1000, and get 0 when none exist.
	/// </summary>
	public static int GetMonsterSkill(bool isBoss) {
		if (isBoss) {
			return HJRandom.Get(1, 3);
		}
		List<int> ids = new List<int>();
		foreach (int id in mSkills.Keys) {
			if (id < 1000) {
				ids.Add(id);
			}
		}
		if (ids.Count > 0) {
			return ids[HJRandom.Get(ids.Count)];
		}
		return 0;
	}

	/// <summary>
	/// The outer key is the skill id from column 0, and the inner key is the level from column 1.
	/// </summary>
	private static Dictionary<int, Dictionary<int, SkillBase>> mSkills = new Dictionary<int, Dictionary<int, SkillBase>>();
}
