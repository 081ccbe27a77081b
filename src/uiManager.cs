/*
 * Holds the scene-wide UI manager, which Awake publishes as instance. For players whose
 * passNewPlayer pref is 1, Start hides the tutorial UI and shows btns. showEatPanel and
 * showDrinkPanel each record the calling guiziContrl together with the panel they load.
 * heidOpenGuizi later calls closeDo on that guiziContrl and forgets it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI管理类，挂在UI根节点上，面板都加载到它下面
/// </summary>
public class uiManager : MonoBehaviour
{
    public static uiManager instance;

    //当前打开的UI
    public List<GameObject> cur_open_UI = new List<GameObject>();
    //打开时隐藏场景的UI
    public List<GameObject> HeidScene_UI = new List<GameObject>();
    //当前打开的柜子面板（吃饭、喝药），同时只能打开一个
    public GameObject curOPOBJ;
    //打开面板的柜子
    public guiziContrl curOPGuizi;

    //新手引导的UI
    public GameObject newPlayerUI;
    //界面上的按钮，面板都关闭后弹出来
    public Transform[] btns = new Transform[0];

    void Awake()
    {
        // Other scripts reach this object through instance, so they see null until this Awake has
        // run.
        instance = this;
    }

    void Start()
    {
        //已经过了新手引导的老玩家直接进入正常界面
        if (PlayerPrefs.GetInt("passNewPlayer", 0) == 1)
        {
            // The pref defaults to 0, so a new player keeps the tutorial UI until something stores
            // 1.
            OldPlayerInit();
        }
    }

    /// <summary>
    /// 显示吃饭面板（食物）
    /// </summary>
    public void showEatPanel(guiziContrl g)
    {
        curOPGuizi = g;
        // Util.Load is given this transform, so the panel goes under the UI root, and its result
        // is kept in curOPOBJ.
        curOPOBJ = Util.Load("panel/eatPanel", transform);
    }

    /// <summary>
    /// 显示喝药面板（药水）
    /// </summary>
    public void showDrinkPanel(guiziContrl g)
    {
        curOPGuizi = g;
        curOPOBJ = Util.Load("panel/drinkPanel", transform);
    }

    /// <summary>
    /// 关上打开的柜子，它的面板也随之关闭
    /// </summary>
    public void heidOpenGuizi()
    {
        if (curOPGuizi != null)
        {
            curOPGuizi.closeDo();
            // Cleared after closeDo so that a second call does nothing.
            curOPGuizi = null;
        }
    }

    /// <summary>
    /// 教程结束，界面切换为正常模式
    /// </summary>
    public void OldPlayerInit()
    {
        // The null check lets scenes without a tutorial UI still show the buttons.
        if (newPlayerUI != null)
        {
            newPlayerUI.SetActive(false);
        }
        // Every entry of btns must be set, or this loop throws.
        foreach (var btn in btns)
        {
            btn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 按钮弹出动画
    /// </summary>
    public void showBtnAnim()
    {
        foreach (var btn in btns)
        {
            // All buttons start together with the same 0.15 second duration.
            Util.DoBtnAnim(btn, 0.15f);
        }
    }
}
