/*
 * Rocket panel. Start grows the start animation from zero to full size over one second and then
 * calls its HideStartAni. HuoJianRC lifts the rocket 1500 local units over time seconds; when that
 * finishes it switches the map to scene 6, calls MoveToOil, clears ishuojian and destroys this
 * panel.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 火箭：开始动画播完后火箭升空，把猫送到第6个场景（球转到油田）
/// </summary>
public class huojianPanel : MonoBehaviour
{
    public huojiana startAni;//开始动画，播完调用 HideStartAni
    public Transform huojian;//火箭
    public float time = 2f;//升空时间

    void Start()
    {
        startAni.transform.localScale = Vector3.zero;
        startAni.transform.DOScale(Vector3.one, 1f).OnComplete(startAni.HideStartAni);
    }

    /// <summary>
    /// 火箭升空，到了第6个场景
    /// </summary>
    public void HuoJianRC()
    {
        // The rise is relative to the current local y, so a rocket at y 200 ends at y 1700.
        huojian.DOLocalMoveY(huojian.localPosition.y + 1500, time).OnComplete(() =>
        {
            Map_xinshoucun_Manager.instance.changeScene(6);
            Map_xinshoucun_Manager.instance.MoveToOil();
            GameManager.GetInstance().ishuojian = false;
            Destroy(gameObject);
        });
    }
}
