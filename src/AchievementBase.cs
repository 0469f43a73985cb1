/*
 * Holds one achievement row: name, description, task type and its integer parameter.
 */
using UnityEngine;

public class AchievementBase
{
    public string mName;
    public string mDesc;
    public TaskType mTaskType;
    public int mParm;
}
