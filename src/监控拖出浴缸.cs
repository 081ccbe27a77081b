/*
 * Subscribes to OPContral.OutYUGang on the player's object in Init; the first raise unsubscribes
 * and runs OnOpen, so it reacts only once.
 */
using UnityEngine;

/// <summary>
/// 当用户将猫拖出浴缸时触发
/// </summary>
public class 监控拖出浴缸 : newPBase {
    Avatar avatar;
    public override void Init()
    {
        avatar = (Avatar)GameManager.entityManager.Player;

        avatar.OBJ.GetComponent<OPContral>().OutYUGang += OutYUGang;
    }

    void OutYUGang()
    {
        avatar.OBJ.GetComponent<OPContral>().OutYUGang -= OutYUGang;
        OnOpen();
    }
    void Update()
    {
    }
}
