/*
 * Forwards collider taps to the click method of parent, which defaults to this object's parent,
 * through SendMessage. Taps over UI are ignored, and a ready interstitial ad is shown when
 * isShowAd is set.
 */
using UnityEngine;

public class boxClick : MonoBehaviour
{
    public Transform parent;
    public bool isShowAd = false;
    // Start is called before the first frame update
    void Start()
    {
        if(parent == null)
        {
            parent = transform.parent;
        }

        ColiderEvent.AddOnEvent(transform, (tr) => { if (Util.CheckGuiRaycastObjects()) {return; } parent.SendMessage("click", transform);
            //如果有广告并且广告准备完成了  显示广告
            if (isShowAd && GetInstance<ADManager>.Instance().InterstitialReady())
            {
                GetInstance<ADManager>.Instance().showInter();
            }
        });
    }
}
