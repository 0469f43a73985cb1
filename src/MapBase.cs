/*
 * One map: its name, its monster ids, and its boss ids grouped into lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapBase
{
    public string mName;
    public List<int> mMonsterIDs = new List<int>();
    public List<List<int>> mBossIDs = new List<List<int>>();
}
