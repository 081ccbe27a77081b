/// <summary>
/// 猫咪的子状态
/// </summary>
public enum SubState
{
    无,
    吃饭,
}
