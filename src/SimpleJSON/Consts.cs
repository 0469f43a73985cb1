namespace SimpleJSON
{
	/// <summary>
	/// Node kinds for the SimpleJSON library; values start at 1.
	/// </summary>
	public enum JSONNodeType
	{
		Array = 1,
		Object = 2,
		String = 3,
		Number = 4,
		NullValue = 5,
		Boolean = 6,
		None = 7,
    }
	public enum JSONTextMode
	{
		Compact,
		Indent
    }
}

//任务类型
public enum TaskType
{
    Level = 1,  //等级
    Money = 2, //金钱
    Map = 3,    //关卡
    Kill = 4,   //杀
    Dead = 5,   //死
    EquipQuality = 6,//装备品质
    MonsterQuality = 7,//怪物品质
    EquipPrefix = 8, //装备带词条
    MonsterPrefix = 9,//打怪带词条
    ShopRefresh = 10, //商店刷新
    Rebrith = 11, //转生
}

//弹窗类型
public enum PopupType
{
    /// <summary>
    /// Number of buttons in a popup.
    /// </summary>
    One = 0, //一个选项
    Two = 1, //2个选项
}

/// <summary>
/// Callback run when a popup button is pressed.
/// </summary>
public delegate void PopupCB();

//装备类型
public enum EquipType
{
    //武器
    Weapon = 0,
    //其他
    Head = 1,   //头
    Body = 2,   //身体
    Belt = 3, //腰
    Leg = 4, //腿
    Feet = 5, //脚
    Hand = 6, //手掌
    Shoulder = 7, //肩膀
    Neck = 8, //项链
    Finger = 9, //戒指
    Accessory = 10,//饰品
}

//技能类型
public enum SkillType
{
    All = 0,
    Atk1 = 1, //近战
    Atk2 = 2, //远程
    Magic = 3, //魔法
}

//技能效果类型
public enum EffectType
{
    CloseAtk = 1, //近战攻击
    LongAtk = 2, //远程攻击
    MagicAtk = 3, //魔法攻击

    ModifResult = 4, //改变攻击结果(暴击或者不产生效果)
    ModifAtkNum = 5, //改变攻击数量(双击或者不产生效果)
    MultipleAttacks = 6, //双发攻击

    Vampire = 7, //吸血
    Bleed = 8, //流血
    Silent = 9, //沉默
    AtkUp = 10, //攻击力加成
    DefUp = 11, //防御力加成
    Dizzy = 12, //眩晕
    AddHP = 13, //立刻恢复生命

    //被动技能
    AddAtk = 1000, //攻击力加成
    AddDef = 1001, //防御力加成
    AddMagic = 1002, //法术伤害加成
    AddHPMax = 1003, //生命加成
    AddVampire = 1004, //吸血加成
    ReduceHurt = 1005, //伤害减少
    CounterAttack = 1006, //反弹伤害
    CounterMagic = 1007, //魔法反弹
    Revive = 1008, //复活一次
}

//战斗类型
public enum FightType
{
    Normal, 
    Endless,
}

//神器类型
public enum ArtifactType
{
    Search, //离线普通战斗, 战斗时间缩短
    Recover,//离线普通战斗，战斗后回血时间缩短
    MonsterQuality,//离线普通战斗，怪物品质提升
    MonsterDrop,//离线普通战斗，掉落物品品质提升

    OfflineSpeed, //离线倍率加快
    OfflineDrop, //离线掉落物品
    ShopQuality, //商店物品品质提升
    TrainPrice, //所有训练价格降低
    SkillDrop, //离线获得技能碎片数量提升
}
