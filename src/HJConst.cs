/*
 * Holds game-wide tuning constants: caps on monsters, worn equipment, skill slots, inventory and
 * shop size, level-up point grants, and the per-training increments and caps that TrainInfo and
 * TrainLayer index by training id.
 */
using UnityEngine;


public class HJConst
{
    public const int MaxMonster = 5;
    public const int MaxFightTimeLine = 90000;
    public const int MaxWearEquip = 11;
    public const int MaxWearMainSkill = 4;
    public const int MaxWearViceSkill = 4;
    public const int MaxEquip = 100;
    public const int MaxShopEquip = 8;
    public const int LevelUpPoint = 10;//1级升级点数
    public const int Level100UpPoint = 25;//达到100级后升级点
    public const int ResetCost = 100;
    public const int AchievementValue = 1;//成就加成
    //训练
    public static readonly int[] TrainValues = new int[]
    {
        1, 4, 1,        //攻击，生命，防御
        1, 1, 1, 1,     //暴击，经验，金钱，商店
    };
    /// <summary>
    /// Indexed like TrainValues; TrainInfo.Train and TrainLayer.OnceTrain stop raising a training
    /// once its level reaches a nonzero cap here.
    /// </summary>
    public static readonly int[] TrainMax = new int[]
    {
        0, 0, 0, 0, 0, 0,
        50,//商店
    };//训练最大等级，0为不限
}
