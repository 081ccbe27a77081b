using UnityEngine;

/// <summary>
/// Desk lamp switch. A click triggers the animation, plays the sound and reports the lamp event;
/// half a second later it toggles lightTr and unlocks.
/// </summary>
public class taiDengSwitch : MonoBehaviour {
    public Transform lightTr;
    public Animator _animator;
    bool isOpen;
    // Use this for initialization
    void Start () {
        ColiderEvent.AddOnEvent(transform, Click,"onClick");
    }
    void Click(Transform tr) {
        if (isOpen) {
            return;
        }
        _animator.SetTrigger("run");
        isOpen = true;
        GameManager.GetInstance().PlayeAudioEffect("台灯", false);
        Util.DoEvent(GameManager.entityManager.Player as Avatar, eventname.点台灯, 1);
        timerManager.GetInstance().addTimer(0.5f, (timerID, userData) => {
            // Each completed click flips the light: on, off, on.
            lightTr.gameObject.SetActive(!lightTr.gameObject.activeSelf);
            isOpen = false;
        });
    }
    // Update is called once per frame
    void Update () {
	
	}
}
