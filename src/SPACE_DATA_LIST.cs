/*
 * Serializable wrapper holding SPACE_DATA_DICT records in values.
 */
using System;
using System.Collections.Generic;

// 地图列表
[Serializable]
public class SPACE_DATA_LIST
{
    public List<SPACE_DATA_DICT> values;
}
