/*
 * Runs the inherited OnOpen toggles whenever its own transform is clicked.
 */
using UnityEngine;

public class ClickOp : newPBase {
    public override void Init()
    {
        EventInterface.AddOnEvent(transform, Click);
    }

    void Click(Transform go)
    {
        OnOpen();
    }
}
