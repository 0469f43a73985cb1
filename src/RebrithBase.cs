/*
 * One Rebrith row: a description plus the map, point and artifact integers from the CSV.
 */
using UnityEngine;

public class RebrithBase
{
    public string mDesc;
    public int mMap;
    public int mPoint;
    public int mArtifact;
}
