using UnityEngine;

/// <summary>
/// UI按钮：点击时调用目标物体上的方法（按钮的点击事件）
/// </summary>
public class ClickMsg : MonoBehaviour
{
    public GameObject target;
    public string funcName;

    void Start()
    {
        EventInterface.AddOnEvent(transform, Click);
    }

    void Click(Transform tr)
    {
        target.SendMessage(funcName);
    }
}
