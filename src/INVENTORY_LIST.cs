/*
 * Serializable wrapper holding ITEM_DICT item records in a values list.
 */
using System;
using System.Collections.Generic;

// 背包列表
[Serializable]
public class INVENTORY_LIST
{
    public List<ITEM_DICT> values;
}
