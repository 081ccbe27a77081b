// The tutorial as the main scene holds it: a new player plays it from the start button to its end with taps and
// drags on the shipped rooms, and the save it leaves lasts a restart.
using System;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// The whole tutorial runs as one test, because each step opens only after the step before it.
/// </summary>
public class TutorialTests
{
    static GameObject Find(string path) => Engine.Find(path);
    /// <summary>
    /// Step looks up a tutorial step by its name under Canvas/newPlayerUI.
    /// </summary>
    static GameObject Step(string name) => Find("Canvas/newPlayerUI/" + name);

    // What the player does opens the next step, and the step before it has closed itself.
    static void Next(string from, string to, Action act, float wait = 1)
    {
        act();
        Engine.Wait(wait);
        Assert.False(Step(from).activeSelf, from);
        Assert.True(Step(to).activeSelf, to);
    }

    [Fact]
    public void ANewPlayerPlaysTheTutorialToItsEndAndTheSaveLastsARestart()
    {
        World.Reset();
        Avatar avatar = World.StartGame();
        GameObject cat = avatar.OBJ;
        Assert.True(GameManager.GetInstance().isNewPlayerTip);
        Assert.False(Find("Canvas/uiManager/levelBtn").activeSelf);

        Next("1_开始", "2_想拉屎", () => Engine.Tap(Step("1_开始/确定")));
        Assert.Equal(10, avatar.shit);
        Next("2_想拉屎", "3_拉屎中", () => Engine.Drag(cat, Find("马桶/PlayerRoot")));
        // The action is empty and 13 seconds pass, so this step is expected to move on by time
        // alone.
        Next("3_拉屎中", "4_冲马桶", () => { }, 13);
        Next("4_冲马桶", "5_洗澡", () => Engine.Tap(Find("抽水")));
        Next("5_洗澡", "6_擦肥皂", () => Engine.Drag(cat, Find("浴缸/PlayerRoot")));
        // Nine drags of the soap onto the bath are expected to finish the step.
        Next("6_擦肥皂", "7_出浴缸", () => { for (int i = 0; i < 9; i++) Engine.Drag(Find("肥皂"), Find("浴缸/出肥皂泡的地方")); });
        Next("7_出浴缸", "8_升级", () => Engine.Drag(cat, Find("1(Clone)/地面")));
        Assert.Equal(2, avatar.level);
        Engine.Tap(Find("Canvas/uiManager/levelUpShowPanel(Clone)"));
        Engine.Tap(Find("Canvas/uiManager/GetNewItemPanel(Clone)"));
        Next("8_升级", "9_饿了", () => Engine.Tap(Step("8_升级")));
        // No action is taken. After three seconds the cat is expected to be in the kitchen by
        // itself.
        Next("9_饿了", "10_去厨房", () => { }, 3);
        Assert.Equal(2, avatar.Cur_scene);
        Next("10_去厨房", "11_吃饭", () => Engine.Tap(Find("冰箱/close")));
        Engine.Tap(Find("Canvas/uiManager/eatPanel(Clone)/table/item0"));
        Assert.Equal(69, avatar.eat);
        Next("11_吃饭", "12_去卧室", () => Engine.Tap(Step("11_吃饭")));
        // The next step checked after 12_去卧室 is 15_睡觉.
        Next("12_去卧室", "15_睡觉", () => Engine.Tap(Find("Canvas/ui_right/map/4")));
        Engine.Drag(cat, Find("床/PlayerRoot"));
        Engine.Tap(Step("15_睡觉"));
        Engine.Wait(1);
        Assert.False(Find("Canvas/newPlayerUI").activeSelf);
        Assert.True(Find("Canvas/uiManager/levelBtn").activeSelf);
        Assert.True(GameManager.GetInstance().canMoveCat);
        Engine.Drag(cat, Find("4(Clone)/地面"));

        World.Restart();
        avatar = World.StartGame();
        // The tuple compares level, exp, coins and inventory count in one assertion.
        Assert.Equal((2, 20, 100, 2), (avatar.level, avatar.exp, avatar.coin, avatar.localInventory.Count));
        Assert.False(Find("Canvas/newPlayerUI").activeSelf);
        Assert.False(GameManager.GetInstance().isNewPlayerTip);
    }
}
