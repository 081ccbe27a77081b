/*
 * Store panel. setCurSele stores a close callback and shows only the child of pages named like the
 * chosen storeShowEnum. It then rebuilds that page from the item table: 食物 for eat, 药水 for drink,
 * and anything with an equip slot for clothes. Close destroys the panel and then runs the stored
 * callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 商店面板（食物、药水、衣服），每页是pages下与storeShowEnum同名的子物体
/// </summary>
public class storePanel : uiPanelBase
{
    //所有页
    public Transform pages;
    //关闭按钮
    public Transform closeBtn;
    //关闭时回调
    Action closeAction;

    public override void Start()
    {
        base.Start();
        EventInterface.AddOnEvent(closeBtn, close);
    }

    /// <summary>
    /// 显示某一页
    /// </summary>
    public void setCurSele(storeShowEnum e, Action action)
    {
        closeAction = action;
        foreach (Transform page in pages)
        {
            // Page names must match the enum names exactly, for example eat or clothes.
            page.gameObject.SetActive(page.name == e.ToString());
        }
        showItems(pages.Find(e.ToString()), e);
    }

    /// <summary>
    /// 按道具表列出这一页种类的商品（食物、药水、有装备位置的衣服）
    /// </summary>
    void showItems(Transform page, storeShowEnum e)
    {
        // Removes entries from an earlier visit so items are not listed twice; Unity's Destroy
        // takes effect after the frame, so the loop over children is not disturbed.
        foreach (Transform old in page)
        {
            Destroy(old.gameObject);
        }
        readItemData.createData();
        for (int i = 0; i < readItemData.itemDataList.Count; i++)
        {
            itemData item = readItemData.itemDataList[i];
            // The gold tab matches none of these tests, so its page stays empty here.
            if ((e == storeShowEnum.eat && item.itemType == E_itemType.食物)
                || (e == storeShowEnum.drink && item.itemType == E_itemType.药水)
                || (e == storeShowEnum.clothes && item.equipPos != E_equipPos.无))
            {
                // Each entry is created from the "panel/storeItem" prefab and filled by its
                // storeItem.
                Util.Load("panel/storeItem", page).GetComponent<storeItem>().setItem(item);
            }
        }
    }

    void close(Transform tr)
    {
        Destroy(gameObject);
        // The panel is destroyed before the callback runs.
        closeAction?.Invoke();
    }
}
