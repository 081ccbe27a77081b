// The cat: its needs and bubble, the toilet, the bath, walking, being lifted and scared, the tutorial steps.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

public class CatTests
{
    /// <summary>
    /// These three are set by StartGame and read by the helpers and tests below. They are static,
    /// so every test here calls StartGame before touching them.
    /// </summary>
    static Avatar avatar;
    static GameObject cat;
    static AI ai;

    /// <summary>
    /// Resets the host world, sets the pref and only then starts a game. Cat and ai are read off
    /// the new avatar's object, so they always belong to the current game.
    /// </summary>
    static void StartGame()
    {
        World.Reset();
        PlayerPrefs.SetInt("passNewPlayer", 1);        // an old player: the tutorial is over, the bubble answers taps
        avatar = World.StartGame();
        cat = avatar.OBJ;
        ai = cat.GetComponent<AI>();
    }

    /// <summary>
    /// Applies each host command line in order, then runs one Engine.Step. Lines that build and
    /// wire one object can go in one call, as in the toilet and tutorial tests, where later "set"
    /// lines name objects added by earlier ones.
    /// </summary>
    static void Add(params string[] lines)
    {
        foreach (string line in lines) Engine.Apply(null, line);
        Engine.Step();
    }

    /// <summary>
    /// Writes all five stats straight onto the avatar in the order eat, shit, healthy, sleep,
    /// happy. Needs and the bubble follow only after the next steps. For example, Stats(100, 10,
    /// 100, 100, 100) gives the toilet need.
    /// </summary>
    static void Stats(int eat, int shit, int healthy, int sleep, int happy)
    {
        avatar.eat = eat; avatar.shit = shit; avatar.healthy = healthy; avatar.sleep = sleep; avatar.happy = happy;
    }

    /// <summary>
    /// Looked up again on each call, because tests change the scene and each scene object has its
    /// own 地面 child to tap or drop the cat on.
    /// </summary>
    static GameObject Ground() => Map_xinshoucun_Manager.instance.getCurScene().sceneOBJ.transform.Find("地面").gameObject;
    static GameObject Bubble() => Engine.Find("Canvas/catUI/wantDoSomthing/root");
    static string Anim() => cat.GetComponent<AnimationCtrl>().getCurPlayName();

    [Fact]
    public void LowStatShowsItsNeedAndTheBubbleTapGoesToTheKitchenAndOpensTheFridge()
    {
        StartGame();
        Add("add 饿 让猫变饥饿");
        Engine.Step(2);

        // After the hunger command and two more steps, hunger is the only need. The bubble shows
        // it with the same sprite as the 饥饿 icon, and the cat idles hungry.
        Assert.Equal(new List<Needs> { Needs.饥饿 }, ai.allNeeds);
        Assert.True(Bubble().activeSelf);
        Assert.Equal(Needs.饥饿, wantDoSomthing.instance.state);
        Assert.Same(Engine.Find("Canvas/catUI/wantDoSomthing/iconImage/饥饿").GetComponent<Image>().sprite, wantDoSomthing.instance.showOP.sprite);
        Assert.Equal("待机饿", Anim());

        // A tap on the hunger bubble moves to scene 2 within a second and opens the fridge.
        Engine.Tap(Bubble());
        Engine.Wait(1);
        Assert.Equal(2, avatar.Cur_scene);
        Assert.True(Engine.Find("冰箱/open").activeSelf);
    }

    [Fact]
    public void SleepAndPlayBubblesGoToTheBedroomAndTheMiniGames()
    {
        StartGame();
        // Sleep 10 with the rest full makes sleep the need, and its bubble leads to scene 4. Happy
        // 10 then turns the bubble to play after Engine.Wait(9). The first tap goes to scene 3,
        // and a second tap there makes the mini game panel clone.
        Stats(100, 100, 100, 10, 100);
        Engine.Step(2);
        Engine.Tap(Bubble());
        Engine.Wait(1);
        Assert.Equal(4, avatar.Cur_scene);

        Stats(100, 100, 100, 100, 10);
        Engine.Wait(9);
        Assert.Equal(Needs.玩游戏, wantDoSomthing.instance.state);
        Engine.Tap(Bubble());
        Engine.Wait(1);
        Assert.Equal(3, avatar.Cur_scene);
        Engine.Tap(Bubble());
        Engine.Step(2);
        Assert.NotNull(Engine.Find("MiNiGamePanel(Clone)"));
    }

    [Fact]
    public void TheToiletRunsToDoShitOverAndTheFlushClearsTheSmell()
    {
        StartGame();
        GameObject seat = Engine.Find("马桶/PlayerRoot");
        // The monitor listens for the 上马桶 event. When it fires, it shows the hidden 提示/上马桶了 and
        // hides 提示/拉屎, which is checked once the cat sits.
        Add("add 提示/上马桶了", "set 提示/上马桶了 GameObject.active false",
            "add 提示/拉屎", "add 监控 监控打开", "set 监控 监控打开.mEvent 上马桶",
            "set 监控 监控打开.overOpens @/提示/上马桶了", "set 监控 监控打开.overCloses @/提示/拉屎");
        Add("add 想拉 让猫想拉屎");
        Engine.Step(2);
        Assert.True(ai.isCurNeed(Needs.要拉屎));
        int lashi = 0;
        // Counts LashiCB calls. After the full stay on the toilet the test expects exactly one.
        cat.GetComponent<OPContral>().LashiCB += () => lashi++;

        // Dropping the cat on the seat starts the 拉屎 operation with one of three animations and
        // hides the bubble.
        Engine.Drag(cat, seat);
        Engine.Step(2);
        Assert.Equal(MainState.OP, ai.mainState);
        Assert.Equal(OPName.拉屎, ai.curOPName);
        Assert.Contains(Anim(), new[] { "lashi", "lashi2", "saniao" });
        Assert.False(Bubble().activeSelf);
        Assert.True(Engine.Find("提示/上马桶了").activeSelf);

        // Thirteen seconds on the seat bring shit to 100 and return the cat to idle under the
        // scene object. The used toilet stays marked by 马桶/shouqi until 抽水 is tapped.
        Engine.Wait(13);
        Assert.Equal(100, avatar.shit);
        Assert.Equal(1, lashi);
        Assert.Equal(MainState.Idel, ai.mainState);
        Assert.Equal(OPName.无, ai.curOPName);
        Assert.Same(Map_xinshoucun_Manager.instance.getCurScene().sceneOBJ.transform, cat.transform.parent);
        Assert.True(Engine.Find("马桶/shouqi").activeSelf);

        Engine.Tap(Engine.Find("抽水"));
        Assert.False(Engine.Find("马桶/shouqi").activeSelf);
    }

    [Fact]
    public void StopShitCancelsTheToilet()
    {
        StartGame();
        GameObject seat = Engine.Find("马桶/PlayerRoot");
        Stats(100, 10, 100, 100, 100);
        int lashi = 0;
        cat.GetComponent<OPContral>().LashiCB += () => lashi++;
        Engine.Drag(cat, seat);
        Engine.Step(2);

        // Stopping right after sitting leaves shit at its 10 and never calls LashiCB, yet the cat
        // still ends idle.
        cat.GetComponent<OPContral>().stopShit();
        Engine.Wait(13);
        Assert.Equal(10, avatar.shit);
        Assert.Equal(0, lashi);
        Assert.Equal(MainState.Idel, ai.mainState);
    }

    [Fact]
    public void ABathWithSoapBubblesMakesTheCatCleanAndLiftingItOutLeavesTheTub()
    {
        StartGame();
        GameObject tub = Engine.Find("浴缸/PlayerRoot");
        Add("add 脏 让猫变脏");
        OPContral op = cat.GetComponent<OPContral>();
        int inTub = 0, outTub = 0, clean = 0;
        op.inYUGang += () => inTub++;
        op.OutYUGang += () => outTub++;
        cat.GetComponent<catProperity>().batheOverCB += () => clean++;

        // The drop into the tub fires inYUGang once at once, with no step needed, and starts 洗澡
        // with the bath idle animation.
        Engine.Drag(cat, tub);
        Assert.Equal(1, inTub);
        Assert.Equal(OPName.洗澡, ai.curOPName);
        Assert.Equal("xizaoidle", Anim());

        // Holding the soap over the bubble spot for five seconds, then letting go, makes healthy
        // 100 and calls batheOverCB once.
        Engine.Press(Engine.Find("肥皂"));
        Engine.MoveTo(Engine.Find("浴缸/出肥皂泡的地方"));
        Engine.Wait(5);
        Engine.Release();
        Assert.Equal(100, avatar.healthy);
        Assert.Equal(1, clean);

        // Lifting the cat onto the ground fires OutYUGang once, clears the operation and puts the
        // cat back under the scene object.
        Engine.Drag(cat, Ground());
        Assert.Equal(1, outTub);
        Assert.Equal(MainState.Idel, ai.mainState);
        Assert.Equal(OPName.无, op.cur_opName);
        Assert.Same(Map_xinshoucun_Manager.instance.getCurScene().sceneOBJ.transform, cat.transform.parent);
    }

    [Fact]
    public void OnTheBedTheCatSleepsUntilRestedThenGetsUp()
    {
        StartGame();
        // The bed belongs to scene 4, so the test switches there and waits before finding it.
        // Sleep 96 reaches 100 within Engine.Wait(5), which ends sleeping and hides 睡觉特效.
        Map_xinshoucun_Manager.instance.changeScene(4);
        Engine.Wait(1);
        GameObject bed = Engine.Find("床/PlayerRoot");
        Stats(100, 100, 100, 96, 100);
        Engine.Drag(cat, bed);
        Assert.True(avatar.sleeping);
        Transform effect = Map_xinshoucun_Manager.instance.getCurScene().sceneOBJ.transform.Find("睡觉特效");
        Assert.True(effect.gameObject.activeSelf);

        Engine.Wait(5);
        Assert.Equal(100, avatar.sleep);
        Assert.False(avatar.sleeping);
        Assert.False(effect.gameObject.activeSelf);
        Assert.Equal(MainState.Idel, ai.mainState);
    }

    [Fact]
    public void ATapOnTheGroundWalksTheCatButNotWithTheToiletNeed()
    {
        StartGame();
        // The tap is at x 4, but the checks expect the cat to stop between 2.4 and 2.8 and be idle
        // again.
        Engine.TapAt(Ground(), new Vector3(4, 0, 0));
        Engine.Wait(4);
        Assert.InRange(cat.transform.position.x, 2.4f, 2.8f);
        Assert.Equal(MainState.Idel, ai.mainState);

        // at a thousand frames a second, most frames have no fixed step; the tap is still taken
        Engine.FrameTime = 0.001f;
        // Only the tap runs at the short frame time. The finally block puts back 1/30 s even if
        // the tap throws, so Wait(6) steps at the usual rate.
        try { Engine.TapAt(Ground(), new Vector3(-4, 0, 0)); }
        finally { Engine.FrameTime = 1f / 30f; }
        Engine.Wait(6);
        Assert.InRange(cat.transform.position.x, -2.8f, -2.4f);

        // Shit 10 gives the toilet need. A ground tap then leaves the cat where it stood and plays
        // noMove.
        Stats(100, 10, 100, 100, 100);
        Engine.Step();
        Engine.TapAt(Ground(), new Vector3(2, 0, 0));
        Engine.Wait(2);
        Assert.InRange(cat.transform.position.x, -2.8f, -2.4f);
        Assert.Equal("noMove", Anim());
    }

    [Fact]
    public void ALiftedCatIgnoresTaps()
    {
        StartGame();
        // In the lifted state UP a ground tap does not move the cat, so x stays exactly as it was.
        ai.changeMainState(MainState.UP);
        float x = cat.transform.position.x;
        Engine.TapAt(Ground(), new Vector3(2, 0, 0));
        Engine.Wait(2);
        Assert.Equal(x, cat.transform.position.x);
    }

    [Fact]
    public void NeedsComeInTheirOrderAndTheFirstIsTheCurrentOne()
    {
        StartGame();
        Stats(100, 100, 100, 100, 100);
        Engine.Step();
        Assert.Empty(ai.allNeeds);
        // Each of these values raises its need: shit 39, healthy 10, sleep 20 and happy 0. They
        // come in that order, and the first is the current one. Eat 39 then puts 饥饿 ahead of them
        // all.
        Stats(100, 39, 10, 20, 0);
        Engine.Step();
        Assert.Equal(new List<Needs> { Needs.要拉屎, Needs.洗澡, Needs.睡觉, Needs.玩游戏 }, ai.allNeeds);
        Assert.True(ai.isCurNeed(Needs.要拉屎));
        Assert.False(ai.isCurNeed(Needs.洗澡));
        avatar.eat = 39;
        Engine.Step();
        Assert.Equal(Needs.饥饿, ai.allNeeds[0]);
    }

    [Fact]
    public void AScaredCatLeavesTheSofaAndRunsOff()
    {
        StartGame();
        GameObject sofa = Engine.Find("客厅沙发/PlayerRoot");
        // The drop onto the sofa starts an operation with the jump animation. scareCat ends it at
        // once, switching to Run, and after four seconds the cat is idle between x 2.4 and 2.8.
        Engine.Drag(cat, sofa);
        Assert.Equal(MainState.OP, ai.mainState);
        Assert.Equal("tiaoyue", Anim());

        GameManager.GetInstance().scareCat();
        Assert.Equal(MainState.Run, ai.mainState);
        Assert.Equal(OPName.无, ai.curOPName);
        Engine.Wait(4);
        Assert.InRange(cat.transform.position.x, 2.4f, 2.8f);
        Assert.Equal(MainState.Idel, ai.mainState);
    }

    [Fact]
    public void ATutorialMonitorOpensAndClosesItsObjectsOnce()
    {
        StartGame();
        // The monitor fires on the 到卧室 event: it opens 提示/下一步 and closes 提示/这一步. After 下一步 is
        // hidden by hand, a second visit to scene 4 does not reopen it.
        Add("add 提示/下一步", "add 提示/这一步", "set 提示/下一步 GameObject.active false",
            "add 监控 监控打开", "set 监控 监控打开.mEvent 到卧室",
            "set 监控 监控打开.overOpens @/提示/下一步", "set 监控 监控打开.overCloses @/提示/这一步");
        Map_xinshoucun_Manager.instance.changeScene(4);
        Engine.Wait(1);
        Assert.True(Engine.Find("提示/下一步").activeSelf);
        Assert.False(Engine.Find("提示/这一步").activeSelf);

        Engine.Find("提示/下一步").SetActive(false);
        Map_xinshoucun_Manager.instance.changeScene(1);
        Engine.Wait(1);
        Map_xinshoucun_Manager.instance.changeScene(4);
        Engine.Wait(1);
        Assert.False(Engine.Find("提示/下一步").activeSelf);
    }

    [Fact]
    public void TheTutorialEndLeavesTutorialModeAndIsRemembered()
    {
        StartGame();
        // With the 新手 object added, a tap on the hunger bubble leaves the cat in scene 1, where
        // the first test's tap went to scene 2. Adding 教程结束 then clears the tip mode, saves the
        // pref and shows every button in uiManager.btns.
        Add("add 新手 newPlayer");
        Stats(39, 100, 100, 100, 100);
        Engine.Step(2);
        Engine.Tap(Bubble());
        Engine.Wait(1);
        Assert.Equal(1, avatar.Cur_scene);

        Add("add 结束 教程结束");
        Assert.False(GameManager.GetInstance().isNewPlayerTip);
        Assert.Equal(1, PlayerPrefs.GetInt("passNewPlayer", 0));
        foreach (Transform btn in uiManager.instance.btns) Assert.True(btn.gameObject.activeSelf);
    }
}
