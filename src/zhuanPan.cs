/*
 * Clicking shows the child and a mask with a button sound; one second later it hides the child and
 * loads zhuanpanPanel under the UI root.
 */
using UnityEngine;

public class zhuanPan : MonoBehaviour {

    // Use this for initialization
    Transform child;
    void Start () {
        ColiderEvent.AddOnEvent(transform, click, "onClick");
        child = transform.GetChild(0);
        child.gameObject.SetActive(false);
    }
    void click(Transform tr) {
        // The active child blocks repeat clicks during the one-second wait.
        if (!child.gameObject.activeSelf) {
            audioManager.GetInstance().PlayButtonClick();
            child.gameObject.SetActive(true);
            GameManager.GetInstance().showMask(1);
            timerManager.GetInstance().addTimer(1, delegate (int timerID, object userData) {
                child.gameObject.SetActive(false);
                Util.Load("panel/zhuanpanPanel", uiManager.instance.transform);
            });
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
