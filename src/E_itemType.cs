/// <summary>
/// 物品类型，数值即 Data/itemData 表的 itemType
/// </summary>
public enum E_itemType
{
    无 = 0,
    食物 = 1,
    药水 = 2,
}
