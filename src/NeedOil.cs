/*
 * Confirm box shown when rocket fuel is short. OK destroys the box, then runs onContinue. Cancel
 * clears GameManager's ishuojian flag and closes without continuing.
 */
using System;
using UnityEngine;

/// <summary>
/// 火箭油不够的提示框，玩家坚持就继续进游戏
/// </summary>
public class NeedOil : uiPanelBase
{
    //继续按钮
    public Transform okBtn;
    //取消按钮
    public Transform closeBtn;

    public void showBox(Action onContinue)
    {
        // The box is destroyed before onContinue runs, so the continuation never sees this box
        // still open.
        EventInterface.AddOnEvent(okBtn, (tr) =>
        {
            Destroy(gameObject);
            onContinue();
        });
        //取消就不发射火箭
        EventInterface.AddOnEvent(closeBtn, (tr) =>
        {
            GameManager.GetInstance().ishuojian = false;
            Destroy(gameObject);
        });
    }
}
