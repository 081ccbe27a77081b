/*
 * Microwave with open and close children that replaces the base open and close, dropping the cat
 * scare. Tapping the closed door plays the drawer sound, logs an event and opens it. Tapping the
 * open door logs another event and loads openWeiBoLuPanel with closeDo and success as callbacks;
 * both close the door.
 */
using UnityEngine;

public class weibolu : guiziContrl
{
    public override void Start()
    {
        base.Start();
    }

    public void click(Transform tr)
    {
        if (tr.name == "close")
        {
            GameManager.GetInstance().PlayeAudioEffect("开抽屉", false);
            TDGManager.GetInstance().AddEvent("微波炉被点击");
            openDo();
        }
        else if (tr.name == "open")
        {
            TDGManager.GetInstance().AddEvent("奶酪-点击次数");
            Util.Load("panel/openWeiBoLuPanel",uiManager.instance.transform).GetComponent < openWeiBoLuPanel>().show(closeDo,success);
        }
    }

    public void success()
    {
        print("获得道具");
        closeDo();
    }

    public override void openDo()
    {
        open.gameObject.SetActive(true);
        close.gameObject.SetActive(false);
    }

    public override void closeDo()
    {
        print("关上了");
        open.gameObject.SetActive(false);
        close.gameObject.SetActive(true);
    }

}
