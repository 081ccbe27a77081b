/*
 * A button with a looping animation that loads panel/showUIPath as a mini game under uiManager
 * once runQiu's transition completes. isClick drops taps made while that transition is running.
 */
using UnityEngine;

public class showUi_anim : MonoBehaviour
{
    /// <summary>
    /// 点击显示UI
    /// </summary>
    public string showUIPath;

    bool isClick;
    // Start is called before the first frame update
    void Start()
    {
        ColiderEvent.AddOnEvent(transform, click, "onClick");

        Util.DoBtnLoopAnim(transform,0.15f);
    }

    public void click(Transform tr)
    {
        if(isClick)
        {
            return;
        }
        isClick = true;
        Util.DoBtnAnim(transform, 0.15f);
        runQiu.instance.inSceneAnim(() =>
        {
            isClick = false;
            GameManager.GetInstance().loadMiNiGame("panel/" + showUIPath, uiManager.instance.transform);
        });

    }

}
