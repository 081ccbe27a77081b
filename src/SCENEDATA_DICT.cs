/*
 * Serializable record of one scene's id and its light flag.
 */
using System;

// 场景信息
[Serializable]
public class SCENEDATA_DICT
{
    public int sceneID;
    public bool light;
}
