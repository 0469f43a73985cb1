/*
 * Runs the automatic battle loop as one endless coroutine: search for a while, spawn monsters,
 * trade blows on a 100 ms timeline until one side falls or time runs out, then recover and repeat.
 * HeroAtk and MonsterAtk apply buffs, skills, damage and life steal to the static Hero and
 * MonsterManager state. They end a fight through Victory or Lose, which set mState to Recovering,
 * and the loop checks mState after every attack. All progress is reported through ChangeFightText
 * as a short scrolling log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class MainFight : MonoBehaviour
{
    public Text mFightText;
    /// <summary>
    /// Log lines shown in mFightText, oldest first, kept to at most 12 by ChangeFightText.
    /// </summary>
    List<string> mFightStr = new List<string>();

    public enum State
    {
        Searching,
        Fighting,
        Recovering,
    }
    /// <summary>
    /// Only the Fighting value is ever tested. Victory, Lose and a timeout switch to Recovering,
    /// which ends the fight phase.
    /// </summary>
    State mState;
    /// <summary>
    /// Set by StartFight. An endless run falls back to Normal after a win, a real loss or a
    /// timeout.
    /// </summary>
    FightType mFightType;

    public void StartFight(FightType type)
    {
        mFightType = type;
        MonsterManager.mMonsters.Clear();
        mFightStr.Clear();
        ChangeFightText(string.Empty);

        // Stopping first keeps only one Fight loop alive when a new fight starts in the middle of
        // a battle.
        StopAllCoroutines();
        StartCoroutine(Fight());
    }

    /// <summary>
    /// With isRemoveLast the new line replaces the last one, which is how the countdowns update in
    /// place. When the list already holds 12 lines, the oldest is dropped before the new one is
    /// added. The whole text is then rebuilt, with a newline before each line.
    /// </summary>
    void ChangeFightText(string text, bool isRemoveLast = false)
    {
        if (isRemoveLast && mFightStr.Count > 0)
        {
            mFightStr.RemoveAt(mFightStr.Count - 1);
        }

        if (mFightStr.Count > 11)
        {
            mFightStr.RemoveAt(0);
        }

        mFightStr.Add(text);

        mFightText.text = string.Empty;
        foreach (string str in mFightStr)
        {
            mFightText.text += "\n";
            mFightText.text += str;
        }
    }

    IEnumerator Fight()
    {
        while (true)
        {
            // Revival is allowed again at the start of every cycle, and buffs from the last fight
            // are cleared.
            Hero.mCanRevive = true;
            Hero.ClearBuff();

            //寻找怪物
            mState = State.Searching;
            int searchingTime = Hero.GetSearchTime();
            bool isFirstChange = true;

            // Search time counts down in 100 ms steps, one step per 0.1 s. A search time of 2000
            // gives 20 ticks showing 1.9 down to 0.0; the first tick adds a line and the rest
            // rewrite it.
            while (searchingTime > 0)
            {
                searchingTime -= 100;
                ChangeFightText("寻找怪物中... (" + (searchingTime / 1000f).ToString("f1") + ")", !isFirstChange);
                isFirstChange = false;
                yield return new WaitForSeconds(0.1f);
            }

            //投放怪物
            if (mFightType == FightType.Normal)
            {
                MonsterManager.CreateMonster(Hero.mMap, Hero.mMapLevel);
            }
            else if (mFightType == FightType.Endless)
            {
                MonsterManager.CreateEndlessMonster();
            }

            //开始战斗
            mState = State.Fighting;
            ChangeFightText("发现怪物" + MonsterManager.GetMonstersName(), false);

            int timeLine = 0;
            while (true)
            {
                // The hero strikes at time 0 and then once per attack-speed period, on the first
                // 100 ms tick at or past each multiple. With speed 250 that is 0, 300, 500, 800
                // and 1000. A speed under 100 strikes on every tick.
                if (timeLine == 0 || (timeLine >= Hero.GetAtkSpeed() && timeLine % Hero.GetAtkSpeed() < 100))
                {
                    HeroAtk();
                }
                // HeroAtk may call Victory, which ends the fight before any monster acts.
                if (mState != State.Fighting)
                {
                    break;
                }

                foreach (Monster monster in MonsterManager.mMonsters)
                {
                    // Each monster strikes at 500 ms and on its own AtkSpeed period by the same
                    // rule as the hero. With AtkSpeed 300 that is 300, 500, 600 and 900.
                    if (timeLine == 500 || (timeLine >= monster.AtkSpeed && timeLine % monster.AtkSpeed < 100))
                    {
                        MonsterAtk(monster);
                    }
                    // Lose sets Recovering only when revival fails. A win through counter damage
                    // also ends the fight here.
                    if (mState != State.Fighting)
                    {
                        break;
                    }
                }
                if (mState != State.Fighting)
                {
                    break;
                }

                timeLine += 100;
                // Passing HJConst.MaxFightTimeLine counts as a loss because the monsters escape,
                // and the fight drops back to normal mode.
                if (timeLine > HJConst.MaxFightTimeLine)
                {
                    ChangeFightText("战斗失败！怪物逃跑了！", false);
                    mFightType = FightType.Normal;
                    mState = State.Recovering;
                }
                if (mState != State.Fighting)
                {
                    break;
                }

                yield return new WaitForSeconds(0.1f);
            }

            //治疗
            int recoverTime = Hero.GetRecoverTime();
            isFirstChange = true;
            // Recovery runs in 0.1 s ticks, and each tick heals GetRecover per mille of max HP,
            // rounded up. Recover 50 with max HP 2000 gives 100 per tick, and a recover time of 30
            // shows 2.9 down to 0.0.
            while (recoverTime > 0)
            {
                Hero.HP += Mathf.CeilToInt(Hero.GetRecover() * Hero.GetHPMax() / 1000f);

                recoverTime -= 1;
                ChangeFightText("恢复中... (" + (recoverTime / 10f).ToString("f1") + ")", !isFirstChange);
                isFirstChange = false;
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Resolves one hero turn: tick the debuffs, pick at most one main skill, apply heals and
    /// attack buffs, hit up to atkNum live monsters atkMulNum times, then call Victory if none are
    /// left alive.
    /// </summary>
    void HeroAtk()
    {
        bool canNotAtk = false;
        bool isDizzy = false;

        //处理流血
        for (int i = 0; i < Hero.mBuffs.Count; i++)
        {
            // Each buff applies just one effect, checked in the order bleed, silence, stun. A
            // finished buff is removed and i stepped back, so the next buff isn't skipped.
            Buff buff = Hero.mBuffs[i];
            if (buff.mBleedLastTimes > 0)
            {
                // Bleed takes a percent of current HP, so it gets smaller as HP drops.
                int value = Mathf.CeilToInt(Hero.HP * buff.mBleedHurtPer / 100f);
                // With 500 HP and a 10% bleed, the hero loses 50 on this turn and 45 on the next.
                Hero.HP -= value;
                ChangeFightText("<color=#FF0000FF>你</color>流血, 受到" + value + "伤害", false);
                buff.mBleedLastTimes -= 1;
                if (buff.mBleedLastTimes == 0)
                {
                    Hero.mBuffs.RemoveAt(i);
                    i--;
                }
            }
            else if (buff.mSilentLastTimes > 0)
            {
                // Silence blocks only skills. With no skill chosen, the hero still makes a normal
                // attack below.
                canNotAtk = true;
                ChangeFightText("<color=#FF0000FF>你</color>被沉默", false);
                buff.mSilentLastTimes -= 1;
                if (buff.mSilentLastTimes == 0)
                {
                    Hero.mBuffs.RemoveAt(i);
                    i--;
                }
            }
            else if (buff.mDizzyLastTimes > 0)
            {
                isDizzy = true;
                ChangeFightText("<color=#FF0000FF>你</color>被昏迷", false);
                buff.mDizzyLastTimes -= 1;
                if (buff.mDizzyLastTimes == 0)
                {
                    Hero.mBuffs.RemoveAt(i);
                    i--;
                }
            }
        }

        // A stun ends the turn before skills, heals and the attack-buff countdown run.
        if (isDizzy)
        {
            return;
        }

        bool useSkill = false;
        int atkNum = 1;
        int atk = Hero.GetAtk();
        int atkResult = 100;
        int vampire = Hero.GetVampire();
        int atkMulNum = 1;
        int addHP = 0;

        bool hasSkill = false;
        int skillBleedHurtPer = 0;
        int skillBleedNum = 0;
        int skillSilentLastTimes = 0;
        int skillDizzyLastTimes = 0;

        string skillName = "普通攻击";

        int atkWeaponType = 0;
        // Slot 0 holds the weapon, and its weapon type decides which attack-type skill effects can
        // fire.
        if (Hero.mWearEquips[0] != null)
        {
            atkWeaponType = EquipData.GetWeaponType(Hero.mWearEquips[0].ID);
        }

        //魔法物品攻击魔法攻击力
        if (atkWeaponType == 3)
        {
            atk = Hero.GetMagic();
        }

        if (!canNotAtk)
        {
            // Main skills are tried in slot order, with 0 marking an empty slot. Each skill rolls
            // against its mChance, the first one that passes is used, and the break ends the
            // search.
            for (int i = 0; i < Skill.mMain.Length; i++)
            {
                if (Skill.mMain[i] == 0)
                {
                    continue;
                }
                SkillBase skill = Skill.GetSkill(Skill.mMain[i]);

                if (HJRandom.Get(100) > skill.mChance)
                {
                    continue;
                }

                hasSkill = true;
                skillName = skill.mName;

                foreach (EffectBase effect in skill.mEffect)
                {
                    if (effect.mType == EffectType.CloseAtk || effect.mType == EffectType.LongAtk || effect.mType == EffectType.MagicAtk)
                    {
                        // The effect type's numeric value is compared with the weapon type. On a
                        // mismatch the whole turn ends here, after any effects listed earlier in
                        // the skill have already been applied.
                        if (atkWeaponType != (int)effect.mType)
                        {
                            ChangeFightText("武器与技能不匹配，释放失败！", false);
                            return;
                        }

                        // A chosen skill without an attack-type effect leaves useSkill false, so
                        // it deals no damage this turn.
                        useSkill = true;
                        if (effect.mType == EffectType.MagicAtk)
                        {
                            atk = Hero.GetMagic();
                        }
                    }
                    else if (effect.mType == EffectType.ModifResult)
                    {
                        atkResult = effect.mX;
                    }
                    else if (effect.mType == EffectType.ModifAtkNum)
                    {
                        atkNum = effect.mX;
                    }
                    else if (effect.mType == EffectType.MultipleAttacks)
                    {
                        atkMulNum = effect.mX;
                    }
                    else if (effect.mType == EffectType.Vampire)
                    {
                        vampire += effect.mX;
                    }
                    else if (effect.mType == EffectType.Bleed)
                    {
                        skillBleedHurtPer = effect.mX;
                        skillBleedNum = effect.mY;
                    }
                    else if (effect.mType == EffectType.Silent)
                    {
                        skillSilentLastTimes = effect.mX;
                    }
                    else if (effect.mType == EffectType.AtkUp)
                    {
                        Buff addbuff = new Buff();
                        addbuff.mAtkUpPer = effect.mX;
                        addbuff.mAtkUpLastTimes = effect.mY;
                        Hero.mBuffs.Add(addbuff);
                    }
                    else if (effect.mType == EffectType.DefUp)
                    {
                        Buff addbuff = new Buff();
                        addbuff.mDefUpPer = effect.mX;
                        addbuff.mDefUpLastTimes = effect.mY;
                        Hero.mBuffs.Add(addbuff);
                    }
                    else if (effect.mType == EffectType.Dizzy)
                    {
                        skillDizzyLastTimes = effect.mX;
                    }
                    else if (effect.mType == EffectType.AddHP)
                    {
                        // Heals a percent of max HP, rounded up: 15 on 1000 max HP gives 150.
                        addHP = Mathf.CeilToInt(Hero.GetHPMax() * effect.mX / 100f);
                    }
                }
                break;
            }
        }
        if (!hasSkill)
        {
            useSkill = true;
        }

        if (addHP > 0)
        {
            Hero.HP += addHP;
            ChangeFightText("<color=#FF0000FF>你</color>使用" + skillName + "对自己治疗<color=#00FF00FF>" + addHP.ToString() + "</color>血量", false);
        }

        // Each active attack buff compounds on the running total, so two 10% buffs turn 100 into
        // 110, then 121. Defense buffs only count down here; they are applied when a monster hits
        // the hero.
        for (int i = 0; i < Hero.mBuffs.Count; i++)
        {
            Buff buff = Hero.mBuffs[i];
            if (buff.mAtkUpLastTimes > 0)
            {
                atk += Mathf.CeilToInt(atk * buff.mAtkUpPer / 100f);
                buff.mAtkUpLastTimes -= 1;
                if (buff.mAtkUpLastTimes == 0)
                {
                    Hero.mBuffs.RemoveAt(i);
                    i--;
                }
            }
            else if (buff.mDefUpLastTimes > 0)
            {
                buff.mDefUpLastTimes -= 1;
                if (buff.mDefUpLastTimes == 0)
                {
                    Hero.mBuffs.RemoveAt(i);
                    i--;
                }
            }
        }

        if (!useSkill)
        {
            return;
        }

        List<Monster> monstersAlive = new List<Monster>();
        // Targets are the first atkNum monsters with HP above zero, in list order. If none are
        // left, the fight is already won.
        for (int i = 0; i < MonsterManager.mMonsters.Count && monstersAlive.Count < atkNum; i++)
        {
            if (MonsterManager.mMonsters[i].HP > 0)
            {
                monstersAlive.Add(MonsterManager.mMonsters[i]);
            }
        }
        if (monstersAlive.Count == 0)
        {
            Victory();
            return;
        }
        // Each of the atkMulNum passes strikes every target again, skipping any target that died
        // in an earlier pass.
        for (int j = 0; j < atkMulNum; j++)
        {
            for (int i = 0; i < monstersAlive.Count; i++)
            {
                Monster monster = monstersAlive[i];

                if (monster.HP <= 0)
                {
                    continue;
                }

                if (Hero.IsHit())
                {
                    // Debuffs are added on every landed hit, so two hits from a bleed skill stack
                    // two bleed buffs.
                    if (skillBleedNum > 0)
                    {
                        Buff buff = new Buff();
                        buff.mBleedHurtPer = skillBleedHurtPer;
                        buff.mBleedLastTimes = skillBleedNum;
                        monster.mBuffs.Add(buff);
                    }

                    if (skillSilentLastTimes > 0)
                    {
                        Buff buff = new Buff();
                        buff.mSilentLastTimes = skillSilentLastTimes;
                        monster.mBuffs.Add(buff);
                    }

                    if (skillDizzyLastTimes > 0)
                    {
                        Buff buff = new Buff();
                        buff.mDizzyLastTimes = skillDizzyLastTimes;
                        monster.mBuffs.Add(buff);
                    }

                    bool isCrit = Hero.IsCrit();

                    int def = monster.Def;
                    // Monster defense buffs compound like attack buffs, so a defense of 50 with
                    // one 20% buff becomes 60.
                    for (int k = 0; k < monster.mBuffs.Count; k++)
                    {
                        Buff buff = monster.mBuffs[k];
                        if (buff.mDefUpLastTimes > 0)
                        {
                            def += Mathf.CeilToInt(def * buff.mDefUpPer / 100f);
                        }
                    }
                    // Damage is attack minus defense, at least 1, then scaled by atkResult and by
                    // the crit value, each step rounded up. 120 attack against 50 defense gives
                    // 70, then 105 at atkResult 150, then 210 on a 200 crit.
                    int hurt = atk - def;
                    if (hurt <= 0)
                    {
                        hurt = 1;
                    }
                    hurt = Mathf.CeilToInt(hurt * atkResult / 100f);
                    if (isCrit)
                    {
                        hurt = Mathf.CeilToInt(hurt * Hero.GetCritValue() / 100f);
                        ChangeFightText("<color=#FF0000FF>你</color>使用" + skillName + "对" + monster.Name + "造成了<color=#FF0000FF><size=70>" + hurt.ToString() + "暴击</size></color>伤害", false);
                    }
                    else
                    {
                        ChangeFightText("<color=#FF0000FF>你</color>使用" + skillName + "对" + monster.Name + "造成了<color=#FF0000FF>" + hurt.ToString() + "</color>伤害", false);
                    }
                    monster.HP -= hurt;
                    // Life steal heals a percent of the damage dealt: 210 damage at 10% vampire
                    // heals 21.
                    Hero.HP = Hero.HP + Mathf.CeilToInt(hurt * vampire / 100f);
                }
                else
                {
                    ChangeFightText(monster.Name + "躲开了<color=#FF0000FF>你</color>的攻击！", false);
                }
            }
        }

        //检测是否死完
        bool isDeadAll = true;
        // The check covers the whole monster list, not only this turn's targets.
        for (int i = 0; i < MonsterManager.mMonsters.Count; i++)
        {
            if (MonsterManager.mMonsters[i].HP > 0)
            {
                isDeadAll = false;
                break;
            }
        }
        if (isDeadAll)
        {
            Victory();
        }
    }

    /// <summary>
    /// Resolves one monster turn the same way as HeroAtk, but with a single skill taken from
    /// mSkillID and mSkillLevel. It then hits the hero once per attack, applying damage reduction,
    /// possible defeat, counter damage and life steal in that order.
    /// </summary>
    void MonsterAtk(Monster monster)
    {
        if (monster.HP <= 0)
        {
            return;
        }

        bool canNotAtk = false;
        bool isDizzy = false;

        //处理流血
        for (int i = 0; i < monster.mBuffs.Count; i++)
        {
            // Debuffs tick in the same bleed, silence, stun order as on the hero.
            Buff buff = monster.mBuffs[i];
            if (buff.mBleedLastTimes > 0)
            {
                int value = Mathf.CeilToInt(monster.HP * buff.mBleedHurtPer / 100f);
                monster.HP -= value;
                ChangeFightText(monster.Name + "流血, 受到" + value + "伤害", false);
                buff.mBleedLastTimes -= 1;
                if (buff.mBleedLastTimes == 0)
                {
                    monster.mBuffs.RemoveAt(i);
                    i--;
                }
            }
            else if (buff.mSilentLastTimes > 0)
            {
                canNotAtk = true;
                ChangeFightText(monster.Name + "被沉默", false);
                buff.mSilentLastTimes -= 1;
                if (buff.mSilentLastTimes == 0)
                {
                    monster.mBuffs.RemoveAt(i);
                    i--;
                }
            }
            else if (buff.mDizzyLastTimes > 0)
            {
                isDizzy = true;
                ChangeFightText(monster.Name + "被昏迷", false);
                buff.mDizzyLastTimes -= 1;
                if (buff.mDizzyLastTimes == 0)
                {
                    monster.mBuffs.RemoveAt(i);
                    i--;
                }
            }
        }

        // A monster killed by its bleed, or stunned, does not attack this turn.
        if (isDizzy || monster.HP <= 0)
        {
            return;
        }

        bool useSkill = false;
        int atk = monster.GetAtk();
        int atkResult = 100;
        int vampire = 0;
        int atkNum = 1;
        long addHP = 0;
        bool hasSkill = false;
        int skillBleedHurtPer = 0;
        int skillBleedNum = 0;
        int skillSilentLastTimes = 0;
        int skillDizzyLastTimes = 0;
        string skillName = "普通攻击";

        if (!canNotAtk)
        {
            // The skill triggers when the roll is at most mChance, the same test the hero's skills
            // use.
            SkillBase skill = SkillData.GetSkill(monster.mSkillID, monster.mSkillLevel);
            if (HJRandom.Get(100) <= skill.mChance)
            {
                hasSkill = true;
                skillName = skill.mName;

                foreach (EffectBase effect in skill.mEffect)
                {
                    if (effect.mType == EffectType.CloseAtk || effect.mType == EffectType.LongAtk || effect.mType == EffectType.MagicAtk)
                    {
                        // Any attack-type effect enables damage, because monsters have no weapon
                        // check.
                        useSkill = true;
                    }
                    else if (effect.mType == EffectType.ModifResult)
                    {
                        atkResult = effect.mX;
                    }
                    else if (effect.mType == EffectType.ModifAtkNum)
                    {
                        // For monsters ModifAtkNum is ignored, and MultipleAttacks sets how many
                        // times the hero is struck.
                        continue;
                    }
                    else if (effect.mType == EffectType.MultipleAttacks)
                    {
                        atkNum = effect.mX;
                    }
                    else if (effect.mType == EffectType.Vampire)
                    {
                        vampire += effect.mX;
                    }
                    else if (effect.mType == EffectType.Bleed)
                    {
                        skillBleedHurtPer = effect.mX;
                        skillBleedNum = effect.mY;
                    }
                    else if (effect.mType == EffectType.Silent)
                    {
                        skillSilentLastTimes = effect.mX;
                    }
                    else if (effect.mType == EffectType.AtkUp)
                    {
                        Buff addbuff = new Buff();
                        addbuff.mAtkUpPer = effect.mX;
                        addbuff.mAtkUpLastTimes = effect.mY;
                        monster.mBuffs.Add(addbuff);
                    }
                    else if (effect.mType == EffectType.DefUp)
                    {
                        Buff addbuff = new Buff();
                        addbuff.mDefUpPer = effect.mX;
                        addbuff.mDefUpLastTimes = effect.mY;
                        monster.mBuffs.Add(addbuff);
                    }
                    else if (effect.mType == EffectType.Dizzy)
                    {
                        skillDizzyLastTimes = effect.mX;
                    }
                    else if (effect.mType == EffectType.AddHP)
                    {
                        // Healing is computed as a long from max HP, so 5% of 3000 gives 150.
                        addHP = (long)Mathf.Ceil(monster.HPMax / 100f * effect.mX);
                    }
                }
            }
        }
        if (!hasSkill)
        {
            useSkill = true;
        }

        if (addHP > 0)
        {
            monster.HP += addHP;
            ChangeFightText(monster.Name + "使用" + skillName + "对自己治疗<color=#00FF00FF>" + addHP.ToString() + "</color>血量", false);
        }

        for (int i = 0; i < monster.mBuffs.Count; i++)
        {
            Buff buff = monster.mBuffs[i];
            if (buff.mAtkUpLastTimes > 0)
            {
                atk += Mathf.CeilToInt(atk * buff.mAtkUpPer / 100f);
                buff.mAtkUpLastTimes -= 1;
                if (buff.mAtkUpLastTimes == 0)
                {
                    monster.mBuffs.RemoveAt(i);
                    i--;
                }
            }
            else if (buff.mDefUpLastTimes > 0)
            {
                buff.mDefUpLastTimes -= 1;
                if (buff.mDefUpLastTimes == 0)
                {
                    monster.mBuffs.RemoveAt(i);
                    i--;
                }
            }
        }

        if (!useSkill)
        {
            return;
        }

        for (int i = 0; i < atkNum; i++)
        {
            // A hit lands when the roll is at least the hero's dodge, so against a dodge of 20, a
            // roll of 20 or more connects.
            bool isHit = HJRandom.Get(100) >= Hero.GetDodge();
            if (isHit)
            {
                if (skillBleedNum > 0)
                {
                    Buff buff = new Buff();
                    buff.mBleedHurtPer = skillBleedHurtPer;
                    buff.mBleedLastTimes = skillBleedNum;
                    Hero.mBuffs.Add(buff);
                }

                if (skillSilentLastTimes > 0)
                {
                    Buff buff = new Buff();
                    buff.mSilentLastTimes = skillSilentLastTimes;
                    Hero.mBuffs.Add(buff);
                }

                if (skillDizzyLastTimes > 0)
                {
                    Buff buff = new Buff();
                    buff.mDizzyLastTimes = skillDizzyLastTimes;
                    Hero.mBuffs.Add(buff);
                }

                bool isCrit = monster.IsCrit();

                // Hero defense rises with each active defense buff, compounding as it does on
                // monsters.
                int def = Hero.GetDef();

                for (int j = 0; j < Hero.mBuffs.Count; j++)
                {
                    Buff buff = Hero.mBuffs[j];
                    if (buff.mDefUpLastTimes > 0)
                    {
                        def += Mathf.CeilToInt(def * buff.mDefUpPer / 100f);
                    }
                }

                int hurt = atk - def;
                if (hurt <= 0)
                {
                    hurt = 1;
                }
                hurt = Mathf.CeilToInt(hurt * atkResult / 100f);
                if (isCrit)
                {
                    hurt = Mathf.CeilToInt(hurt * monster.CritValue / 100f);
                    ChangeFightText(monster.Name + "使用" + skillName + "对<color=#FF0000FF>你</color>造成了<color=#FF0000FF><size=70>" + hurt.ToString() + "暴击</size></color>伤害", false);
                }
                else
                {
                    ChangeFightText(monster.Name + "使用" + skillName + "对<color=#FF0000FF>你</color>造成了<color=#FF0000FF>" + hurt.ToString() + "</color>伤害", false);
                }

                //减伤
                for (int i2 = 0; i2 < Skill.mVice.Length; i2++)
                {
                    // Every ReduceHurt effect in the Skill.mVice skills cuts a percent of the
                    // remaining damage, rounded up, so 100 damage with two 20% cuts becomes 80,
                    // then 64.
                    if (Skill.mVice[i2] != 0)
                    {
                        List<EffectBase> effects = Skill.GetSkill(Skill.mVice[i2]).mEffect;

                        foreach (EffectBase effect in effects)
                        {
                            if (effect.mType == EffectType.ReduceHurt)
                            {
                                hurt -= Mathf.CeilToInt(hurt * effect.mX / 100f);
                            }
                        }
                    }
                }

                Hero.HP -= hurt;

                // On a defeat the rest of this monster's hits are skipped, even if Lose revives
                // the hero.
                if (Hero.HP <= 0)
                {
                    Lose();
                    return;
                }

                //反伤
                for (int i2 = 0; i2 < Skill.mVice.Length; i2++)
                {
                    if (Skill.mVice[i2] != 0)
                    {
                        List<EffectBase> effects = Skill.GetSkill(Skill.mVice[i2]).mEffect;

                        foreach (EffectBase effect in effects)
                        {
                            if (effect.mType == EffectType.CounterAttack)
                            {
                                // Counter damage is a percent of the hero's attack or magic,
                                // rounded up, and doesn't depend on the damage taken: 20% of 150
                                // attack returns 30.
                                int valueA = Mathf.CeilToInt(Hero.GetAtk() * effect.mX / 100f);
                                if (valueA > 0)
                                {
                                    monster.HP -= valueA;
                                    ChangeFightText(monster.Name + "受到反伤" + valueA + "伤害", false);
                                }
                            }
                            else if (effect.mType == EffectType.CounterMagic)
                            {
                                int valueM = Mathf.CeilToInt(Hero.GetMagic() * effect.mX / 100f);
                                if (valueM > 0)
                                {
                                    monster.HP -= valueM;
                                    ChangeFightText(monster.Name + "受到反伤" + valueM + "伤害", false);
                                }
                            }
                        }
                    }
                }

                //检测是否死完
                bool isDeadAll = true;
                // Counter damage can end the fight, so every monster is checked after each hit.
                for (int i2 = 0; i2 < MonsterManager.mMonsters.Count; i2++)
                {
                    if (MonsterManager.mMonsters[i2].HP > 0)
                    {
                        isDeadAll = false;
                        break;
                    }
                }
                if (isDeadAll)
                {
                    Victory();
                    return;
                }

                // A monster killed by counter damage neither steals life nor hits again; life steal
                // happens only if the fight didn't end above.
                if (monster.HP <= 0)
                {
                    return;
                }
                // Life steal uses the damage left after reductions, so 64 damage at 25% heals 16.
                monster.HP += Mathf.CeilToInt(hurt * vampire / 100f);
            }
            else
            {
                ChangeFightText("<color=#FF0000FF>你</color>躲开了" + monster.Name + "的攻击！", false);
            }
        }
    }

    /// <summary>
    /// Ends the fight as a win and credits the kill task with the full monster count. In normal
    /// mode it also hands out rewards and may move the map frontier.
    /// </summary>
    void Victory()
    {
        mState = State.Recovering;
        Task.CheckTask(TaskType.Kill, MonsterManager.mMonsters.Count, true);
        if (mFightType == FightType.Normal)
        {
            string getStr = MonsterManager.CalculateRewards();
            ChangeFightText("战斗胜利！获得" + getStr, false);

            //检测下关
            if (MonsterManager.mMapLevel == Hero.mMapMaxLevel && MonsterManager.mMap == Hero.mMapMax)
            {
                //开启下关
                if (Hero.mMapMaxLevel < MapData.GetMaxLevel(Hero.mMapMax))
                {
                    // This runs only when the level just fought, as MonsterManager records it, is
                    // the frontier and lies below the map's last level. The frontier rises by one,
                    // and the hero's own level follows only if it stood on the frontier, so
                    // replaying an older level leaves it where it is.
                    if (Hero.mMapLevel == Hero.mMapMaxLevel && Hero.mMap == Hero.mMapMax)
                    {
                        Hero.mMapLevel += 1;
                    }
                    Hero.mMapMaxLevel += 1;
                }
                else
                {
                    //更新进度，一个地图挑战通过，触发任务日志
                    Task.CheckTask(TaskType.Map, Hero.mMapMax, false);
                    //开启下个地图
                    if (MapData.HasNextMap(Hero.mMapMax))
                    {
                        // Finishing the last level unlocks level 1 of the next map, and moves the
                        // hero there only if it stood on the frontier. With no next map, nothing
                        // more changes.
                        if (Hero.mMapLevel == Hero.mMapMaxLevel && Hero.mMap == Hero.mMapMax)
                        {
                            Hero.mMap += 1;
                            Hero.mMapLevel = 1;
                        }
                        Hero.mMapMax += 1;
                        Hero.mMapMaxLevel = 1;
                    }
                }
            }
        }
        else if (mFightType == FightType.Endless)
        {
            // An endless win adds one floor and returns to normal fights for the next cycle.
            Hero.mEndless += 1;
            mFightType = FightType.Normal;
            ChangeFightText("战斗胜利！层数+1", false);
        }

        Boot.GetInstance().RefreshMain();
    }

    /// <summary>
    /// A successful revive returns with mState still Fighting, so the fight loop carries on.
    /// Otherwise the fight ends, endless mode drops back to normal and a death is reported.
    /// </summary>
    void Lose()
    {
        if (Hero.CheckIsRevive())
        {
            ChangeFightText("复活成功！复仇去吧！", false);
            return;
        }
        ChangeFightText("战斗失败！赶快逃命！", false);
        mState = State.Recovering;
        mFightType = FightType.Normal;
        Task.CheckTask(TaskType.Dead, 1, true);
    }
}
