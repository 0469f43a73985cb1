/*
 * One artifact at one level, as read from a CSV row; level and parameter are ObscuredInt fields
 * filled through implicit conversion from the int arguments.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ArtifactBase
{
    public ArtifactType mID;
    public ObscuredInt mLevel;

    public string mName;
    public string mDesc;
    public ObscuredInt mParm;

    public ArtifactBase(ArtifactType id, int level, string name, string desc, int parm)
    {
        mID = id;
        mLevel = level;
        mName = name;
        mDesc = desc;
        mParm = parm;
    }
}
