/*
 * Hides this object and then calls HuoJianRC on the assigned hjPanel.
 */
using UnityEngine;

public class huojiana : MonoBehaviour
{
    public huojianPanel hjPanel;
    public void HideStartAni()
    {
        gameObject.SetActive(false);//开始动画
        hjPanel.HuoJianRC();
    }
}
