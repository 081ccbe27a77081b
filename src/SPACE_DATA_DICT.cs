/*
 * Serializable record of one map's name and spawn position.
 */
using System;
using UnityEngine;

// 地图信息
[Serializable]
public class SPACE_DATA_DICT
{
    public string spaceName;
    public Vector3 spawnPos;
}
