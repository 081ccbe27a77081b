/*
 * Fires the Animator trigger named by the key and remembers a display name for it, which
 * getCurPlayName returns. The Animator is looked up on first use; without one, the name is still
 * recorded.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 猫咪的动画控制，记住当前播放的动画
/// </summary>
public class AnimationCtrl : MonoBehaviour
{
    // 动画key对应动画机里的状态名
    static Dictionary<string, string> stateNames = new Dictionary<string, string>
    {
        { "idle_kun", "待机困" },
        { "idle_lashi", "待机-想拉粑粑" },
        { "idle_er", "待机饿" },
        { "idle_wuliao", "无聊" },
    };

    Animator animator;
    string curPlayName = "";

    /// <summary>
    /// 播放动画
    /// </summary>
    public void showAnim(string key)
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        if (animator != null)
        {
            animator.SetTrigger(key);
        }
        // Four keys map to their state names, so "idle_er" gives "待机饿"; any other key, such as
        // "run", is kept as it is.
        curPlayName = stateNames.ContainsKey(key) ? stateNames[key] : key;
    }

    /// <summary>
    /// 当前播放的动画状态名
    /// </summary>
    public string getCurPlayName()
    {
        return curPlayName;
    }
}
