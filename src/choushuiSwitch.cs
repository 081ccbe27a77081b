/*
 * Flush switch. A click fires the flush event, triggers the animation, plays the sound and hides
 * the openMaTong suction object if one exists. One second later it unlocks and shows an
 * interstitial ad when one is ready.
 */
using UnityEngine;

public class choushuiSwitch : MonoBehaviour {
    bool isOpen;
    // Use this for initialization
    void Start () {
        ColiderEvent.AddOnEvent(transform, Click,"onClick");
    }
    void Click(Transform tr) {
        if (isOpen) {
            return;
        }
        isOpen = true;
        EventConfig.fireOut(MEvent.冲马桶);
        GetComponent<Animator>().SetTrigger("start");
        GameManager.GetInstance().PlayeAudioEffect("冲厕所", false);
        // instance is set in openMaTong.Start, so it is null until one has started.
        if(openMaTong.instance != null) {
            openMaTong.instance.closeChouQi();
        }
        timerManager.GetInstance().addTimer(1f, (timerID, userData) => {
            isOpen = false;
            if (GetInstance<ADManager>.Instance().InterstitialReady()) {
                GetInstance<ADManager>.Instance().showInter();
            }
        });
    }
    // Update is called once per frame
    void Update () {
	
	}
}
