/*
 * Reacts once to OPContral.inYUGang on the player's object by unsubscribing and calling OnOpen. If
 * cur_opName is already 洗澡 at Init, it reacts at once instead of waiting.
 */
using UnityEngine;

/// <summary>
/// 当猫进入浴缸时触发
/// </summary>
public class 监控猫到浴缸 : newPBase {
    Avatar avatar;
    public override void Init()
    {
        avatar = (Avatar)GameManager.entityManager.Player;

        avatar.OBJ.GetComponent<OPContral>().inYUGang += inYUGang;
        if(avatar.OBJ.GetComponent<OPContral>().cur_opName == OPName.洗澡)
        {
            inYUGang();
        }
    }

    void inYUGang()
    {
        avatar.OBJ.GetComponent<OPContral>().inYUGang -= inYUGang;
        OnOpen();
    }

    void Update()
    {
    }
}
