using UnityEngine;

public class yigui : guiziContrl
{
    public static yigui instance;

    // Start is called before the first frame update
    public override void Start()
    {
        //立刻初始化
        base.Start();
        instance = this;
    }


    /// <summary>
    /// Same one-panel rule as the fridge, but with the base scare and toggle.
    /// </summary>
    public override void openDo()
    {
        if (uiManager.instance.curOPOBJ != null)
        {
            return;
        }

        base.openDo();
    }

}
