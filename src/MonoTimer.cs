/*
 * Runs delayed and repeating callbacks from FixedUpdate. addTimer stores a MonoTimer_Timer under a
 * new increasing id, and each physics step advances every timer by Time.deltaTime. A timer fires
 * once after initialOffset, then every repeatOffset seconds; with repeatOffset 0 it reports its id
 * on the step after firing and is removed. delTimer removes a timer at the end of the frame, and
 * PuseTimer/RestartTimer freeze or resume its counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//定时器数据类
public class MonoTimer_Timer
{
    //句柄
    public int timerID;
    //到达时间时该回掉函数需要传送的参数
    public int userArg;

    //第一次调用的时间
    public float initialOffset;
    //循环时间
    public float repeatOffset;

    //只做内部用的参数
    private float cur_initialOffset;
    /// <summary>
    /// These hold the seconds built up toward the first call and toward the next repeat.
    /// </summary>
    private float cur_repeatOffset;

    //判断是否第一次调用
    private bool call_init;

    //回调函数
   private MonoTimer.callBC1 cb;

    //可变参数
    private object[] args;

    //暂停状态
    private bool isPuse;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="id">对应的 id </param>
    /// <param name="_cb"></param>
    /// <param name="initialOffset"></param>
    /// <param name="repeatOffset"></param>
    /// <param name="_args"></param>
    public MonoTimer_Timer(int id,MonoTimer.callBC1 _cb, float initialOffset , float repeatOffset = 0, params object[] _args)
    {
        isPuse = false;
        timerID = id;
        cb = _cb;
        this.initialOffset = initialOffset;
        this.repeatOffset = repeatOffset;
        args = _args;
    }

    public void Puse()
    {
        isPuse = true;
    }

   public void reStart()
    {
        isPuse = false;
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    public int upData()
    {
        // A paused timer returns 0 and adds no time, so its countdown resumes where it stopped.
        if (isPuse) return 0;
        if (!call_init)
        {
            // For example, with initialOffset 1 and 0.25 s steps, the callback fires on the fourth
            // step.
            cur_initialOffset += Time.deltaTime;
            if (cur_initialOffset >= initialOffset)
            {
                cb?.Invoke(timerID, args);
                call_init = true;
            }
        }
        else
        {
            // A one-shot timer returns its id on the step after it fired, which tells FixedUpdate
            // to remove it.
            if(repeatOffset == 0)
            {
                return timerID;
            }
            cur_repeatOffset += Time.deltaTime;
            if (cur_repeatOffset >= repeatOffset)
            {
                cb?.Invoke(timerID, args);
                // Resetting to 0 drops any excess time, so each repeat can land up to one step
                // later than the exact period.
                cur_repeatOffset = 0;
            }
        }
        return 0;
    }

}

/// <summary>
/// Mono计时器
/// </summary>
public class MonoTimer : MonoBehaviour
{
    int curTimeID = 0;
    //计时器时间
    private float time;
    public delegate void callBC1(int timerID, params object[] args);
    private Dictionary<int,MonoTimer_Timer> timer = new Dictionary<int,MonoTimer_Timer>();

    private List<int> deleTimerID = new List<int>();
    public int addTimer(float initialOffset, MonoTimer.callBC1 _cb, float repeatOffset = 0, params object[] args)
    {
        // Ids start at 1 and only grow, so 0 never names a timer and upData can use 0 to mean keep
        // running.
        curTimeID++;
        timer.Add(curTimeID,new MonoTimer_Timer( curTimeID, _cb, initialOffset, repeatOffset, args));
        return curTimeID;
    }

    public virtual void onTimer(int timerHandle, int userData)
    {

    }

    /// <summary>
    /// 删除计时器
    /// </summary>
    /// <param name="id"></param>
    public void delTimer(int id)
    {
        StartCoroutine(deleT(id));
    }

    //防止在FixedUpdata的循环里边修改字典出错
    private IEnumerator deleT(int id)
    {
        // Removal waits for the end of the frame so the dictionary isn't changed while FixedUpdate
        // loops over it; the timer can still fire during steps before that.
        yield return new WaitForEndOfFrame();
        try
        {
            timer.Remove(id);
        }
        catch
        {
            print(id + "-该计时器不存在！");
        }
    }

    /// <summary>
    /// 暂停计时器
    /// </summary>
    /// <param name="id"></param>
    public void PuseTimer(int id)
    {
        MonoTimer_Timer tid;
        timer.TryGetValue(id, out tid);
        if (tid == null) return;
        tid.Puse();
    }

    /// <summary>
    /// 恢复计时器
    /// </summary>
    /// <param name="id"></param>
    public void RestartTimer(int id)
    {
        MonoTimer_Timer tid;
        timer.TryGetValue(id, out tid);
        if (tid == null) return;
        tid.reStart();
    }

    public void FixedUpdate()
    {
        time += Time.deltaTime;
        if (timer.Count > 0)
        {
            deleTimerID.Clear();
            // The loop walks a copy of the keys, so timers added by callbacks don't break it; they
            // are first updated on the next step.
            List<int> keyList = new List<int>(timer.Keys);
            for (int i = 0; i < keyList.Count; i++)
            {
                int finishedID = timer[keyList[i]].upData();
                if (finishedID != 0)
                {
                    deleTimerID.Add(finishedID);
                }
            }
            // Finished timers are removed only after the loop, for the same reason.
            for (int k = 0; k < deleTimerID.Count; k++)
            {
                timer.Remove( deleTimerID[k]);
            }
        }

    }

}
