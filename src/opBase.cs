/*
 * Base for panels with a sliding table. init stores the table's local Y, tweens it to -220 over
 * 0.5 s, then calls the virtual initTable. heid tweens the table back and, when that tween is
 * killed, destroys the panel and clears GameManager.cur_opBase.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 该类的继承会使界面悬浮出来
/// </summary>
public class opBase : uiPanelBase
{
    public Transform table;
    float oldYPos;
    /// <summary>
    /// 初始化方法
    /// </summary>
    virtual public void init()
    {
        oldYPos = table.localPosition.y;
        print(Screen.height);
        table.DOLocalMoveY(-220, 0.5f);
        initTable();
    }

    void baseclick(Transform go)
    {
        heid();
    }

    /// <summary>
    /// 隐藏方法
    /// </summary>
    virtual public void heid()
    {
        table.DOLocalMoveY(oldYPos, 0.5f).OnKill( () =>
        {
            Destroy(gameObject);
            GameManager.cur_opBase = null;
        });
    }
    /// <summary>
    /// 该方法用户待会设置餐桌细节
    /// </summary>
    virtual public void initTable()
    {
    }
}
