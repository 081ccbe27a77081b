/*
 * Extension method that gives a UI transform one click callback through a UIClickListener
 * component, adding that component only when it is missing.
 */
using UnityEngine;

/// <summary>
/// UI事件接口：给UI物体添加点击事件（碰撞体物体用ColiderEvent）
/// </summary>
public static class EventInterface
{
    public delegate void callBC(Transform tr);

    /// <summary>
    /// 添加点击事件，点击该UI物体时回调，新的回调替换旧的
    /// </summary>
    public static void AddOnEvent(this Transform tr, callBC cb)
    {
        UIClickListener listener = tr.GetComponent<UIClickListener>();
        if (listener == null)
        {
            listener = tr.gameObject.AddComponent<UIClickListener>();
        }
        // Assigning replaces any earlier callback instead of adding to it.
        listener.onClick = cb;
    }
}
