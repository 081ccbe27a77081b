/*
 * Confirm box shown when the cat is sleepy. OK destroys it and then runs onContinue; cancel only
 * destroys it.
 */
using System;
using UnityEngine;

/// <summary>
/// 猫咪困了的提示框，玩家坚持就继续进游戏
/// </summary>
public class NeedSeepPanel : uiPanelBase
{
    //继续按钮
    public Transform okBtn;
    //取消按钮
    public Transform closeBtn;

    public void showBox(Action onContinue)
    {
        EventInterface.AddOnEvent(okBtn, (tr) =>
        {
            Destroy(gameObject);
            onContinue();
        });
        // Cancelling runs nothing else, so whatever onContinue would start simply does not happen.
        EventInterface.AddOnEvent(closeBtn, (tr) => { Destroy(gameObject); });
    }
}
