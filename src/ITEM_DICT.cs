/*
 * Serializable item record holding an item id and how many are held.
 */
using System;

// 道具信息
[Serializable]
public class ITEM_DICT
{
    public int itemID;
    public int itemCount;
}
