/*
 * Plays the animator's play trigger on click; one second later it unlocks clicks and adds one
 * player experience.
 */
using UnityEngine;

public class chouzhi : MonoBehaviour {
    public Animator animator;
    bool isPlayering;
    // Use this for initialization
    void Start () {
        ColiderEvent.AddOnEvent(transform,click,"onClick");
    }
    void click(Transform tr) {
        // Clicks during that second are dropped, not queued.
        if (!isPlayering) {
            isPlayering = true;
            animator.SetTrigger("play");

            timerManager.GetInstance().addTimer(1, delegate (int timerID, object userData) {
                isPlayering = false;
                GameManager.GetInstance().AddPlayerExp(1);
            });
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
