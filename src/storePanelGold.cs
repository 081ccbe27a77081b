/*
 * Paid-currency store. Each product button's name is its product id, which is used for both the
 * price text from payManager and the purchase call. setCurSele only switches the visible page.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 金币商店面板：每个商品按钮以商品ID命名，点击购买，价格从支付取
/// </summary>
public class storePanelGold : uiPanelBase
{
    //所有页
    public Transform pages;
    //商品按钮
    public Transform[] products;
    //关闭按钮
    public Transform closeBtn;

    public override void Start()
    {
        base.Start();
        EventInterface.AddOnEvent(closeBtn, (tr) => { Destroy(gameObject); });
        foreach (var product in products)
        {
            // Each product needs a child named price with a Text.
            product.Find("price").GetComponent<Text>().text = GameManager.GetInstance().payManager.GetPrice(product.name);
            EventInterface.AddOnEvent(product, buy);
        }
    }

    /// <summary>
    /// 显示某一页
    /// </summary>
    public void setCurSele(storeShowEnum e)
    {
        foreach (Transform page in pages)
        {
            page.gameObject.SetActive(page.name == e.ToString());
        }
    }

    /// <summary>
    /// 购买商品
    /// </summary>
    void buy(Transform tr)
    {
        audioManager.GetInstance().PlayButtonClick();
        // Hands the button's name to payManager as the product id; any result of the purchase is
        // handled there.
        GameManager.GetInstance().payManager.Buyproduct(tr.name);
    }
}
