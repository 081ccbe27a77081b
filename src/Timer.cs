/*
 * Runs a callback after a start delay and then every interval, checking the deadline on each
 * onUpdate from the Task base.
 */
using UnityEngine;

public class Timer : Task
{
    public delegate void TimerCallback(int timerID, object userData);

    private float _start;
    private float _interval;
    private TimerCallback _callback;
    private object _userdata;
    private float _next;

    public Timer(float start, float interval, TimerCallback function, object userdata)
    {
        _start = start;
        _interval = interval;
        _callback = function;
        _userdata = userdata;
        _next = Time.time + _start;
    }

    protected override void onUpdate()
    {
        if (_next > Time.time)
        {
            return;
        }

        try
        {
            _callback(this.id, _userdata);
        
            if (_interval > 0)
            {
                // Adds to the old deadline so that late frames don't shift the schedule. An
                // interval of zero or less makes the timer one-shot.
                _next += _interval;
            }
            else
            {
                stop();
                return;
            }
        }
        catch (System.Exception e)
        {
            // A callback that throws is logged and stops the timer.
            Debug.LogException(e);
            stop();
        }
    }
};
