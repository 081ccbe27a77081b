// The store's job through the game's own joins: the fridge's store button opens the eat page listing the table's
// foods; OK on an entry buys one for its coins and the fridge then offers it. Then the rules of a purchase.
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

public class StoreTests
{
    // The kitchen (room 2) with its fridge, reached by the map's button.
    static void Kitchen()
    {
        Engine.Tap(Engine.Find("Canvas/ui_right/map/2"));
        Engine.Wait(1);
    }

    static void Tap(string path) { Engine.Tap(Engine.Find(path)); Engine.Step(2); }

    static int Count(Avatar a, int id)
    {
        var rows = a.localInventory["itemID", id.ToString()];
        return rows.Count == 0 ? 0 : rows[0].itemCount;
    }

    const string Eat = "Canvas/uiManager/storePanel(Clone)/pages/eat/";

    [Fact]
    public void FromAnEmptyFridgeTheStoreSellsAFood_TheFridgeThenOffersItToEat()
    {
        World.Reset();
        Avatar a = World.StartGame();
        Kitchen();
        Tap("冰箱/close");
        Tap("Canvas/uiManager/eatPanel(Clone)/table/goStore");
        Assert.Equal(3, Engine.Find("Canvas/uiManager/storePanel(Clone)/pages/eat").transform.childCount);
        Assert.Equal("30", Engine.Find(Eat + "10002/price").GetComponent<Text>().text);

        Tap(Eat + "10002");
        Assert.Equal("猫粮", Engine.Find("Canvas/uiManager/UnLockItemPanel(Clone)/name").GetComponent<Text>().text);
        Tap("Canvas/uiManager/UnLockItemPanel(Clone)/okBtn");
        Assert.Equal(70, a.coin);
        Tap("Canvas/uiManager/storePanel(Clone)/closeBtn");
        Tap("Canvas/uiManager/eatPanel(Clone)");
        Engine.Wait(1f);

        PlayerPrefs.SetInt("passNewPlayer", 1);                                // the same machine started again
        PlayerPrefs.Save();
        World.Restart();
        a = World.StartGame();
        Assert.Equal(70, a.coin);
        Kitchen();
        a.eat = 50;
        Tap("冰箱/close");
        Assert.True(Engine.Find("冰箱/item").activeSelf);
        Tap("Canvas/uiManager/eatPanel(Clone)/table/item0");                  // 猫粮: 饱食值 +30
        Assert.Equal(80, a.eat);
        Assert.Equal(0, Count(a, 10002));
    }

    [Fact]
    public void TooFewCoinsOrTooLowALevelBuyNothing()
    {
        World.Reset();
        Avatar a = World.StartGame();
        GameManager.GetInstance().showStore(storeShowEnum.eat);
        Engine.Step(2);
        Tap(Eat + "10003");                                                    // 牛奶 needs level 2
        Tap("Canvas/uiManager/UnLockItemPanel(Clone)/okBtn");
        Assert.Equal(100, a.coin);
        Assert.Equal(0, Count(a, 10003));

        a.coin = 5;
        Tap(Eat + "10001");                                                    // 小鱼干 costs 10
        Tap("Canvas/uiManager/UnLockItemPanel(Clone)/okBtn");
        Assert.Equal(5, a.coin);
        Assert.Equal(0, Count(a, 10001));
    }
}
