/// <summary>
/// 商店显示的页签
/// </summary>
public enum storeShowEnum
{
    gold,
    eat,
    drink,
    clothes,
}
