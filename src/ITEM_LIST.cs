/*
 * Serializable list of ITEM entries, stored as JSON in Avatar's save row.
 */
using System;
using System.Collections.Generic;

// 道具列表 (背包的存档格式)
[Serializable]
public class ITEM_LIST
{
    public List<ITEM> values;
}
