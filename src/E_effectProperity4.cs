/// <summary>
/// 物品效果4 作用的猫咪属性，数值即 Data/itemData 表的 effectProperity4
/// </summary>
public enum E_effectProperity4
{
    无 = 0,
    饱食值 = 1,   // eat
    干净值 = 2,   // healthy
    睡眠值 = 3,   // sleep
    开心值 = 4,   // happy
    如厕值 = 5,   // shit
}
