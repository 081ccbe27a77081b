/*
 * Each time it is enabled, uses up GameManager.showSleepingTip: it clears the flag, then calls
 * OnOpen.
 */
using UnityEngine;

public class 检测是否显示睡觉教程 : newPBase {

    private void OnEnable()
    {
        if (GameManager.GetInstance().showSleepingTip)
        {
            GameManager.GetInstance().showSleepingTip = false;
            OnOpen();
        }
    }
}
