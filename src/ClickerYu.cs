/*
 * On click, hides the open object and shows the close object for half a second, then restores
 * them. isRun blocks further clicks during that time.
 */
using UnityEngine;

public class ClickerYu : MonoBehaviour {
    bool isRun;
    public GameObject open;
    public GameObject close;
    // Use this for initialization
    void Start () {
        ColiderEvent.AddOnEvent(transform, Click,"onClick");
    }
    void Click(Transform tr) {
        if (isRun) {
            return;
        }
        isRun = true;
        open.SetActive(false);
        close.SetActive(true);
        timerManager.GetInstance().addTimer(0.5f, delegate (int timerID, object userData) {
            isRun = false;
            open.SetActive(true);
            close.SetActive(false);
        });
    }
    // Update is called once per frame
    void Update () {
	
	}
}
