using System;
using UnityEngine;

/// <summary>
/// 商店面板（食物、药水、衣服），每页是pages下与storeShowEnum同名的子物体
/// </summary>
public class storePanel : uiPanelBase
{
    //所有页
    public Transform pages;
    //关闭按钮
    public Transform closeBtn;
    //关闭时回调
    Action closeAction;

    public override void Start()
    {
        base.Start();
        EventInterface.AddOnEvent(closeBtn, close);
    }

    /// <summary>
    /// 显示某一页
    /// </summary>
    public void setCurSele(storeShowEnum e, Action action)
    {
        closeAction = action;
        foreach (Transform page in pages)
        {
            page.gameObject.SetActive(page.name == e.ToString());
        }
    }

    void close(Transform tr)
    {
        Destroy(gameObject);
        closeAction?.Invoke();
    }
}
