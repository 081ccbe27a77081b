/*
 * Runs two kinds of timers. Timers without an owner become Timer tasks in one list, which Update
 * advances every frame and clears of stopped tasks. Timers with an owner Transform go to a
 * MonoTimer component on that object, added on first use, so they end with it. Ids from the owner
 * overloads come from that MonoTimer, so cancelTimer needs the same owner.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器管理器：不带Transform的计时器用 Timer 任务，带Transform的用挂在该物体上的 MonoTimer（随物体销毁）
/// </summary>
public class timerManager : MonoBehaviour
{
    private static timerManager instance;

    // 任务id，从1开始
    private int curTaskID = 0;
    private List<Task> tasks = new List<Task>();

    /// <summary>
    /// Created lazily on a new object that survives scene loads.
    /// </summary>
    public static timerManager GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject();
            go.name = "timerManager";
            DontDestroyOnLoad(go);
            instance = go.AddComponent<timerManager>();
        }
        return instance;
    }

    /// <summary>
    /// 延迟 start 秒调用一次
    /// </summary>
    public int addTimer(float start, Timer.TimerCallback cb)
    {
        return addTimer(start, 0, cb);
    }

    /// <summary>
    /// 延迟 start 秒调用，之后每 interval 秒调用一次（interval 为0只调用一次）
    /// </summary>
    public int addTimer(float start, float interval, Timer.TimerCallback cb, object userData = null)
    {
        Timer timer = new Timer(start, interval, cb, userData);
        // Pre-increment makes the first id 1, and ids keep rising without reuse.
        timer.id = ++curTaskID;
        tasks.Add(timer);
        return timer.id;
    }

    /// <summary>
    /// 挂在 owner 上的计时器，延迟 initialOffset 秒调用一次
    /// </summary>
    public int addTimer(Transform owner, float initialOffset, MonoTimer.callBC1 cb, params object[] args)
    {
        return addTimer(owner, initialOffset, 0, cb, args);
    }

    /// <summary>
    /// 挂在 owner 上的计时器，延迟 initialOffset 秒调用，之后每 repeatOffset 秒调用一次
    /// </summary>
    public int addTimer(Transform owner, float initialOffset, float repeatOffset, MonoTimer.callBC1 cb, params object[] args)
    {
        // Reuses an existing MonoTimer, so all timers on one object share it.
        MonoTimer monoTimer = owner.GetComponent<MonoTimer>();
        if (monoTimer == null)
        {
            monoTimer = owner.gameObject.AddComponent<MonoTimer>();
        }
        return monoTimer.addTimer(initialOffset, cb, repeatOffset, args);
    }

    /// <summary>
    /// 取消 owner 上的计时器
    /// </summary>
    public void cancelTimer(Transform owner, int timerID)
    {
        // A null or destroyed owner, or one without a MonoTimer, means there is nothing to cancel,
        // so the call returns.
        if (owner == null) return;
        MonoTimer monoTimer = owner.GetComponent<MonoTimer>();
        if (monoTimer == null) return;
        monoTimer.PuseTimer(timerID);
        monoTimer.delTimer(timerID);
    }

    void Update()
    {
        for (int i = 0; i < tasks.Count; i++)
        {
            tasks[i].update();
        }
        // Stopped tasks are removed after the loop rather than during it, so a task that stops
        // during update does not shift the indexes being walked.
        tasks.RemoveAll(t => t.isStop);
    }
}
