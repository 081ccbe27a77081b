/*
 * Base for UI panels. Start adds the panel to uiManager's open list, sets isUIShow, and can hide
 * the current scene. OnDestroy reverses this: the scene returns when the last hiding panel closes.
 * The buttons return when the last open panel closes.
 */
using UnityEngine;

public class uiPanelBase :MonoBehaviour {

    public bool showUIHeidScene;
    /// <summary>
    /// Overrides must call base so that registration and removal stay paired.
    /// </summary>
    public virtual void Start()
    {
        GameManager.isUIShow = true;
        if (showUIHeidScene)
        {
            Map_xinshoucun_Manager.instance.getCurScene().heidScene();
            uiManager.instance.HeidScene_UI.Add(this.gameObject);
        }
        uiManager.instance.cur_open_UI.Add(this.gameObject);
    }
    public virtual void OnDestroy()
    {
        if (showUIHeidScene)
        {
            print(1111111111111L);
            uiManager.instance.HeidScene_UI.Remove(this.gameObject);
            if (uiManager.instance.HeidScene_UI.Count == 0)
            {
                Map_xinshoucun_Manager.instance.getCurScene().showHeidScene();
            }
        }
        uiManager.instance.cur_open_UI.Remove(this.gameObject);
        if (uiManager.instance.cur_open_UI.Count == 0)
        {
            GameManager.isUIShow = false;
            uiManager.instance.showBtnAnim();
            ui_right.instance.showBtnAnim();
        }
    }
}
