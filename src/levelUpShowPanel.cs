/*
 * Level-up notice. show writes the level number, and a click anywhere on the panel destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 升级提示面板，点击关闭
/// </summary>
public class levelUpShowPanel : uiPanelBase
{
    //等级
    public Text levelText;

    public override void Start()
    {
        base.Start();
        // The click handler is on the panel's own transform, so tapping any part of it closes the
        // notice.
        EventInterface.AddOnEvent(transform, (tr) => { Destroy(gameObject); });
    }

    public void show(int level)
    {
        levelText.text = level.ToString();
    }
}
