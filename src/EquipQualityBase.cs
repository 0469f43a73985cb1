/*
 * One equipment quality row: id, draw weight and two integer values from the CSV.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class EquipQualityBase
{
    public int mID;
    public ObscuredInt mChance;
    public ObscuredInt mMain;
    public ObscuredInt mVice;
}
