// The stand-in behaviour the project's jobs rest on: DOTween timing and callbacks, Mono's SQLite client
// through SQLiteTT, KBEngine's event queue, and the time server read by WTime.
using System;
using System.Collections.Generic;
using System.Threading;
using DG.Tweening;
using SQLiter;
using UnityEngine;
using UnityHost;
using Xunit;

public class StubsTests
{
    [Fact]
    public void ButtonAnimationRunsItsStepsInOrderThenTheAction_AndPauseFreezesIt()
    {
        World.Reset();
        Transform tr = new GameObject("btn").transform;
        bool done = false;
        tr.DoBtnAnim(0.1f, () => done = true);              // five steps of 0.1 s, one after another
        Engine.Wait(0.3f);
        Assert.False(done);
        Time.timeScale = 0;
        Vector3 paused = tr.localScale;
        Engine.Wait(1f);
        Assert.False(done);
        Assert.True(paused == tr.localScale);
        Time.timeScale = 1;
        Engine.Wait(0.3f);
        Assert.True(done);
        Assert.True(tr.localScale == Vector3.one);

        List<string> calls = new List<string>();
        tr.DOMove(new Vector3(1, 2, 0), 0.2f).OnKill(() => calls.Add("kill")).OnComplete(() => calls.Add("complete"));
        Engine.Wait(0.3f);
        Assert.Equal(new[] { "complete", "kill" }, calls);
        Assert.True(tr.position == new Vector3(1, 2, 0));
    }

    [Fact]
    public void TweenOfADestroyedObjectStopsQuietly_ZeroDurationEndsAtOnce_PunchEndsWhereItBegan()
    {
        World.Reset();
        GameObject go = new GameObject("star");
        int callbacks = 0;
        go.transform.DOLocalMoveY(3, 0.5f).OnComplete(() => callbacks++).OnKill(() => callbacks++);
        Engine.Step();
        UnityEngine.Object.Destroy(go);
        Engine.Wait(1f);
        Assert.Equal(0, callbacks);

        Transform card = new GameObject("card").transform;
        card.localEulerAngles = new Vector3(0, 90, 0);
        card.DOLocalRotate(Vector3.zero, 0);
        Engine.Step();
        Assert.Equal(0f, card.localEulerAngles.y, 3);

        Transform curtain = new GameObject("curtain").transform;
        curtain.localPosition = new Vector3(1, 1, 0);
        curtain.DOPunchPosition(new Vector3(0, 0.2f, 0), 0.5f);
        bool moved = false;
        for (int i = 0; i < 10; i++) { Engine.Step(); moved |= curtain.localPosition != new Vector3(1, 1, 0); }
        Assert.True(moved);
        Engine.Wait(0.5f);
        Assert.True(curtain.localPosition == new Vector3(1, 1, 0));
    }

    [Fact]
    public void SqliteReadsValuesAsMonoDoes_AndToleratesReopening()
    {
        World.Reset();
        SQLiteTT db = new GameObject("db").AddComponent<SQLiteTT>();
        db.ExecuteNonQuery("CREATE TABLE t (a TEXT, b INTEGER)");   // Open() again on the open connection
        db.ExecuteNonQuery("INSERT INTO t (a, b) VALUES (NULL, 5)");
        Assert.Equal("5", db.getValue("t", "b", "5", "b"));         // INTEGER read with GetString
        Assert.Equal(new List<string> { "" }, db.qure("SELECT a FROM t"));
        Assert.Equal(new List<string> { "null", "5" }, db.qure_all("SELECT a, b FROM t", 2));
        Assert.Throws<NullReferenceException>(() => db.getValue("t", "b", "5", "a"));
    }

    [Fact]
    public void WTimeReadsBeijingTimeFromTheTimeServer()
    {
        World.Reset();
        WTime w = WTime.GetInstance();
        w.timeURL = TimeServer.Start();
        for (int i = 0; i < 300 && !w.islw; i++) { Engine.Step(); Thread.Sleep(10); }
        Assert.True(w.islw);
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();          // Beijing fields read as +08:00
        Assert.InRange(w.curTime, now - 5, now + 5);
    }
}
