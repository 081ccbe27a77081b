/// <summary>
/// 猫咪的主状态
/// </summary>
public enum MainState
{
    //待机
    Idel,
    //跑动
    Run,
    //被提起
    UP,
    //在家具上操作中
    OP,
}
