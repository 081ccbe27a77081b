/*
 * Loads panel/showUIPath as a mini game under Canvas-EffectUI/Root when tapped. During the
 * new-player tip, WashHandsPanel never opens and other panels open only while the cat is not on
 * the toilet.
 */
using UnityEngine;

public class showUi : MonoBehaviour
{
    /// <summary>
    /// 点击显示UI
    /// </summary>
    public string showUIPath;
    // Start is called before the first frame update
    void Start()
    {
        ColiderEvent.AddOnEvent(transform,click, "onClick");
    }

    public void click(Transform tr)
    {
        if (showUIPath == "WashHandsPanel" && GameManager.GetInstance().isNewPlayerTip)
            return;

        if(!GameManager.GetInstance().isNewPlayerTip || GameManager.entityManager.Player.OBJ.GetComponent<AI>().curOPName != OPName.拉屎)
        {
            GameManager.GetInstance().loadMiNiGame("panel/" + showUIPath, GameObject.Find("Canvas-EffectUI/Root").transform);
        }
        
    }

}
