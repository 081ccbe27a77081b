/*
 * Fridge door. Opening is refused while uiManager already holds an operation object. Otherwise it
 * runs the base open, shows the eating panel and refreshes the food item. It also fires the event
 * hooks and shows an interstitial ad if one is ready. instance holds the last fridge whose Start
 * ran, so other scripts can open it.
 */
using UnityEngine;
using UnityEngine.UI;

public class bingxiang : guiziContrl
{
    public Transform item;

    public static bingxiang instance;

    public override void Start()
    {
        base.Start();
        instance = this;
    }

    public override void openDo()
    {
        if (uiManager.instance.curOPOBJ != null)
        {
            return;
        }
        base.openDo();

        uiManager.instance.showEatPanel(this);
        init();
        EventConfig.fireOut(MEvent.打开冰箱);
        TDGManager.GetInstance().AddEvent("打开冰箱");
        if (GetInstance<ADManager>.Instance().InterstitialReady())
        {
            GetInstance<ADManager>.Instance().showInter();
        }
    }


    public override void closeDo()
    {
        base.closeDo();
        
        GameManager.GetInstance().heidOPPanel();

    }

    /// <summary>
    /// 初始化显示
    /// </summary>
    public override void init()
    {
        base.init();


        // 如果有食物就显示食物   没有食物就不显示
        if (((Avatar)GameManager.entityManager.Player).localInventory["itemType", E_itemType.食物.ToString()].Count > 0)
        {
            // Reached when the player's inventory lookup for food-type items returns at least one
            // entry.
            item.gameObject.SetActive(true);
        }else
        {
            item.gameObject.SetActive(false);
        }
    }

}
