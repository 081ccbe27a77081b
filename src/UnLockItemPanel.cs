/*
 * Unlock dialog: show sets the icon from "item/" plus iconID and the name text, then wires the
 * buttons. OK destroys the dialog and then invokes the action if there is one. Close only destroys
 * it. setCurSele is the entry for itemData rows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 解锁商品面板：显示商品，确定后回调
/// </summary>
public class UnLockItemPanel : uiPanelBase
{
    //商品图标
    public Image icon;
    //商品名字
    public Text nameText;
    //确定按钮
    public Transform okBtn;
    //关闭按钮
    public Transform closeBtn;

    public void setCurSele(itemData item, Action action)
    {
        show(item.iconID, item.itemName, action);
    }

    /// <summary>
    /// Protected so subclasses can feed fields from other data types into the same dialog.
    /// </summary>
    protected void show(string iconID, string itemName, Action action)
    {
        icon.sprite = Resources.Load<Sprite>("item/" + iconID);
        nameText.text = itemName;
        EventInterface.AddOnEvent(okBtn, (tr) =>
        {
            Destroy(gameObject);
            // A null action is allowed; OK then just closes the dialog.
            action?.Invoke();
        });
        EventInterface.AddOnEvent(closeBtn, (tr) => { Destroy(gameObject); });
    }
}
