/*
 * Same unlock dialog, filled from a decorateitemData row instead of itemData.
 */
using System;

/// <summary>
/// 解锁装饰品面板：显示商品，确定后回调
/// </summary>
public class UnLockdecorateItemPanel : UnLockItemPanel
{
    public void setCurSele(decorateitemData item, Action action)
    {
        show(item.iconID, item.itemName, action);
    }
}
