/*
 * One shop entry. setItem shows an itemData and names the GameObject after its itemID. A click
 * opens GameManager's unlock dialog with buy as the confirm action. buy checks price, level and
 * coins before it charges, adds the item and saves.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店里的一个商品：图标、名字、金币价格，点击显示解锁商品面板，确定后购买一个
/// </summary>
public class storeItem : MonoBehaviour
{
    //商品图标
    public Image icon;
    //商品名字
    public Text nameText;
    //金币价格
    public Text priceText;
    //当前显示的商品
    itemData item;

    void Start()
    {
        // The lambda reads item at click time, so it uses whichever item setItem last set.
        EventInterface.AddOnEvent(transform, (tr) => { GameManager.GetInstance().showUnLockItemPanel(item, buy); });
    }

    /// <summary>
    /// 显示一个商品（以商品ID命名），没有金币价格的不显示价格
    /// </summary>
    public void setItem(itemData data)
    {
        item = data;
        // This is the GameObject's name, not the item name shown in nameText.
        name = data.itemID.ToString();
        icon.sprite = Resources.Load<Sprite>("item/" + data.iconID);
        nameText.text = data.itemName;
        priceText.text = data.GoldPrice > 0 ? data.GoldPrice.ToString() : string.Empty;
    }

    /// <summary>
    /// 购买一个：没有金币价格、等级不够或金币不够都不卖；否则扣金币、放进背包并存档
    /// </summary>
    void buy()
    {
        Avatar avatar = (Avatar)GameManager.entityManager.Player;
        // With coin 50, GoldPrice 30 and a high enough level, the purchase goes ahead; with coin
        // 20 it stops here and nothing changes.
        if (item.GoldPrice <= 0 || item.useLevelLimitLow > avatar.level || avatar.coin < item.GoldPrice)
        {
            return;
        }
        // Coins are taken before the item is added, and both are saved together by writeToDB.
        avatar.coin -= item.GoldPrice;
        avatar.GetItenByID(item.itemID, 1);
        avatar.writeToDB();
    }
}
