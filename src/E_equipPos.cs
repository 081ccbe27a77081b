/// <summary>
/// 装备位置，数值即 Data/itemData 表的 equipPos（食物和药水不装备）
/// </summary>
public enum E_equipPos
{
    无 = 0,
}
