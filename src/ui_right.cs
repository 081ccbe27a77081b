/*
 * Publishes itself as instance in Awake and holds the room map plus the right-hand buttons, which
 * showBtnAnim animates together for 0.15 seconds.
 */
using UnityEngine;

/// <summary>
/// 右侧UI：地图和右侧按钮
/// </summary>
public class ui_right : MonoBehaviour
{
    public static ui_right instance;

    //地图（切换房间）
    public Map_xinshoucun_Manager map;
    //右侧的按钮
    public Transform[] btns = new Transform[0];

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 按钮弹出动画
    /// </summary>
    public void showBtnAnim()
    {
        foreach (var btn in btns)
        {
            Util.DoBtnAnim(btn, 0.15f);
        }
    }
}
