/*
 * Subscribes to catProperity.batheOverCB on the player's object; the first callback unsubscribes
 * before calling OnOpen, so it reacts only once.
 */
using UnityEngine;

/// <summary>
/// 当猫洗干净后提示用户
/// </summary>
public class 监控洗干净 : newPBase {
    Avatar avatar;
    public override void Init()
    {
        avatar = (Avatar)GameManager.entityManager.Player;

        avatar.OBJ.GetComponent<catProperity>().batheOverCB += BatheOver;
    }

    void BatheOver()
    {
        avatar.OBJ.GetComponent<catProperity>().batheOverCB -= BatheOver;
        OnOpen();
    }
    void Update()
    {
       
    }
}
