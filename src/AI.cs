/*
 * Drives the cat each frame. Update rebuilds allNeeds from the player Avatar's five stats, shows
 * the first need in the wantDoSomthing bubble while the cat is idle, then runs the drag handling.
 * A press armed in OnMouseDown becomes a lift in updateUp as soon as the pointer moves; lifting
 * leaves any furniture operation, records the ground position and makes the cat follow the
 * pointer. On release, putDown hands the cat to the furniture its trigger last entered, tracked by
 * OnTriggerEnter and OnTriggerExit, or drops it on the floor. changeMainState sets the state and
 * its animation together, and scareCat sends the cat to the far side of the room.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 猫咪的AI：根据属性算出需求并显示，管理猫的状态，被提起放到家具上，被吓跑
/// </summary>
public class AI : MonoBehaviour
{
    //属性低于这个值就有需求
    const int needValue = 40;

    //当前所有的需求，第一个是最要紧的
    public List<Needs> allNeeds = new List<Needs>();
    /// <summary>
    /// Start passes this initial value through changeMainState so that its animation plays.
    /// </summary>
    public MainState mainState = MainState.Idel;
    public SubState subState = SubState.无;
    public OPName curOPName = OPName.无;

    OPContral oPContral;

    //是否在猫身上按下了
    bool isPress;
    /// <summary>
    /// Where the press began; a lift starts only once the pointer leaves this exact spot.
    /// </summary>
    Vector3 pressPos;
    //被提起前站在地上的位置
    Vector3 groundPos;
    //被提起时猫下面的家具
    OPSetBase overOP;

    void Start()
    {
        oPContral = GetComponent<OPContral>();
        changeMainState(mainState);
    }

    void Update()
    {
        // Rebuilt from scratch every frame, so a need disappears as soon as its stat reaches 40.
        checkNeeds();

        // 猫空闲的时候才显示需求
        if (mainState == MainState.Idel && wantDoSomthing.instance != null)
        {
            // With no needs, the bubble is given Needs.无.
            wantDoSomthing.instance.showNeed(allNeeds.Count > 0 ? allNeeds[0] : Needs.无);
        }

        updateUp();
    }

    /// <summary>
    /// 根据属性计算需求
    /// </summary>
    void checkNeeds()
    {
        // The cast assumes the player entity is an Avatar; any other entity type throws here.
        Avatar avatar = (Avatar)GameManager.entityManager.Player;
        allNeeds.Clear();
        // The order of these checks, not how low a stat is, decides which need comes first. Eat 30
        // and happy 5 give [饥饿, 玩游戏], so hunger leads.
        if (avatar.eat < needValue)
            allNeeds.Add(Needs.饥饿);
        if (avatar.shit < needValue)
            allNeeds.Add(Needs.要拉屎);
        if (avatar.healthy < needValue)
            allNeeds.Add(Needs.洗澡);
        if (avatar.sleep < needValue)
            allNeeds.Add(Needs.睡觉);
        if (avatar.happy < needValue)
            allNeeds.Add(Needs.玩游戏);
    }

    /// <summary>
    /// 改变主状态并播放对应动画
    /// </summary>
    public void changeMainState(MainState state)
    {
        // The state is stored before the animation is chosen; OP starts no animation here.
        mainState = state;
        switch (state)
        {
            case MainState.Idel:
                GetComponent<AnimationCtrl>().showAnim("idle");
                break;
            case MainState.Run:
                GetComponent<AnimationCtrl>().showAnim("run");
                break;
            case MainState.UP:
                // 被提起了不再走路
                GetComponent<move>().init();
                GetComponent<AnimationCtrl>().showAnim("tiqi");
                break;
            case MainState.OP:
                // 忙着的时候不再走路，动画由操作自己播放
                GetComponent<move>().init();
                break;
        }
    }

    /// <summary>
    /// 当前最要紧的需求是不是这个
    /// </summary>
    public bool isCurNeed(Needs need)
    {
        // False when there are no needs.
        return allNeeds.Count > 0 && allNeeds[0] == need;
    }

    /// <summary>
    /// 关闭需求气泡
    /// </summary>
    public void closeAllNeedsShow()
    {
        if (wantDoSomthing.instance != null)
        {
            wantDoSomthing.instance.init();
        }
    }

    /// <summary>
    /// 吓到猫了：放下正在做的事跑到房间另一边
    /// </summary>
    public void scareCat()
    {
        // A cat that is being held cannot be scared.
        if (mainState == MainState.UP)
            return;
        // Any furniture operation is left even when the cat is not allowed to move.
        leaveOP();
        if (GameManager.GetInstance().canMoveCat)
        {
            // The cat goes to the opposite wall: from x 1.2 it runs to -2.6, and from exactly 0 it
            // runs to 2.6.
            float x = transform.position.x > 0 ? -2.6f : 2.6f;
            GetComponent<move>().moveToPosition(new Vector3(x, 0, 0));
        }
    }

    /// <summary>
    /// 离开正在操作的家具，回到房间里
    /// </summary>
    void leaveOP()
    {
        // With no operation in progress there is nothing to leave.
        if (oPContral.cur_opName == OPName.无)
            return;
        oPContral.initOp();
        Map_xinshoucun_Manager.instance.initCatToOrige();
    }

    private void OnMouseDown()
    {
        // Presses while a UI panel is open are ignored, so the cat cannot be lifted through it.
        if (GameManager.isUIShow)
            return;
        isPress = true;
        pressPos = Input.mousePosition;
    }

    /// <summary>
    /// 按住猫拖动就把猫提起来，松开时放到下面的家具上或地上
    /// </summary>
    void updateUp()
    {
        if (!isPress)
            return;
        // On button release, a press that never moved just ends, and a lift ends in putDown.
        if (!Input.GetMouseButton(0))
        {
            isPress = false;
            if (mainState == MainState.UP)
            {
                putDown();
            }
            return;
        }
        if (mainState != MainState.UP)
        {
            // The comparison is exact, so moving the pointer by any amount starts the lift.
            if (Input.mousePosition == pressPos)
                return;
            leaveOP();
            // Saved before lifting. Its z keeps the cat's depth during the drag, and its y is the
            // floor height on drop.
            groundPos = transform.position;
            changeMainState(MainState.UP);
        }
        Vector3 pos = Util.GetScreenPoint(transform);
        // Only x and y follow the pointer.
        transform.position = new Vector3(pos.x, pos.y, groundPos.z);
    }

    void putDown()
    {
        if (overOP != null)
        {
            // The furniture takes over the cat; the state is not reset here.
            overOP.CatEnterOP();
            return;
        }
        float x = transform.position.x;
        // Clamped to the floor range [-2.6, 2.6], so a drop at 3.1 lands at 2.6.
        if (x < -2.6f)
        {
            x = -2.6f;
        }
        else if (x > 2.6f)
        {
            x = 2.6f;
        }
        transform.position = new Vector3(x, groundPos.y, groundPos.z);
        changeMainState(MainState.Idel);
    }

    private void OnTriggerEnter(Collider other)
    {
        OPSetBase op = other.GetComponent<OPSetBase>();
        if (op != null)
        {
            // The most recently entered furniture wins.
            overOP = op;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Cleared only when leaving the furniture currently remembered, so leaving an older
        // overlap keeps the newer one.
        if (other.GetComponent<OPSetBase>() == overOP)
        {
            overOP = null;
        }
    }
}
