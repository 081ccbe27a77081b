using UnityEngine;

public class showUi2 : MonoBehaviour
{
    /// <summary>
    /// 点击显示UI
    /// </summary>
    public string showUIPath;
    // Start is called before the first frame update
    void Start()
    {
        ColiderEvent.AddOnEvent(transform, click, "onClick");
    }

    /// <summary>
    /// Loads the panel at once, with no animation and no guard against a second tap.
    /// </summary>
    public void click(Transform tr)
    {
        print(123123);
        Util.Load("panel/" + showUIPath, uiManager.instance.transform);
    }
}
