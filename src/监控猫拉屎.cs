/*
 * Hooks OPContral.LashiCB on the player's object; the first callback removes the handler and runs
 * OnOpen, so it responds only once.
 */
using UnityEngine;

/// <summary>
/// 当猫拉屎完成时触发
/// </summary>
public class 监控猫拉屎 : newPBase {
    Avatar avatar;
    public override void Init()
    {
        avatar = (Avatar)GameManager.entityManager.Player;

        avatar.OBJ.GetComponent<OPContral>().LashiCB += LashiOver;
    }

    void LashiOver()
    {
        avatar.OBJ.GetComponent<OPContral>().LashiCB -= LashiOver;
        OnOpen();
    }
    void Update()
    {
       
    }
}
