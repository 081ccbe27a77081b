/*
 * Destroys its own GameObject when a timerManager timer of `time` seconds, started in Start,
 * fires.
 */
using UnityEngine;

/// <summary>
/// 挂在物体上，自动销毁
/// </summary>
public class AutoDestory : MonoBehaviour {
    public float time;

    private void Start()
    {
        timerManager.GetInstance().addTimer(time, (int timerID, object userData) =>
        {
            Destroy(gameObject);
        });
    }

    void Update()
    {

    }
}
