/*
 * Fetches the current time over HTTP as text and parses it into separate fields and Unix seconds.
 * A per-second timer then advances curTime by one. The single instance survives scene loads. A
 * failed fetch sets islw to false and starts another fetch; a successful one sets it to true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class WTime : MonoBehaviour
{
    public static WTime instance;
    public string timeURL = "http://time.beijing-time.org/time.asp";
    public int year, mouth, day, hour, min, sec;
    public static WTime GetInstance()
    {
        // Creates a GameObject carrying WTime when no instance exists yet.
        if (instance == null)
        {
            GameObject g = new GameObject();
            g.name = "WTime";
            instance = g.AddComponent(typeof(WTime)) as WTime;
        }
        return instance;
    }
    public int curTime;
    int clockTimerID;
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);

        StartCoroutine(GetTime());
        
    }
    public Action cb;
    public void upDataTime(Action c)
    {
        // The callback runs after the next successful parse by any running fetch, including the
        // one Start began, and is then cleared.
        cb = c;
        StartCoroutine(GetTime());
    }
    public bool islw=false;
    void link()
    {
        StartCoroutine(GetTime());
    }
    IEnumerator GetTime()
    {
        WWW www = new WWW(timeURL);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {

          
                islw = false;
            link();
        }
        else
        {

            islw = true;
            SplitTime(www.text);
        }
    }


    
    private void SplitTime(string dateTime)
    {

        print(dateTime);

        // Expects ';'-separated key=value parts. Parts 1, 2, 3, 5, 6 and 7 give year, month, day,
        // hour, minute and second; parts 0 and 4 are skipped.
        string[] temp = dateTime.Split(';');
        year = int.Parse(temp[1].Split('=')[1]);
        mouth = int.Parse(temp[2].Split('=')[1]);
        day = int.Parse(temp[3].Split('=')[1]);
        hour = int.Parse(temp[5].Split('=')[1]);
        min = int.Parse(temp[6].Split('=')[1]);
        sec = int.Parse(temp[7].Split('=')[1]);

        string tokenTimeFormatter = year + "/" + mouth + "/" + day + " " + hour + ":" + min + ":" + sec + " +08:00";

        // The +08:00 offset is fixed, so the fields are read as local time in that zone before
        // conversion to Unix seconds.
        curTime = (int)DateTimeOffset.Parse(tokenTimeFormatter).ToUnixTimeSeconds();
    
     
        print(curTime);

        print(year + "年" + mouth + "月" + day + "日" + hour + "点" + min + "分" + sec + "秒");

        print(DateTimeOffset.Now.ToString());


        // One per-second timer runs the clock; a later fetch only sets the time again.
        if (clockTimerID == 0)
        {
            clockTimerID = timerManager.GetInstance().addTimer(1, 1, (timerID, userData) =>
            {
                curTime++;
            });
        }


        if (cb != null)
        {

            cb();
        }
        cb = null;
    }
}
