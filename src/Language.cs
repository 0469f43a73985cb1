/*
 * Gathers user-facing text as constants and read-only arrays: labels, tips, string.Format
 * templates, and Unity rich-text color and size tags that UI code joins directly with other
 * strings.
 */
using UnityEngine;

public class Language
{
    public const string mDefaultName = "勇者";

    public const string mDui = "对";
    public const string mCrit = "暴击";

    public const string mHP = "血量";
    public const string mHurt = "伤害";
    public const string mNormalAtk = "普通攻击";//名字为空时

    public const string mSelf = "自己";
    public const string mExp = "经验";
    public const string mMoney = "G";
    public const string mMoneyNotEnough = "金钱不足";
    public const string mSellGet = "售卖获得:";

    /// <summary>
    /// Takes six placeholders in order: hours, minutes, experience, money, equipment count and
    /// skill fragment count, with the newlines splitting them into separate rows.
    /// </summary>
    public const string mOffLine = "离线时间:{0}小时{1}分\n获得经验:{2}\n获得金钱:{3}\n获得{4}件装备\n获得{5}技能碎片";


    //战斗
    public const string mFightSearching = "寻找怪物中";
    public const string mFightRecovering = "恢复中";
    public const string mFightOverTimeLine = "战斗失败！怪物逃跑了！";
    public const string mFightSearched = "发现怪物";
    public const string mFightDodge = "躲开了";
    public const string mFightDodgeAtk = "的攻击！";
    public const string mFightUse = "使用";
    /// <summary>
    /// Wraps the word in a red color tag so it stands out in the fight log; mFightHeroUse is the
    /// same tag followed by the word for using.
    /// </summary>
    public const string mFightYou = "<color=#ff0000ff>你</color>";
    public const string mFightHeroUse = "<color=#ff0000ff>你</color>使用";
    public const string mFightHeroDo = "造成了";
    public const string mFightAddHP = "治疗";
    public const string mFightVictory = "战斗胜利！获得";
    public const string mFightLose = "战斗失败！赶快逃命！";
    public const string mFightRevive = "复活成功！复仇去吧！";
    public const string mFightWeaponErr = "武器与技能不匹配，释放失败！";
    public const string mFightBleed = "流血, 受到";//+伤害
    public const string mFightSilent = "被沉默";
    public const string mFightDizzy = "被昏迷";
    public const string mFightCounter = "受到反伤";

    public const string mWeaponAllType = "各种类型";
    /// <summary>
    /// Three entries, each already wrapped in its own color tag, so callers can print an entry
    /// without adding mColorEnd.
    /// </summary>
    public static readonly string[] mWeaponType = new string[]
    {
        "<color=#FF4500FF>近战武器</color>",
        "<color=#00EE00FF>远程武器</color>",
        "<color=#00BFFFFF>法系武器</color>"
    };
    /// <summary>
    /// Seven entries kept in the same order as HJConst.TrainValues and TrainMax. TrainInfo.SetData
    /// fills {0} with the training level and {1} with level times TrainValues[id]; for example the
    /// second entry at level 3 reads 3 and 12.
    /// </summary>
    public static readonly string[] mTrainName = new string[]
    {
        "进攻训练({0}) 所有伤害增加{1}",
        "体质训练({0}) 最大生命增加{1}",
        "敏捷训练({0}) 防御力增加{1}",
        "心狠手辣({0}) 暴击伤害增加{1}%",
        "知识储备({0}) 增加获取经验{1}%",
        "敏锐观察({0}) 增加获取金钱{1}%",
        "讨价还价({0}) 商店价格减少{1}%",
    };
    public static readonly string[] mEndlessNames = new string[]
    {
        "吸血领主", "沉默领主", "眩晕领主", "DPS领主",
    };

    //装备
    public const string mEquipLevel = "物品等级:";
    public const string mEquipAtkSpace = "攻击间隔:";
    public const string mEquipAtk = "攻击:";
    public const string mEquipMagic = "法术伤害:";
    public const string mEquipCrit = "暴击:";
    public const string mEquipDef = "防御:";
    public const string mEquipHP = "生命值:";
    public const string mEquipMP = "法力值:";
    public const string mEquipCritValue = "暴击伤害:";
    public const string mEquipHit = "命中:";
    public const string mEquipDodge = "闪避:";
    public const string mEquipAtkSpeed = "攻速:";
    public const string mEquipStr = "力量:";
    public const string mEquipAgi = "敏捷:";
    public const string mEquipInt = "智力:";
    public const string mEquipVit = "体质:";
    public const string mEquipDPS = "伤害:";
    public const string mEquipTenacity = "坚韧:";

    //技能
    public const string mSkillFull = "技能栏已满";
    public const string mSkillMain = "普通技能";
    public const string mSkillVice = "被动技能";
    public const string mSkillLevel = "技能等级:";
    public const string mSkillPartNum = "碎片数量:";
    public const string mPart = "碎片";

    /// <summary>
    /// Seven opening color tags chosen by index; the text placed after one must be closed with
    /// mColorEnd or the color runs on.
    /// </summary>
    public static readonly string[] mColorList = new string[]
    {
        "<color=#000000ff>",
        "<color=#7cfc00ff>",
        "<color=#87ceedff>",
        "<color=#6600ffff>",
        "<color=#ff9900ff>",
        "<color=#ff0000ff>",
        "<color=#ff99ffff>",
    };

    //成就
    public const string mAchievementText = "成就进度:{0}/{1}     成就加成:{2}点伤害";
    /// <summary>
    /// {0} is the achievement name, shown inside angle brackets.
    /// </summary>
    public const string mGetAchievement = "恭喜完成<{0}>成就";

    //转生
    public const string mRebrithMax = "恭喜你已经达到当前版本转生上限";
    public const string mRebrithMapErr = "关卡未达到要求";
    public const string mRebrithDone = "转生成功，请继续加油";
    /// <summary>
    /// Starts with two CRLF pairs so it can be appended under other text as a separate note.
    /// </summary>
    public const string mRebrith = "\r\n\r\n注：转生后等级变为1级，并失去所有装备，属性点，训练等级，金钱，经验，关卡进度";

    //神器
    public const string mActifactLast = "剩余神器升级点数:";
    public const string mActifactNotEnough = "剩余神器升级点数不足";
    public const string mActifactMax = "神器等级已达上限";


    //数据
    public const string mDel = "确认删除存档？（清空所有数据）";
    public const string mSave = "保存成功!";
    public const string mSaveErr = "保存成功, 但是获取网络时间失败, 再次登录无法获得离线奖励! ";
    public const string mLoadErr = "获取网络时间失败, 无法获得离线奖励! ";

    //试炼
    public const string mEndlessErr = "通关黑翼之巢(23)后开启";
    public const string mEndless = "当前所在层数:";
    public const string mEndlessFightStart = "开始挑战, 祝你好运";
    public const string mEndlessFightVictory = "战斗胜利！层数+1";

    //导入导出
    public const string mExportTips = "注意：导入存档时不能获得离线奖励";
    public const string mImportErr = "导入存档失败，请先复制存档";
    public const string mImport = "导入存档成功";

    //其他
    public const string mNotDone = "开发中";
    public const string mTrainMax = "训练等级已达上限";
    public const string mTrainLevelMax = "训练等级不能超过英雄等级";
    public const string mError = "错误";
    public const string mNone = "无";
    public const string mCheat = "不要作弊哦!";

    //颜色
    public const string mGreen = "<color=#00ff00ff>";
    public const string mRed = "<color=#ff0000ff>";
    public const string mColorEnd = "</color>";
    public const string mColorEquipMain = "<color=#44cef6ff>";
    public const string mColorEquipVice = "<color=#8d4bbbff>";
    public const string mColorEquipAdd = "<color=#ff2121ff>";
    public const string mColorEquipReduce = "<color=#00e500ff>";

    //字体大小
    public const string mSize70 = "<size=70>";
    public const string mSizeEnd = "</size>";
}
