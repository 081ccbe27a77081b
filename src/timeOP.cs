/*
 * Calls OnOpen when a timerManager timer of `time` seconds, started from Init, fires.
 */
using UnityEngine;

/// <summary>
/// 此方法为计时播放方法
/// </summary>
public class timeOP : newPBase {
    public float time;

    public override void Init()
    {
        timerManager.GetInstance().addTimer(transform,time, (int timerID,object[] userData) =>
        {
            OnOpen();
        });
    }
}
