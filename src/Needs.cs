/// <summary>
/// 猫咪的需求（顺序即优先顺序）
/// </summary>
public enum Needs
{
    无,
    饥饿,
    要拉屎,
    洗澡,
    睡觉,
    玩游戏,
}
