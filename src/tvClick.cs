/*
 * Clicking the TV shows its child and a mask and plays the TV sound. Two seconds later it records
 * an analytics event, loads openTVPanel under the UI root and hides the child.
 */
using UnityEngine;

public class tvClick : MonoBehaviour {

    Transform child;
    void Start() {
        child = transform.GetChild(0);
        ColiderEvent.AddOnEvent(transform, click, "onClick");
        child.gameObject.SetActive(false);
    }
    void click(Transform go) {
        // The visible child blocks repeat clicks until the timer hides it.
        if (!child.gameObject.activeSelf) {
            child.gameObject.SetActive(true);
            GameManager.GetInstance().showMask(2);
            GameManager.GetInstance().PlayeAudioEffect("电视", false);
            timerManager.GetInstance().addTimer(2, delegate (int timerID, object userData) {
                TDGManager.GetInstance().AddEvent("电视机被点击");//新手村数数打点 电视机被点击
                Util.Load("panel/openTVPanel", uiManager.instance.transform);
                child.gameObject.SetActive(false);
            });
        }
    }
    // Update is called once per frame
    void Update() {

    }
}
