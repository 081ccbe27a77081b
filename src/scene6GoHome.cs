/*
 * A button with a looping animation. After a tap it ignores further taps until runQiu's scene
 * animation finishes, and then switches the map to scene 4.
 */
using UnityEngine;

public class scene6GoHome : MonoBehaviour
{
    bool isClick;
    // Start is called before the first frame update
    void Start()
    {
        ColiderEvent.AddOnEvent(transform, click);

        Util.DoBtnLoopAnim(transform, 0.15f);
    }

    public void click(Transform tr)
    {
        if(isClick)
        {
            return;
        }
        isClick = true;
        Util.DoBtnAnim(transform, 0.15f);
        runQiu.instance.inSceneAnim(() => { 
            isClick = false;
            ui_right.instance.map.changeScene(4);
        });
    }
    
}
