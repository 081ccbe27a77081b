/*
 * Scene transition: inSceneAnim shows the ball, grows it from zero to full size over time seconds,
 * then hides it and calls the callback. The static instance points to the most recently awakened
 * runQiu.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 转场动画：球滚过屏幕，滚完后回调
/// </summary>
public class runQiu : MonoBehaviour
{
    public static runQiu instance;

    //滚动的球
    public Transform qiu;
    //转场时间
    public float time = 0.5f;

    void Awake()
    {
        // A later runQiu replaces this reference.
        instance = this;
    }

    /// <summary>
    /// 播放转场动画，播完调用cb
    /// </summary>
    public void inSceneAnim(Action cb)
    {
        qiu.gameObject.SetActive(true);
        qiu.localScale = Vector3.zero;
        qiu.DOScale(Vector3.one, time).OnComplete(() =>
        {
            qiu.gameObject.SetActive(false);
            // A null callback is allowed; the animation still plays.
            cb?.Invoke();
        });
    }
}
