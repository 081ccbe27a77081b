using System;

// 存档的道具：道具id和数量 (types 里的 ITEM 类型，字段来自 Data/itemData 的 SAVE 列)
[Serializable]
public class ITEM
{
    public int itemID;
    public int itemCount;
}
