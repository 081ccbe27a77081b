// The jobs that rest on the outside libraries: the button animation's tween steps, SQLiteTT's reads through
// Mono's SQLite client, and WTime reading the time server.
using System;
using System.Collections.Generic;
using System.Threading;
using DG.Tweening;
using SQLiter;
using UnityEngine;
using UnityHost;
using Xunit;

public class ServicesTests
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
    }

    [Fact]
    public void SqliteReadsValuesAsMonoDoes_AndToleratesReopening()
    {
        World.Reset();
        SQLiteTT db = new GameObject("db").AddComponent<SQLiteTT>();
        // SetValue to a value another name holds keeps that name's row; DeleteAll leaves a new file that keeps writes
        db.AddData("a", 1, 1, "x");
        db.AddData("b", 1, 1, "y");
        db.SetValue("b", "x");
        Assert.Equal(new List<string> { "a", "b" }, db.qure("SELECT name FROM OPINFO"));
        db.DeleteAll();
        db.AddData("c", 1, 1, "z");
        Assert.Equal(new List<string> { "c" }, new GameObject("db2").AddComponent<SQLiteTT>().qure("SELECT name FROM OPINFO"));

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
        var waited = System.Diagnostics.Stopwatch.StartNew();          // as long as WWW's request may take (10 s)
        while (!w.islw && waited.Elapsed < TimeSpan.FromSeconds(12)) { Engine.Step(); Thread.Sleep(10); }
        Assert.True(w.islw);
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();          // Beijing fields read as +08:00
        Assert.InRange(w.curTime, now - 5, now + 5);

        // a second fetch sets the time again and the clock goes on at one second a second
        bool again = false;
        w.upDataTime(() => again = true);
        while (!again && waited.Elapsed < TimeSpan.FromSeconds(24)) { Engine.Step(); Thread.Sleep(10); }
        int fetched = w.curTime;
        Engine.Wait(3);
        Assert.InRange(w.curTime, fetched + 2, fetched + 4);
    }
}
