/*
 * Forwards a Unity EventSystem click on this object to the onClick delegate, passing this object's
 * transform.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 挂在UI物体上，接收点击并回调 EventInterface 添加的事件
/// </summary>
public class UIClickListener : MonoBehaviour, IPointerClickHandler
{
    public EventInterface.callBC onClick;

    public void OnPointerClick(PointerEventData eventData)
    {
        // With no handler assigned, the click is ignored.
        if (onClick != null)
        {
            onClick(transform);
        }
    }
}
