/*
 * A click triggers the run animation and the kettle sound, then ignores clicks for one second.
 */
using UnityEngine;

public class clokAnim : MonoBehaviour {
    Animator _animator;
    bool isRun;
    void Start () {
        // Needs an Animator on the same object.
        _animator = GetComponent<Animator>();
        ColiderEvent.AddOnEvent(transform, Click,"onClick");
    }
    void Click(Transform tr) {
        if (isRun) {
            return;
        }
        isRun = true;
        _animator.SetTrigger("run");
        GameManager.GetInstance().PlayeAudioEffect("烧水壶", false);
        timerManager.GetInstance().addTimer(1f, (timerID, userData) => {
            isRun = false;
        });
    }
    // Update is called once per frame
    void Update () {
	
	}
}
