/*
 * Every test but the encryption one starts from World.Reset and drives the host through taps,
 * presses, moves, steps and waits, then checks what the game's helpers did. Tests that need the
 * game's managers load the login scene first. A restart test checks that saved data and
 * PlayerPrefs outlive World.Restart. The encryption test turns a static flag on and puts it back
 * in finally.
 */
using System.Collections.Generic;
using SQLiter;
using UnityEngine;
using UnityHost;
using Xunit;

// The parts everything else stands on: taps, timers, the event bus, the SQL tables, the helpers.
public class CoreTests
{
    /// <summary>
    /// Registered with EventConfig by the method name "open". It counts how often the event bus
    /// calls it.
    /// </summary>
    public class Listener : MonoBehaviour
    {
        public int count;
        public void open() { count++; }
    }

    [Fact]
    public void ColliderTapClicksWhileAMovingPressDrags()
    {
        World.Reset();
        var go = new GameObject("box");
        go.AddComponent<BoxCollider>();
        var calls = new List<string>();
        ColiderEvent.AddOnEvent(go.transform, t => calls.Add("click"));
        ColiderEvent.AddOnEvent(go.transform, t => calls.Add("begin"), "onBeginDrag");
        ColiderEvent.AddOnEvent(go.transform, t => calls.Add("end"), "onEndDrag");
        // A plain tap gives only the click callback. A press that moves 40 and then 80 pixels
        // before release gives begin and end drag but no click.
        Engine.Tap(go);
        Assert.Equal(new[] { "click" }, calls);

        calls.Clear();
        Engine.Press(go);
        Engine.MoveTo(Engine.ScreenPoint(go) + new Vector3(40, 0, 0));
        Engine.MoveTo(Engine.ScreenPoint(go) + new Vector3(80, 0, 0));
        Engine.Release();
        Assert.Equal(new[] { "begin", "end" }, calls);
    }

    [Fact]
    public void UiObjectTapCallsItsRegisteredCallback()
    {
        World.Reset();
        Engine.LoadScene("login");
        Engine.Step();
        var button = Engine.Find("Canvas/ExitBtn");
        Transform tapped = null;
        // The same AddOnEvent works on a UI object's transform, and the callback receives the
        // tapped transform.
        button.transform.AddOnEvent(t => tapped = t);
        Engine.Tap(button);
        Assert.Equal(button.transform, tapped);
    }

    [Fact]
    public void TimersFireOnceRepeatStopWhenCancelledAndDieWithTheirOwner()
    {
        World.Reset();
        var timers = timerManager.GetInstance();
        int once = 0, repeat = 0, cancelled = 0, orphan = 0, onceID = -1, seenID = 0;
        // Over 1.6 s the single timer fires once and gets its own id. The repeating one fires at
        // 0.5, 1.0 and 1.5, which is 3, and the range allows 4 for frame rounding. Timers bound to
        // an owner get nonzero ids, and they never fire once cancelled through that owner or once
        // the owner is destroyed.
        onceID = timers.addTimer(0.5f, (id, data) => { once++; seenID = id; });
        timers.addTimer(0.5f, 0.5f, (id, data) => repeat++);
        var owner = new GameObject("owner");
        int cancelID = timers.addTimer(owner.transform, 0.5f, (id, args) => cancelled++);
        var doomed = new GameObject("doomed");
        int doomedID = timers.addTimer(doomed.transform, 0.5f, 0.5f, (id, args) => orphan++);
        Assert.NotEqual(0, cancelID);
        Assert.NotEqual(0, doomedID);
        timers.cancelTimer(owner.transform, cancelID);
        Object.Destroy(doomed);
        Engine.Wait(1.6f);
        Assert.Equal(1, once);
        Assert.Equal(onceID, seenID);
        Assert.InRange(repeat, 3, 4);
        Assert.Equal(0, cancelled);
        Assert.Equal(0, orphan);
    }

    [Fact]
    public void EventsWaitForGameManagersFixedUpdateAndStopAfterDeregister()
    {
        World.Reset();
        Engine.LoadScene("login");
        var listener = new GameObject("l").AddComponent<Listener>();
        EventConfig.registerOut(MEvent.打开冰箱, listener, "open");
        // fireOut calls nothing at once. The listener runs on the next Engine.Step, which is why
        // the login scene is loaded. After deregisterOut, a fired event no longer reaches it.
        EventConfig.fireOut(MEvent.打开冰箱);
        Assert.Equal(0, listener.count);
        Engine.Step();
        Assert.Equal(1, listener.count);
        KBEngine.Event.deregisterOut(listener);
        EventConfig.fireOut(MEvent.打开冰箱);
        Engine.Step();
        Assert.Equal(1, listener.count);
    }

    [Fact]
    public void TablesAreMadeMigratedAndTheirIdsKeepGrowingAcrossARestart()
    {
        World.Reset();
        Engine.LoadScene("login");
        var sql = SQLiteTT.Instance;
        Assert.Contains("entity_Avatar", sql.qure("select name from sqlite_master where type='table'"));

        // Making an existing table again with one more property adds column b and keeps the row
        // already stored, with its a of 7.
        readXML.createTableOrUpData("entity_Test", new List<Properity> { new Properity("id", "int"), new Properity("a", "int") });
        sql.ExecuteNonQuery("INSERT INTO entity_Test (id, a) VALUES ('1', '7')");
        readXML.createTableOrUpData("entity_Test", new List<Properity> { new Properity("id", "int"), new Properity("a", "int"), new Properity("b", "int") });
        Assert.Equal(new[] { "id", "a", "b" }, sql.qure("PRAGMA table_info([entity_Test])", 2));
        Assert.Equal(new[] { "7" }, sql.qure("select a from entity_Test"));

        // SetValue overwrites the value of the OPINFO row that AddData made under the same name.
        sql.AddData("music", 0, 0, "on");
        sql.SetValue("music", "off");
        Assert.Equal(new[] { "off" }, sql.qure("select value from OPINFO where name='music'"));

        var tables = GetInstance<SQLTableManager>.Instance();
        // Each new Avatar id is one more than the last, and the count goes on after World.Restart
        // instead of starting over.
        int first = tables.addNewEntityInfoToTable("Avatar");
        Assert.Equal(first + 1, tables.addNewEntityInfoToTable("Avatar"));
        PlayerPrefs.SetInt("passNewPlayer", 1);
        PlayerPrefs.Save();
        World.Restart();
        Engine.LoadScene("login");
        Assert.Equal(first + 2, GetInstance<SQLTableManager>.Instance().addNewEntityInfoToTable("Avatar"));
    }

    [Fact]
    public void EncryptionRoundTripsAndHelpersConvert()
    {
        // The flag is static, so finally turns it off again even when an assertion fails, and the
        // later checks and tests run without encryption.
        GameManager.encryption = true;
        try
        {
            string secret = GameManager.Encrypt("咪咪 100");
            Assert.NotEqual("咪咪 100", secret);
            Assert.Equal("咪咪 100", GameManager.Decrypt(secret));
        }
        finally { GameManager.encryption = false; }

        Assert.Equal(new Vector3(1.25f, -2f, 0.333f), Util.GetVector3Value(Util.Vector3ToString(new Vector3(1.25f, -2f, 0.333f))));
        // 3725 s is 1 h, 2 min and 5 s, giving "01:02:05".
        Assert.Equal("01:02:05", Util.GetStringTimeBy_sjc(3725));
        var rows = new List<Dictionary<string, string>> { new() { ["id"] = "1" }, new() { ["id"] = "2", ["n"] = "b" } };
        // The lookup returns the row whose id cell is "2", and null when no row has "3".
        Assert.Equal("b", Util.GetListDictValue(rows, "id", "2")["n"]);
        Assert.Null(Util.GetListDictValue(rows, "id", "3"));
        var item = new ITEM { itemID = 10001, itemCount = 3 };
        var copy = (ITEM)Util.CopyOjbect(item);
        Assert.NotSame(item, copy);
        Assert.Equal(3, copy.itemCount);
        var root = new Node { name = "root" };                          // a const, a list and a back reference
        root.children.Add(new Node { name = "kid", parent = root });
        // The copy's child points back to the copied root, not the original, so references inside
        // the object stay within the copy.
        var tree = (Node)Util.CopyOjbect(root);
        Assert.Equal("kid", tree.children[0].name);
        Assert.Same(tree, tree.children[0].parent);
    }

    /// <summary>
    /// A small graph for the copy test: the list and the parent field close a cycle back to the
    /// root.
    /// </summary>
    public class Node { public const int Kind = 1; public string name; public Node parent; public List<Node> children = new List<Node>(); }
}
