/*
 * Medicine cabinet door. It opens only outside the new-player tip, when the cat is not bathing or
 * on the toilet, and when uiManager holds no operation object; then it shows the drink panel.
 * Neither opening nor closing scares the cat, and closing hides the operation panel. avatar is
 * cached in Start and the cat's AI is fetched on first open.
 */
using UnityEngine;
using UnityEngine.UI;

public class yaoGui : guiziContrl
{
    public Transform item;

    public static yaoGui instance;

    Avatar avatar;

    AI aI;

    public override void Start()
    {
        avatar = (Avatar)GameManager.entityManager.Player;

        base.Start();
        instance = this;
    }

    public override void openDo()
    {
        //引导不让打开
        if (GameManager.GetInstance().isNewPlayerTip)
        {
            return;
        }
        if (aI == null)
        {
            aI = avatar.OBJ.GetComponent<AI>();
        }
        if (aI.curOPName == OPName.洗澡 || aI.curOPName == OPName.拉屎)
        {
            return;
        }
        if (uiManager.instance.curOPOBJ != null)
        {
            return;
        }
        open.gameObject.SetActive(true);
        close.gameObject.SetActive(false);

        uiManager.instance.showDrinkPanel(this);
        init();
    }


    public override void closeDo()
    {
        open.gameObject.SetActive(false);
        close.gameObject.SetActive(true);

        GameManager.GetInstance().heidOPPanel();
    }


    /// <summary>
    /// 初始化显示
    /// </summary>
    public override void init()
    {
        base.init();
    }

}
