/// <summary>
/// 加属性的事件，数值即 Data/Event 表的 事件id
/// </summary>
public enum eventname
{
    拾取物品_金币 = 1,
    点击电视 = 2,
    操作窗户 = 3,
    点击转盘 = 4,
    点击鱼缸 = 5,
    操作相机 = 6,
    点台灯 = 7,
    点击角色互动 = 8,
    清理垃圾一次 = 9,
}
