/// <summary>
/// 监控事件（EventConfig 以 "EventConfig_" + 名称 派发）
/// </summary>
public enum MEvent
{
    上马桶,
    冲马桶,
    到卧室,
    到厨房,
    到娱乐室,
    打开冰箱,
}
