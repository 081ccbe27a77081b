/*
 * Starts a looping button animation and, on click, loads the panel at "panel/" + showUIPath under
 * the UI root, unless the shared ishuojian flag is already set.
 */
using UnityEngine;
using KBEngine;

public class HuoJianOnBtn : MonoBehaviour
{
    public string showUIPath;

    private bool isClick;

    // Use this for initialization
    void Start()
    {
        ColiderEvent.AddOnEvent(transform, click, "onClick");
        Util.DoBtnLoopAnim(transform, 0.15f);
    }
    public void click(Transform tr)
    {
        if (GameManager.instance.ishuojian)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Set before loading, so repeat clicks return early.
        GameManager.instance.ishuojian = true;
        Util.DoBtnAnim(transform, 0.15f);
        GameManager.GetInstance().loadHuoJianGame("panel/" + showUIPath, uiManager.instance.transform);
    }
  
   
}
