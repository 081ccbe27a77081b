/*
 * Panel that shows an item's icon, loaded from Resources under item/<id>, and destroys its own
 * GameObject when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得新物品的提示面板，点击关闭
/// </summary>
public class GetNewItemPanel : uiPanelBase
{
    //物品图标
    public Image icon;

    public override void Start()
    {
        base.Start();
        EventInterface.AddOnEvent(transform, (tr) => { Destroy(gameObject); });
    }

    /// <summary>
    /// 显示获得的物品
    /// </summary>
    public void show(string itemID, int itemType)
    {
        // Resources.Load returns null when no sprite exists at that path.
        icon.sprite = Resources.Load<Sprite>("item/" + itemID);
    }
}
