using UnityEngine;

//生成随机数
public static class HJRandom
{
    /// <summary>
    /// Seeded from the current millisecond, so only 1000 distinct start sequences exist; Set
    /// replaces it for a repeatable sequence.
    /// </summary>
    static System.Random mRandom = new System.Random(System.DateTime.Now.Millisecond);
    public static void Set(int seed)
    {
        mRandom = new System.Random(seed);
    }
    /// <summary>
    /// 生成[0, num)之间的随机数
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static int Get(int num)
    {
        return mRandom.Next(num);
    }

    /// <summary>
    /// 生成[min, max]之间的随机数
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static int Get(int min, int max)
    {
        // Next excludes its upper bound, so max + 1 makes max itself reachable; max equal to
        // int.MaxValue would overflow.
        return mRandom.Next(min, max + 1);
    }
}  
