// The mini-games through the house's own openers and their panels: the block puzzle (drag, clear, over, revive,
// each shape's fit at the edges), the cards, the flies, the rocket trip and the prize wheel.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

/// <summary>
/// Some tests reach the panels through the house's own objects in room 3. Others load a panel
/// prefab directly with Open.
/// </summary>
public class MiniGamesTests
{
    // The house's openers in the room where the cat plays (room 3), reached as the map reaches it.
    static GameObject Opener(string name)
    {
        Map_xinshoucun_Manager.instance.changeScene(3);
        // One second gives the room slide time to finish so that the room's objects can be found.
        Engine.Wait(1);
        return Engine.Find(name);
    }

    static T Open<T>(string panel) where T : Component
    {
        // The prefab is loaded under uiManager. Two steps then let its start-up run before the
        // component is returned.
        var go = Util.Load("panel/" + panel, uiManager.instance.transform);
        Engine.Step(2);
        return go.GetComponent<T>();
    }

    /// <summary>
    /// Counts the non-zero cells over all eight rows of fangkuaiList.
    /// </summary>
    static int Filled(xiaochuPanel p) { return p.fangkuaiList.Sum(row => row.Count(v => v != 0)); }

    // Every other cell filled: no line is full and no 3×3 piece fits.
    static void Checkerboard(xiaochuPanel p)
    {
        for (int y = 0; y < 8; y++)
            for (int x = 0; x < 8; x++) p.fangkuaiList[y][x] = (x + y) % 2 == 0 ? 1 : 0;
        // Type 11 covers 9 cells in the size table below, so no offered piece can be placed on the
        // checkerboard.
        foreach (var item in p.xcItems) item.iType = 11;
    }

    static string[] Divisors(int line)
    {
        // Trim removes any trailing '\r', then the line is split on tabs. Index 1 is the coin
        // divisor and index 2 the oil divisor.
        return Resources.Load<TextAsset>("Data/cqpipiminigamejiangli").text.Split('\n')[line].Trim().Split('\t');
    }

    [Fact]
    public void BlockPuzzle_OpensFromTheGameMachine_ADraggedPieceFillsCells_AndAFullRowAndColumnClearWithTheirScore()
    {
        World.Reset();
        Avatar a = World.StartGame();
        GameObject machine = Opener("游戏机");
        // With sleep at 30, tapping the machine is expected to show NeedSeepPanel and not the game
        // menu. That panel is destroyed by hand before retrying.
        a.sleep = 30;
        Engine.Tap(machine);
        Engine.Wait(1);
        Assert.Null(Engine.Find("MiNiGamePanel(Clone)"));
        Object.Destroy(Engine.Find("NeedSeepPanel(Clone)"));
        a.sleep = 100;
        Engine.Step(2);
        Engine.Tap(machine);
        Engine.Wait(1);
        Engine.Tap(Engine.Find("MiNiGamePanel(Clone)/btns/xiaochu"));
        Engine.Step(2);
        Assert.Null(Engine.Find("MiNiGamePanel(Clone)"));
        var p = Engine.Find("xiaochuPanel(Clone)").GetComponent<xiaochuPanel>();

        p.xcItems[0].iType = 10;
        // Grid 9 is row 1, column 1 (1 × 8 + 1). Type 10 covers 4 cells, and dropped there it is
        // expected to fill rows 0–1, columns 0–1.
        Engine.Drag(p.xcItems[0].gameObject, p.xcGrids[9].gameObject);
        Assert.Equal(new[] { 10, 10 }, p.fangkuaiList[0].Take(2));
        Assert.Equal(new[] { 10, 10 }, p.fangkuaiList[1].Take(2));
        Assert.Equal(4, Filled(p));
        Assert.True(p.xcGrids[0].transform.GetChild(0).gameObject.activeSelf);

        for (int i = 0; i < 8; i++)
            if (i != 3) { p.fangkuaiList[3][i] = 1; p.fangkuaiList[i][3] = 1; }
        p.xcItems[1].iType = 1;
        // Grid 27 is cell (3,3). The single cell completes both lines, so their 15 cells clear,
        // and only the 4 earlier cells remain.
        Engine.Drag(p.xcItems[1].gameObject, p.xcGrids[27].gameObject);
        Assert.Equal(4, Filled(p));
        Assert.Equal(30, p.nowscore);
        Assert.Equal("30", p.gameScoreText.text);
    }

    [Fact]
    public void BlockPuzzle_NoRoomLeftEndsTheGame_PaysByTheDivisors_AndKeepsTheHighScore()
    {
        World.Reset();
        Avatar a = World.StartGame();
        var p = Open<xiaochuPanel>("xiaochuPanel");
        // The stored high score of 5000 is above the score of 1234, so it must stay unchanged and
        // the new-record marker must stay hidden.
        PlayerPrefs.SetInt("xiaochusavehightscore", 5000);
        p.nowscore = 1234;
        Checkerboard(p);
        int coin = a.coin, oil = a.oil;
        string[] d = Divisors(6);

        // The drop cannot fit on the checkerboard, and this is expected to end the game.
        Engine.Drag(p.xcItems[0].gameObject, p.xcGrids[0].gameObject);
        Assert.True(p.overPanel.activeInHierarchy);
        // Integer division truncates, so the coins paid are 1234 / d[1] rounded down. Oil is paid
        // the same way with d[2].
        Assert.Equal(coin + 1234 / int.Parse(d[1]), a.coin);
        Assert.Equal(oil + 1234 / int.Parse(d[2]), a.oil);
        Assert.Equal((1234 / int.Parse(d[1])).ToString(), p.getGoldText.text);
        Assert.Equal("5000", p.hightScoreText.text);
        Assert.False(p.updateHightScore.activeSelf);
        Assert.Equal(5000, PlayerPrefs.GetInt("xiaochusavehightscore"));
    }

    [Fact]
    public void BlockPuzzle_EachShapeFitsAtTheCornersAndInsideByItsRule()
    {
        World.Reset();
        World.StartGame();
        var p = Open<xiaochuPanel>("xiaochuPanel");
        // The cells are the four corners (0, 7, 56 and 63) and the inner cell 27, which is row 3,
        // column 3.
        int[] cells = { 0, 7, 56, 63, 27 };
        int[] size = { 1, 2, 3, 2, 3, 3, 3, 3, 3, 4, 9, 5, 5, 5, 5 };
        // Character c of entry t − 1 is '1' when a piece of type t is expected to fit at cells[c].
        // For example, type 1 fits everywhere, while type 3 fits only at cell 27.
        string[] fits = { "11111", "11111", "00001", "11111", "00001", "00101", "10001", "01001", "00011", "00011",
            "00001", "00001", "00001", "00001", "00001" };
        for (int t = 1; t <= 15; t++)
            for (int c = 0; c < cells.Length; c++)
            {
                // The board is cleared before each try, so each placement is judged on an empty
                // board.
                foreach (var row in p.fangkuaiList) for (int x = 0; x < 8; x++) row[x] = 0;
                p.selectXCItem = p.xcItems[0];
                p.nowItemType = t;
                p.nowIndex = cells[c];
                // Setting the selection state and calling DownItem directly places the piece
                // without a drag.
                p.DownItem();
                // A placement that does not fit must leave the board empty. For example, type 11
                // at corner 0 expects 0 filled cells, while at 27 it expects 9.
                Assert.True((fits[t - 1][c] == '1' ? size[t - 1] : 0) == Filled(p), "type " + t + " at " + cells[c]);
            }
    }

    [Fact]
    public void BlockPuzzle_ReviveAfterTheAdClearsTheWholeBoard_AndTheNextGameOverPaysTheRest()
    {
        World.Reset();
        Avatar a = World.StartGame();
        var p = Open<xiaochuPanel>("xiaochuPanel");
        Checkerboard(p);
        p.nowscore = 1234;
        // The ad is made ready before the game over, and the revive buttons in btns2root are then
        // expected to show.
        ADManager.MakeReady(true, false);
        Engine.Drag(p.xcItems[0].gameObject, p.xcGrids[0].gameObject);
        Assert.True(p.btns2root.activeSelf);

        Engine.Tap(p.btns2root.transform.Find("fuhuoBtn").gameObject);
        Assert.Equal(0, Filled(p));
        Assert.Equal(1234 + 576, p.nowscore);
        Assert.False(p.overPanel.activeSelf);
        // After one revive, isCanFuHuo is expected to be false.
        Assert.False(p.isCanFuHuo);

        // the next game over pays only what was scored since the revive
        int coin = a.coin;
        Checkerboard(p);
        Engine.Drag(p.xcItems[0].gameObject, p.xcGrids[0].gameObject);
        Assert.True(p.overPanel.activeSelf);
        Assert.Equal(coin + 576 / int.Parse(Divisors(6)[1]), a.coin);
    }

    [Fact]
    public void Cards_AMatchedPairStays_AnUnmatchedPairTurnsBack_AndAllPairsEndTheGame()
    {
        World.Reset();
        World.StartGame();
        var p = Open<fantuxingPanel>("fantuxingPanel");
        var first = p.items[0];
        // The twin is the other card with the same index.
        var twin = p.items.First(c => c != first && c.index == first.index);
        Engine.Tap(first.gameObject);
        Engine.Tap(twin.gameObject);
        Engine.Wait(1);
        Assert.True(first.isOK && twin.isOK);
        // Child 0 being active is the shown face of a matched card.
        Assert.True(first.transform.GetChild(0).gameObject.activeSelf && twin.transform.GetChild(0).gameObject.activeSelf);

        var other = p.items.First(c => !c.isOK);
        var wrong = p.items.First(c => !c.isOK && c.index != other.index);
        Engine.Tap(other.gameObject);
        Engine.Tap(wrong.gameObject);
        Engine.Wait(1);
        Assert.False(other.isOK || wrong.isOK);
        Assert.False(other.transform.GetChild(0).gameObject.activeSelf);
        // The unmatched card's Image is enabled and raycastTarget is back on, so the card can be
        // tapped again.
        Assert.True(other.GetComponent<Image>().enabled && other.GetComponent<Image>().raycastTarget);
        Assert.False(p.overPanel.activeSelf);

        foreach (var card in p.items)
        {
            // Cards already matched are skipped, and each remaining card is tapped together with
            // its twin.
            if (card.isOK) continue;
            Engine.Tap(card.gameObject);
            Engine.Tap(p.items.First(c => c != card && c.index == card.index).gameObject);
        }
        Engine.Wait(1);
        Assert.True(p.overPanel.activeSelf);
    }

    [Fact]
    public void Flies_AFlyDiesAfterItsHitsAndScores_AndOneReachingTheFishEndsTheRound()
    {
        World.Reset();
        World.StartGame();
        var p = Open<paichangqingPanel>("paichangqingPanel");
        Engine.Wait(1.6f);
        // After 1.6 seconds exactly one fly is expected. Assert.Single returns it.
        var fly = Assert.Single(p.cyGo).GetComponent<cangying>();
        int hp = fly.hp, score = fly.score;
        Assert.Equal(hp, score);
        // Tapping the fly's atk child as many times as its hp is expected to destroy it and add
        // its score.
        for (int i = 0; i < hp; i++) Engine.Tap(fly.transform.Find("atk").gameObject);
        Engine.Step(2);
        Assert.True(fly == null);
        Assert.Empty(p.cyGo);
        Assert.Equal(score.ToString(), p.scoreText.text);

        // Nine more seconds give a later fly time to reach the fish and end the round. The final
        // score shown is the same as the one kill.
        Engine.Wait(9);
        Assert.True(p.overPanel.activeSelf);
        Assert.Equal(score.ToString(), p.overScoreText.text);
        Engine.Wait(2);
        Assert.Empty(p.cyGo);
    }

    [Fact]
    public void Rocket_Costs5Oil_TakesTheCatToRoom6_OrWarnsWhenOilIsShort()
    {
        World.Reset();
        Avatar a = World.StartGame();
        a.oil = 12;
        Engine.Tap(Opener("火箭"));
        // From 12 oil, one trip leaves 7, so each trip costs 5.
        Assert.Equal(7, a.oil);
        Assert.NotNull(Engine.Find("huojianPanel(Clone)"));
        Engine.Wait(4);
        Assert.Null(Engine.Find("huojianPanel(Clone)"));
        Assert.Equal(6, a.Cur_scene);
        Assert.Equal(21f, Map_xinshoucun_Manager.instance.getCurScene().sceneOBJ.transform.Find("球").localEulerAngles.z, 2);

        // With 3 oil, below the cost of 5, nothing is taken and NoOilPanel is expected instead of
        // the trip.
        a.oil = 3;
        Engine.Tap(Opener("火箭"));
        Engine.Step(2);
        Assert.Equal(3, a.oil);
        Assert.NotNull(Engine.Find("NoOilPanel(Clone)"));
        Assert.Null(Engine.Find("huojianPanel(Clone)"));
    }

    /// <summary>
    /// xUnit creates a new test-class instance for each test, so landed starts out null. The
    /// instance itself is registered as the listener for ZpWorkEnd.
    /// </summary>
    public string landed;
    public void ZpWorkEnd(string reward) { landed = reward; }

    [Fact]
    public void Wheel_OpensFromTheHouse_AndLandsInsideTheSegmentItPicked()
    {
        World.Reset();
        World.StartGame();
        Engine.Tap(Opener("转盘"));
        Engine.Wait(1.5f);
        var panel = Engine.Find("zhuanpanPanel(Clone)");
        var zp = panel.GetComponentInChildren<XinYunDaZhuanPan>();
        KBEngine.Event.registerOut("ZpWorkEnd", this, "ZpWorkEnd");
        Engine.Tap(panel.transform.Find("startBtn").gameObject);
        // The loop steps at most 900 frames and stops as soon as a reward name arrives.
        for (int i = 0; i < 900 && landed == null; i++) Engine.Step();

        // Single requires exactly one segment with the landed reward name.
        var seg = zp.probabilities.Single(s => s.rewardName == landed);
        float z = zp.turntable.transform.eulerAngles.z;
        Assert.InRange(z, seg.startDegree, seg.endDegree);

        // with no extra turns (EndRollRound's default) it still stops, in the next turn when the segment is behind
        zp.EndRollRound = 0;
        // With only one segment left, the wheel has to stop inside that segment.
        zp.probabilities = new[] { zp.probabilities[0] };
        landed = null;
        Engine.Tap(panel.transform.Find("startBtn").gameObject);
        for (int i = 0; i < 900 && landed == null; i++) Engine.Step();
        Assert.Equal(zp.probabilities[0].rewardName, landed);
        Assert.InRange(zp.turntable.transform.eulerAngles.z, zp.probabilities[0].startDegree, zp.probabilities[0].endDegree);
    }
}
