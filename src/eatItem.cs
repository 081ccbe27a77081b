/*
 * One slot of the feeding table. setItem shows an itemData with its count and hides the shop
 * button; initItem empties the slot. A click on a filled slot applies the item's four effect/value
 * pairs to the player avatar, takes one from the count, drops the item from the inventory at zero,
 * saves, plays the eating animation and has eatPanel rebuild the table.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 餐桌上的一格物品，点击后喂猫
/// </summary>
public class eatItem : MonoBehaviour
{
    //物品图标
    public Image icon;
    //物品数量
    public Text countText;
    //去商店按钮
    public Transform shopBtn;
    //当前显示的物品
    itemData item;

    void Start()
    {
        EventInterface.AddOnEvent(transform, Click);
        // The shop button routes to eatPanel's store. setItem hides it, and initItem leaves it as
        // it is.
        EventInterface.AddOnEvent(shopBtn, (tr) => { eatPanel.instance.showStore(); });
    }

    /// <summary>
    /// 显示一个物品
    /// </summary>
    public void setItem(itemData data)
    {
        item = data;
        icon.sprite = Resources.Load<Sprite>("item/" + data.iconID);
        icon.gameObject.SetActive(true);
        countText.text = data.itemCount.ToString();
        shopBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 清空格子
    /// </summary>
    public void initItem()
    {
        item = null;
        icon.gameObject.SetActive(false);
        // Only the icon and count are cleared; the slot stays clickable but does nothing until
        // setItem.
        countText.text = string.Empty;
    }

    /// <summary>
    /// 隐藏去商店按钮
    /// </summary>
    public void heidShpoBtn()
    {
        shopBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击物品喂猫：按物品效果加属性，数量减一并保存，播放吃的动画
    /// </summary>
    void Click(Transform tr)
    {
        if (item == null)
        {
            return;
        }
        Avatar avatar = (Avatar)GameManager.entityManager.Player;
        // Each pair is matched by the effect's text name, so a pair whose name is not one of the
        // five cases adds nothing. An item with 饱食值 20 in slot 1 and other names elsewhere only
        // raises eat by 20.
        addProperity(avatar, item.effectProperity1.ToString(), item.effectProperityValue1);
        addProperity(avatar, item.effectProperity2.ToString(), item.effectProperityValue2);
        addProperity(avatar, item.effectProperity3.ToString(), item.effectProperityValue3);
        addProperity(avatar, item.effectProperity4.ToString(), item.effectProperityValue4);

        // With itemCount 1 this reaches 0, and the item is removed from localInventory before the
        // save.
        item.itemCount -= 1;
        //吃完了就从背包移除
        if (item.itemCount <= 0)
        {
            avatar.localInventory.Remove(item);
        }
        avatar.writeToDB();

        // Runs before initTable, so the animation uses this slot's icon transform and sprite as
        // they are before the table is refreshed.
        eatPanel.instance.showEatAnim(icon.transform, icon.sprite);
        //刷新餐桌
        eatPanel.instance.initTable();
    }

    /// <summary>
    /// 按效果名字加猫咪属性
    /// </summary>
    void addProperity(Avatar avatar, string properity, int value)
    {
        // Values are added without limit, so stats can go past catProperity.maxValue.
        switch (properity)
        {
            case "饱食值":
                avatar.eat += value;
                break;
            case "干净值":
                avatar.healthy += value;
                break;
            case "睡眠值":
                avatar.sleep += value;
                break;
            case "开心值":
                avatar.happy += value;
                break;
            case "如厕值":
                avatar.shit += value;
                break;
        }
    }
}
