/*
 * A button with a looping animation that opens the store page chosen by storeShowEnum. isClick
 * blocks repeat taps until runQiu's transition calls back, which plays the click sound and shows
 * the store.
 */
using UnityEngine;

public class showStoreUi_anim : MonoBehaviour
{
    bool isClick;

    /// <summary>
    /// 点击打开的商店页
    /// </summary>
    public storeShowEnum storeShowEnum;

    // Start is called before the first frame update
    void Start()
    {
        ColiderEvent.AddOnEvent(transform, click, "onClick");

        Util.DoBtnLoopAnim(transform, 0.15f);
    }

    public void click(Transform tr)
    {
        if (isClick)
        {
            return;
        }
        isClick = true;
        Util.DoBtnAnim(transform, 0.15f);
        runQiu.instance.inSceneAnim(() =>
        {
            isClick = false;
            audioManager.GetInstance().PlayButtonClick();
            GameManager.GetInstance().showStore(this.storeShowEnum);
        });
    }

}
