/*
 * Runs the feeding table panel. Start switches the cat's AI to main state OP with sub state 吃饭,
 * slides the table in through opBase.init, and fills three slots from the inventory entries
 * matching this panel's itemType. With four or more entries, the left and right buttons page
 * through them three at a time, wrapping around; with fewer, the unused slots are reset. OnDestroy
 * returns the AI to Idel. showEatAnim flies an icon up and plays "eat". The free button plays a
 * rewarded video whose callback hands out item 10001.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 吃饭UI类
/// </summary>
public class eatPanel : opBase
{
    #region 成员
    public static eatPanel instance;
    //餐桌中的元素
    public Transform[] itemTrans;
    //左侧按钮
    public Transform leftBtn;
    //右侧按钮
    public Transform rightBtn;
    //碰撞体
    public Transform colliderTr;
    //动画图片
    public Transform animIcon;
    //前往商店
    public Transform goStore;
    //猫的实体对象
    Avatar avatar;
    //显示页
    int showPage = 0;
    //当前显示的物品， 用于前后翻页
    int cur_index;
    //操作类型
    public E_itemType itemType;
    //动作控制类
    AnimationCtrl animationCtrl;
    //AI组件
    AI aI;

    /// <summary>
    /// 限制用户不可以点击吃 哈哈
    /// </summary>
    bool canEat = true;
    //页数
    int maxShowPage = 1;

    //免费获取按钮
    public GameObject mianfeiBtn;
    #endregion

    #region 基础方法

    /// <summary>
    /// 开始函数
    /// </summary>
    public override void Start()
    {
        instance = this;
        // Every later step reads avatar.OBJ, so the player entity must already exist when Start
        // runs.
        avatar = (Avatar)GameManager.entityManager.Player;
        aI = avatar.OBJ.GetComponent<AI>();
        // Switches the cat's AI to the OP main state with sub state 吃饭; OnDestroy sets these back
        // to Idel and 无.
        aI.changeMainState(MainState.OP);
        aI.subState = SubState.吃饭;
        animationCtrl = avatar.OBJ.GetComponent<AnimationCtrl>();
        base.Start();

        //调用餐桌初始化方法
        init();
        //将自己挂为当前打开类
        GameManager.cur_opBase = this;
        //监听自己被点击
        EventInterface.AddOnEvent(transform, Click);
        //监听餐桌被点击
        EventInterface.AddOnEvent(table, Click);
        // 绑定左侧点击事件
        EventInterface.AddOnEvent(leftBtn, leftClick);
        // 绑定右侧点击事件
        EventInterface.AddOnEvent(rightBtn, rightClick);
        // 绑定前往商店点击事件
        EventInterface.AddOnEvent(goStore, goStoreClick);

        //当猫想拉屎时，显示拉屎图标
        timerManager.GetInstance().addTimer(0.1f, (int timerID, object userData) => {
            // Looks only at the first entry of the needs list, 0.1 s after Start; the Count test
            // prevents an index error when the list is empty.
            if (aI.allNeeds.Count > 0 && aI.allNeeds[0] == Needs.要拉屎)
            {
                wantDoSomthing.instance.DirectDisplay(Needs.要拉屎, true);
            }
        });

        // The free button is shown every time the panel opens.
        mianfeiBtn.SetActive(true);
    }
    
    public override void OnDestroy()
    {
        base.OnDestroy();
        // Undoes the states set in Start, so the cat leaves OP when the panel is destroyed.
        avatar.OBJ.GetComponent<AI>().changeMainState(MainState.Idel);
        avatar.OBJ.GetComponent<AI>().subState = SubState.无;
    }

    /// <summary>
    /// 餐桌点击方法， 点击贵子
    /// </summary>
    /// <param name="go"></param>
    private void Click(Transform go)
    {
        // The table click registered in Start also reaches this method but fails the first test.
        // So only a click on the panel itself, and only while GameManager.canMoveTable is true,
        // calls heidOpenGuizi.
        if (go == transform && GameManager.GetInstance().canMoveTable)
        {
            uiManager.instance.heidOpenGuizi();
        }
    }
    #endregion



    /// <summary>
    /// 去商店
    /// </summary>
    public void showStore()
    {
        // Maps the item type to a store tab; any type other than 食物 or 药水 opens nothing.
        if(itemType == E_itemType.食物)
        {
            GameManager.GetInstance().showStore(storeShowEnum.eat);
        }
        else if (itemType == E_itemType.药水)
        {
            GameManager.GetInstance().showStore(storeShowEnum.drink);
        }
    }
    /// <summary>
    /// 前往商店点击方法
    /// </summary>
    /// <param name="go"></param>
    private void goStoreClick(Transform go)
    {
        // Uses the same mapping as showStore, with a button sound played first.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (itemType == E_itemType.食物)
        {
            GameManager.GetInstance().showStore(storeShowEnum.eat);
        }
        else if (itemType == E_itemType.药水)
        {
            GameManager.GetInstance().showStore(storeShowEnum.drink);
        }
    }

    /// <summary>
    /// 右侧按钮点击方法
    /// </summary>
    /// <param name="tr"></param>
    private void rightClick(Transform tr)
    {
        // Pages forward by three items; leftClick passes -1 to page back by three.
        Util.DoBtnAnim(tr, 0.15f);
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        showMoreItems(1);
    }

    /// <summary>
    /// 左侧按钮点击方法
    /// </summary>
    /// <param name="tr"></param>
    private void leftClick(Transform tr)
    {
        Util.DoBtnAnim(tr, 0.15f);
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        showMoreItems(-1);
    }

    /// <summary>
    /// 餐桌初始化方法
    /// </summary>
    public override void initTable()
    {
        // opBase.init calls this after starting the table tween, to fill the three slots
        // itemTrans[0] to itemTrans[2].
        uiManager.instance.curOPGuizi.init();
        // Queries localInventory with the key pair "itemType" and this panel's type name, and
        // copies the result into an array.
        itemData[] operationsItems = avatar.localInventory["itemType", itemType.ToString()].ToArray();
        // With no items, slot 0 gets initItem and slot 1 gets heidShpoBtn. The early return leaves
        // goStore and the paging buttons as they were.
        if(operationsItems.Length == 0)
        {
            itemTrans[0].GetComponent<eatItem>().initItem();
            itemTrans[1].GetComponent<eatItem>().heidShpoBtn();
            return;
        }
        else if(operationsItems.Length == 2)
        {
            // With two items only slot 2 is left over, and with one item slots 1 and 2 are; these
            // calls run before the fill below.
            itemTrans[2].GetComponent<eatItem>().heidShpoBtn();
        }
        else if(operationsItems.Length == 1)
        {
            itemTrans[2].GetComponent<eatItem>().heidShpoBtn();
            itemTrans[1].GetComponent<eatItem>().heidShpoBtn();
        }
        // Having any item at all hides the go-to-store button.
        goStore.gameObject.SetActive(false);
        // Up to three items fit without paging: slots 0 to n-1 get items and the rest are reset.
        // For example, with 2 items, slots 0 and 1 are set and slot 2 gets initItem.
        if (operationsItems.Length < 4)
        {
            leftBtn.gameObject.SetActive(false);
            rightBtn.gameObject.SetActive(false);
             int index = 0;
            for (int i = 0; i < operationsItems.Length; i++)
            {
                itemTrans[i].GetComponent<eatItem>().setItem(operationsItems[i]);
                index += 1;
            }
            for(int i = index; i < 3; i++)
            {
                itemTrans[i].GetComponent<eatItem>().initItem();
            }
        }
        else
        {
            leftBtn.gameObject.SetActive(true);
            rightBtn.gameObject.SetActive(true);
            maxShowPage = 0;
            // A dir of 0 shows the page at the current cur_index without moving it.
            showMoreItems();
        }
    }

    /// <summary>
    /// 显示动画
    /// </summary>
    /// <param name="go"></param>
    /// <param name="image"></param>
    internal void showEatAnim(Transform go,Sprite image)
    {
        // The copy is parented to colliderTr at the source item's world position, and the source
        // is hidden so the item seems to leave the table.
        Transform tr = Instantiate(animIcon, go.position, go.rotation, colliderTr) as Transform;
        tr.GetComponent<Image>().sprite = image;
        tr.gameObject.SetActive(true);
        go.gameObject.SetActive(false);
        // Moves the copy to local (0,35,0) over 0.3 s. OnKill runs when the tween is killed,
        // whether on completion or otherwise, so the copy is destroyed in either case.
        tr.DOLocalMove(new Vector3(0,35,0), 0.3f).OnKill( () =>
        {
            Destroy(tr.gameObject);
        });
        animationCtrl.showAnim("eat");
    }

    /// <summary>
    /// Adds `add` to cur_index and wraps it by subtracting length once; for example, length 5,
    /// cur_index 4 and add 2 gives 1.
    /// </summary>
    int getIndex(int length,int add)
    {
        if (cur_index + add >= length)
        {
            return cur_index + add - length;
        }
        else
        {
            return cur_index + add;
        }
    }

    void showMoreItems(int dir = 0)
    {
        itemData[] operationsItems = avatar.localInventory["itemType", itemType.ToString()].ToArray();
        // Moves three items per page and wraps with a single add or subtract. For example, with 5
        // items, cur_index 0 and dir -1 gives -3, then 2, so the slots show items 2, 3 and 4;
        // paging forward from 0 shows 3, 4 and 0.
        cur_index = cur_index + dir * 3;
        print(operationsItems.Length);
        print(cur_index);
        if (cur_index < 0)
        {
            cur_index = operationsItems.Length + cur_index;
        }
        else if(cur_index >= operationsItems.Length)
        {
            cur_index = cur_index - operationsItems.Length;
        }
        print(cur_index);
        for (int i = 0; i < 3; i++)
        {
            itemTrans[i].GetComponent<eatItem>().setItem(operationsItems[getIndex(operationsItems.Length, i)]);
        }
    }

    /// <summary>
    /// 点击免费按钮观看广告
    /// </summary>
    public void MianFeiADBtn()
    {
        // Records the 餐桌广告 event with TDGManager on every press, whether or not a video is ready.
        TDGManager.GetInstance().AddEvent("餐桌广告");

        Util.DoBtnAnim(mianfeiBtn.transform, 0.15f);
        // When no rewarded video is ready, nothing else happens. Otherwise the callback calls
        // GetItenByID(10001, 1) and then writeToDB.
        if (GetInstance<ADManager>.Instance().RewardedVideoReady())
        {
            GetInstance<ADManager>.Instance().PlayRewardedVideo(()=>{
                avatar.GetItenByID(10001, 1);
                avatar.writeToDB();
            });
        }
    }
}
