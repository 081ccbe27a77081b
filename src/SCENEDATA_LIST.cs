/*
 * Serializable wrapper holding SCENEDATA_DICT records in values.
 */
using System;
using System.Collections.Generic;

// 场景列表
[Serializable]
public class SCENEDATA_LIST
{
    public List<SCENEDATA_DICT> values;
}
