// The UI's jobs through the game's own joins: furniture opens its panel, the eat panel feeds the cat, the store's
// entries, purchases, ads, the tap scripts; then the rules: one furniture panel at a time, the UI flag, the hidden room.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

public class UiTests
{
    // The room n as a user reaches it (the map's changeScene), its furniture as the room prefab holds it.
    static void Room(int n)
    {
        Map_xinshoucun_Manager.instance.changeScene(n);
        Engine.Wait(1);
    }

    static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }

    static eatPanel Panel() { return uiManager.instance.curOPOBJ.GetComponent<eatPanel>(); }

    // What the three slots show: the icon's sprite name (item/<iconID>), "" for an empty slot.
    static string[] Shown(eatPanel p)
    {
        return p.itemTrans.Select(t => t.GetComponent<eatItem>().icon.gameObject.activeSelf ? t.GetComponent<eatItem>().icon.sprite.name : "").ToArray();
    }

    static int Count(Avatar a, int id)
    {
        var rows = a.localInventory["itemID", id.ToString()];
        return rows.Count == 0 ? 0 : rows[0].itemCount;
    }

    // The same machine started again: what the game saved is what it reads back.
    static Avatar Reload()
    {
        PlayerPrefs.SetInt("passNewPlayer", 1);
        PlayerPrefs.Save();
        World.Restart();
        return World.StartGame();
    }

    [Fact]
    public void FridgeOpensTheEatPanelWithTheFood_PagesByThree_EatingFeedsTheCatAndSavesTheCount()
    {
        World.Reset();
        Avatar a = World.StartGame();
        a.GetItenByID(10001, 2);
        a.GetItenByID(10002, 1);
        a.GetItenByID(10003, 1);
        a.GetItenByID(20001, 1);                                              // a potion stays out of the food table
        a.localInventory.Add(new itemData { itemID = 10009, iconID = "10009", itemType = E_itemType.食物, itemCount = 1 });
        a.eat = 50;
        Room(2);

        Engine.Tap(Engine.Find("冰箱/close"));
        Engine.Step(2);
        eatPanel p = Panel();
        Assert.Equal(E_itemType.食物, p.itemType);
        Assert.True(Engine.Find("冰箱/open").activeSelf && Engine.Find("冰箱/item").activeSelf);
        Assert.Contains(TalkingDataGA.Calls, c => c.Contains("打开冰箱"));
        Assert.Equal(new[] { "item/10001", "item/10002", "item/10003" }, Shown(p));
        Assert.True(p.leftBtn.gameObject.activeSelf && p.rightBtn.gameObject.activeSelf);
        Engine.Tap(p.rightBtn.gameObject);
        Assert.Equal(new[] { "item/10009", "item/10001", "item/10002" }, Shown(p));

        Engine.Tap(p.itemTrans[0].gameObject);                                // the last one: gone from the bag
        Assert.Equal(0, Count(a, 10009));
        Assert.False(p.rightBtn.gameObject.activeSelf);
        Assert.Equal(new[] { "item/10001", "item/10002", "item/10003" }, Shown(p));
        Engine.Tap(p.itemTrans[0].gameObject);                                // 小鱼干: 饱食值 +20
        Assert.Equal(70, a.eat);
        Assert.Equal("1", p.itemTrans[0].GetComponent<eatItem>().countText.text);

        Avatar again = Reload();
        Assert.Equal(1, Count(again, 10001));
        Assert.Equal(0, Count(again, 10009));
    }

    [Fact]
    public void MedicineCabinetIsRefusedDuringTheTutorial_AfterItOpensTheDrinkPanel()
    {
        World.Reset();
        World.StartGame();
        GameManager.GetInstance().isNewPlayerTip = true;
        Engine.Tap(Engine.Find("药柜/close"));
        Engine.Step(2);
        Assert.True(uiManager.instance.curOPOBJ == null);
        Assert.False(Engine.Find("药柜/open").activeSelf);

        GameManager.GetInstance().isNewPlayerTip = false;
        Engine.Tap(Engine.Find("药柜/close"));
        Engine.Step(2);
        Assert.Equal(E_itemType.药水, Panel().itemType);
        Assert.True(Engine.Find("药柜/open").activeSelf);
    }

    // The page the store shows: the active child of its pages.
    static string Page(GameObject store)
    {
        Transform pages = store.transform.Find("pages");
        return string.Join(",", Enumerable.Range(0, pages.childCount).Select(pages.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name));
    }

    static void Close(GameObject store)
    {
        Engine.Tap(store.transform.Find("closeBtn").gameObject);
        Engine.Step(2);
    }

    [Fact]
    public void EachStoreEntryOpensItsPage()
    {
        World.Reset();
        World.StartGame();
        GameManager gm = GameManager.GetInstance();
        Engine.Tap(Engine.Find("药店"));
        Assert.True(gm.storeOBJ == null);                                      // after the transition
        Engine.Wait(0.7f);
        Assert.Equal("drink", Page(gm.storeOBJ));
        Close(gm.storeOBJ);

        Engine.Tap(Engine.Find("Canvas/uiManager/storeBtn"));                 // the UI's store button: gold
        Engine.Wait(0.7f);
        Assert.Equal("gold", Page(gm.storeOBJGold));
        Close(gm.storeOBJGold);

        Room(4);
        Engine.Tap(Engine.Find("衣服店"));
        Assert.Equal("clothes", Page(gm.storeOBJ));
        Close(gm.storeOBJ);

        Room(2);                                                                 // an empty fridge: its store button
        Engine.Tap(Engine.Find("冰箱/close"));
        Engine.Step(2);
        Assert.True(Panel().goStore.gameObject.activeSelf);
        Engine.Tap(Panel().goStore.gameObject);
        Assert.Equal("eat", Page(gm.storeOBJ));
    }

    [Fact]
    public void APurchaseAnswersUnpaidAndGrantsNothing_APaidAnswerGrantsItsCoinsAndSavesThem()
    {
        World.Reset();
        Avatar a = World.StartGame();
        int coin = a.coin;
        GameManager.GetInstance().showStore(storeShowEnum.gold);
        Engine.Step(2);
        GameObject gold10 = GameManager.GetInstance().storeOBJGold.transform.Find("pages/gold/gold_10").gameObject;
        Assert.Equal("3 元", gold10.transform.Find("price").GetComponent<Text>().text);

        Engine.Tap(gold10);
        Assert.Contains("buyproduct", AndroidBridge.Calls.Last());
        Assert.Equal(coin, a.coin);
        try
        {
            AndroidBridge.AnswerPaid = true;
            Engine.Tap(gold10);
        }
        finally { AndroidBridge.AnswerPaid = false; }
        Assert.Equal(coin + 10, a.coin);
        Assert.Equal(coin + 10, Reload().coin);
    }

    [Fact]
    public void AnAdRewardWaitsForAReadyWatchedVideo()
    {
        World.Reset();
        Avatar a = World.StartGame();
        ADManager.MakeReady(false, false);
        Room(2);
        Engine.Tap(Engine.Find("微波炉/close"));
        Engine.Step();
        Engine.Tap(Engine.Find("微波炉/open"));
        Engine.Step(2);
        openWeiBoLuPanel panel = Find<openWeiBoLuPanel>();
        Engine.Tap(panel.getBtn.gameObject);                                  // no video ready: nothing
        Assert.Equal(0, Count(a, 10001));
        Assert.True(panel != null);

        ADManager.MakeReady(true, false);
        Engine.Tap(panel.getBtn.gameObject);
        Engine.Step();
        Assert.Equal(1, Count(a, 10001));
        Assert.True(panel == null);
        Assert.True(Engine.Find("微波炉/close").activeSelf);

                                                                                 // the eat panel's free button
        Engine.Tap(Engine.Find("冰箱/close"));
        Engine.Step(2);
        Engine.Tap(Panel().mianfeiBtn);
        Assert.Equal(1, Count(a, 10001));
        ADManager.MakeReady(true, false);
        Engine.Tap(Panel().mianfeiBtn);
        Assert.Equal(2, Count(a, 10001));
    }

    [Fact]
    public void TapScripts_Timed_Toggled_Dragged_PanelOpening()
    {
        World.Reset();
        Avatar a = World.StartGame();
        // timed: the camera's flash lasts 0.4 s, then the next photo and one exp
        Engine.Tap(Engine.Find("相机"));
        Assert.True(Engine.Find("相机/flash").activeSelf && Engine.Find("相机/p0").activeSelf);
        Engine.Wait(0.5f);
        Assert.False(Engine.Find("相机/flash").activeSelf);
        Assert.True(Engine.Find("相机/p1").activeSelf && !Engine.Find("相机/p0").activeSelf);

        // toggled: the lamp switches its light half a second after the tap, and back on the next tap
        Engine.Tap(Engine.Find("台灯"));
        Assert.False(Engine.Find("台灯/光").activeSelf);
        Engine.Wait(0.6f);
        Assert.True(Engine.Find("台灯/光").activeSelf);
        Engine.Tap(Engine.Find("台灯"));
        Engine.Wait(0.6f);
        Assert.False(Engine.Find("台灯/光").activeSelf);

        // dragged: the curtain follows the pointer down to its 2.16 limit and darkens the room
        float top = Engine.Find("窗帘/杆/布").transform.position.y;
        Engine.Drag(Engine.Find("窗帘"), Engine.Find("地面"));
        Engine.Wait(0.6f);
        Assert.Equal(top - 2.16f, Engine.Find("窗帘/杆/布").transform.position.y, 3);
        Assert.Equal(0.8f, Engine.Find("窗帘/暗").GetComponent<SpriteRenderer>().color.a, 3);

        // dragged: a piece of litter dropped on the bin, and a stain wiped, each clean once (干净值 +5)
        a.healthy = 50;
        Engine.Drag(Engine.Find("垃圾/纸团"), Engine.Find("垃圾桶"));
        Assert.False(Engine.Find("垃圾/纸团").activeSelf);
        Assert.Equal(55, a.healthy);
        Engine.Tap(Engine.Find("垃圾/污渍"));
        Assert.False(Engine.Find("垃圾/污渍").activeSelf);
        Assert.Equal(60, a.healthy);

        // panel-opening: the TV masks the room at once and opens its panel after 2 s
        Engine.Tap(Engine.Find("电视"));
        Assert.True(Engine.Find("电视/雪花").activeSelf && GameManager.isUIShow);
        Assert.Null(Find<tvMusicImage>());
        Engine.Wait(2.1f);
        Assert.NotNull(Find<tvMusicImage>());
        Assert.False(Engine.Find("电视/雪花").activeSelf);
    }

    [Fact]
    public void OneFurniturePanelAtATime_TheUiFlagAndTheHiddenRoomWhilePanelsAreOpen()
    {
        World.Reset();
        World.StartGame();
        Room(2);
        Engine.Tap(Engine.Find("冰箱/close"));
        Engine.Step(2);
        GameObject panel = uiManager.instance.curOPOBJ;
        Assert.True(GameManager.isUIShow);
        Engine.Tap(Engine.Find("微波炉/close"));                              // the flag stops room taps
        Assert.False(Engine.Find("微波炉/open").activeSelf);
        yaoGui.instance.openDo();                                                // and a second furniture panel is refused
        Assert.False(Engine.Find("药柜/open").activeSelf);

        Engine.Tap(panel);                                                       // a tap beside the table closes both
        Assert.True(Engine.Find("冰箱/close").activeSelf);
        Engine.Wait(0.6f);
        Assert.True(panel == null && uiManager.instance.curOPOBJ == null);
        Assert.False(GameManager.isUIShow);
        Engine.Tap(Engine.Find("微波炉/close"));
        Assert.True(Engine.Find("微波炉/open").activeSelf);

        GameObject room = Map_xinshoucun_Manager.instance.getCurScene().sceneOBJ;
        GameManager.GetInstance().showStore(storeShowEnum.eat);
        GameManager.GetInstance().showStore(storeShowEnum.gold);
        Engine.Step(2);
        Assert.False(room.activeSelf);
        Close(GameManager.GetInstance().storeOBJ);
        Assert.False(room.activeSelf);
        Assert.True(GameManager.isUIShow);
        Close(GameManager.GetInstance().storeOBJGold);
        Assert.True(room.activeSelf);
        Assert.False(GameManager.isUIShow);
    }
}
