/*
 * On click, plays an optional sound, calls scareCat, and bounces the object on local Y. It moves
 * to targetPos and back to its starting height, taking 0.2 s each way. A click is ignored when a
 * GUI raycast hit is reported.
 */
using UnityEngine;
using DG.Tweening;

public class ClickStar : MonoBehaviour {
    bool isRun;
    float oldPos;
    public float targetPos;
    public string musicName;
    // Use this for initialization
    void Start () {
        // The start height is captured once, so every bounce returns to the same Y.
        oldPos = transform.localPosition.y;
        ColiderEvent.AddOnEvent(transform, Click, "onClick");
    }
    void Click(Transform tr) {
        if(Util.CheckGuiRaycastObjects()) {
            return;
        }
        if (isRun) {
            return;
        }
        // The lock holds until the return tween is killed.
        isRun = true;
        if(musicName != string.Empty) {
            GameManager.GetInstance().PlayeAudioEffect(musicName, false);
        }
        GameManager.GetInstance().scareCat();
        transform.DOLocalMoveY(targetPos, 0.2f).OnKill(delegate () {
            transform.DOLocalMoveY(oldPos, 0.2f).OnKill(delegate () {
                isRun = false;
            });
        });

    }
    // Update is called once per frame
    void Update () {
	
	}
}
