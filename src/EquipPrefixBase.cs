/*
 * One equipment prefix row: id, name, draw weight and two integer values from the CSV.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class EquipPrefixBase
{
    public int mID;
    public string mName;
    public ObscuredInt mChance;
    public ObscuredInt mMain;
    public ObscuredInt mVice;
}
