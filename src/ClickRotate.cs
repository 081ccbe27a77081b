/*
 * Plays a half-second punch rotation toward targetPos when the object is clicked, ignoring clicks
 * until that tween is killed.
 */
using DG.Tweening;
using UnityEngine;

public class ClickRotate : MonoBehaviour
{
    bool isRun;
    public Vector3 targetPos;
    // Use this for initialization
    void Start()
    {
        ColiderEvent.AddOnEvent(transform, Click, "onClick");
    }
    void Click(Transform tr)
    {
        if (isRun)
        {
            return;
        }
        // isRun is cleared only in the tween's OnKill callback.
        isRun = true;
        transform.DOPunchRotation(targetPos, 0.5f).OnKill(delegate () {
            isRun = false;
        });


    }
    // Update is called once per frame
    void Update()
    {

    }
}
