/*
 * Holds one skill effect: its EffectType, cast from the numeric id, and two integer values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class EffectBase
{
    public EffectType mType;
    public ObscuredInt mX;
    public ObscuredInt mY;

    public EffectBase(int id, int x, int y)
    {
        mType = (EffectType)id;
        mX = x;
        mY = y;
    }
}
