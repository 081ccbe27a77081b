/*
 * Panel that trades a rewarded video for an item. Close destroys the panel and calls onClose. Get
 * plays the video only if ADManager reports one ready; when the reward callback runs, the avatar
 * gets one itemID, the save is written, the panel closes and onSuccess runs.
 */
using System;
using UnityEngine;

/// <summary>
/// 微波炉面板：看完激励视频得到奶酪
/// </summary>
public class openWeiBoLuPanel : uiPanelBase
{
    //得到的物品
    public int itemID = 10001;
    //看广告按钮
    public Transform getBtn;
    //关闭按钮
    public Transform closeBtn;

    public void show(Action onClose, Action onSuccess)
    {
        EventInterface.AddOnEvent(closeBtn, (tr) =>
        {
            Destroy(gameObject);
            onClose();
        });
        EventInterface.AddOnEvent(getBtn, (tr) =>
        {
            // If no video is ready, the click does nothing and the panel stays open.
            if (GetInstance<ADManager>.Instance().RewardedVideoReady())
            {
                GetInstance<ADManager>.Instance().PlayRewardedVideo(() =>
                {
                    Avatar avatar = (Avatar)GameManager.entityManager.Player;
                    // The item is granted and saved before the panel is destroyed and onSuccess
                    // runs, so the success handler sees the updated inventory.
                    avatar.GetItenByID(itemID, 1);
                    avatar.writeToDB();
                    Destroy(gameObject);
                    onSuccess();
                });
            }
        });
    }
}
