/*
 * Registers open for the KBEngine event mEvent through EventConfig. The first call runs OnOpen and
 * deregisters, and OnDestroy deregisters as well.
 */
using KBEngine;
using UnityEngine;

/// <summary>
/// 监控到打开方法时开启提示面板
/// </summary>
public class 监控打开 : newPBase {
    public MEvent mEvent;

    void Start()
    {
        base.Start();
        EventConfig.registerOut(mEvent,this,"open");
    }

    public void open() {
        OnOpen();
        deregisterOut();
    }

    void deregisterOut()
    {
        KBEngine.Event.deregisterOut(this);
    }

    private void OnDestroy()
    {
        deregisterOut();
    }
}
