/*
 * Runs the cat's current operation: changeOP stores an OPName and doChange turns it into an
 * animation or a timed routine. A toilet visit picks one of three animations at random and arms a
 * timer whose callback, DoShitOver, ends the operation, restores the idle state and resets the
 * need bubble. stopShit cancels that timer early. timeID is shared by these paths and is zero when
 * no toilet timer is pending. initOp resets a pending toilet visit and tells a parent OPSetBase
 * that the cat left it.
 */
using UnityEngine;

public class OPContral : MonoBehaviour {

    AI aI;

    

    /// <summary>
    /// 命令的名字
    /// </summary>
    public OPName cur_opName;

    catProperity catProperity;

    int timeID;

    public System.Action LashiCB;
    public System.Action inYUGang;
    public System.Action OutYUGang;

    // Use this for initialization
    void Start () {
        init();
    }

    void init()
    {
        aI = GetComponent<AI>();
        catProperity = GetComponent<catProperity>();
    }

    /// <summary>
    /// OutYUGang fires whenever the previous operation was bath, before cur_opName is overwritten,
    /// so this check must stay first. Switching from bath to bath fires OutYUGang and then
    /// inYUGang.
    /// </summary>
    public void changeOP(OPName oP)
    {
        if(cur_opName == OPName.洗澡)
        {
            OutYUGang?.Invoke();
        }
        print("改变了---"+ oP);
        cur_opName = oP;
        doChange();
    }

    /// <summary>
    /// Re-runs doChange for the unchanged cur_opName, so a toilet visit picks a new random
    /// animation and arms a new timer.
    /// </summary>
    internal void reStartAnim()
    {
        doChange();
    }

    public void stopShit()
    {
        // A timeID of zero means no toilet timer is pending, so the reset only runs while one is.
        if (timeID != 0)
        {
            timerManager.GetInstance().cancelTimer(transform, timeID);
            aI.curOPName = OPName.无;
            cur_opName = OPName.无;
            aI.changeMainState(MainState.Idel);
            timeID = 0;
        }

    }

    void doChange()
    {
        switch (cur_opName)
        {
            case OPName.拉屎:
                if (aI.isCurNeed(Needs.要拉屎))
                {
                    // 如果是进入拉屎状态了  而且拉屎状态还是显示状态的话  要关闭掉
                    aI.closeAllNeedsShow();
                }
                doShit();
                break;

            case OPName.洗澡:
                doXiZao();
                break;
            case OPName.沉睡:
                break;
            case OPName.躺床上:
                break;
            case OPName.客厅沙发:
                doKTSF();
                break;
            case OPName.卧室沙发:
                doWSSF();
                break;
            case OPName.无:
                // aI is null-checked here because changeOP can run before Start has called init.
                if(aI != null && aI.isCurNeed(Needs.饥饿))
                {
                    aI.closeAllNeedsShow();
                }
                break;

        }
    }

    private void doWSSF()
    {
        GetComponent<AnimationCtrl>().showAnim("kanshu");
    }

    private void doKTSF()
    {
        print(33333);
        GetComponent<AnimationCtrl>().showAnim("tiaoyue");
    }

    void doXiZao()
    {
        inYUGang?.Invoke();
        
            GetComponent<AnimationCtrl>().showAnim("xizaoidle");
        
    }


    void doShit()
    {
        // 通知配置表，猫咪拉屎了
        EventConfig.fireOut(MEvent.上马桶);


        // Integer Random.Range excludes its upper bound, so pose is 0 or 1. With 1 the cat squats
        // using lashi (12.1 s) or lashi2 (8.2 s). With 0 it moves under root2 and plays saniao
        // (9.2 s).
        int pose = Random.Range(0, 2);

        if (pose == 1)
        {
            //蹲拉
            int squatAnim = Random.Range(0, 2);

            if (squatAnim == 0)
            {
                timeID = timerManager.GetInstance().addTimer(transform, 12.1f, DoShitOver);
                //拉屎动画
                GetComponent<AnimationCtrl>().showAnim("lashi");
            }
            else
            {
                timeID = timerManager.GetInstance().addTimer(transform, 8.2f, DoShitOver);
                GetComponent<AnimationCtrl>().showAnim("lashi2");
            }
        }
        else
        {
            // Reparents to root2, found under the current parent's parent, keeping local values,
            // and then zeroes the local position.
            transform.SetParent(transform.parent.parent.Find("root2"), false);
            transform.localPosition = new Vector3(0, 0, 0);
            timeID = timerManager.GetInstance().addTimer(transform, 9.2f, DoShitOver);
            GetComponent<AnimationCtrl>().showAnim("saniao");
        }

        
            

    }

    /// <summary>
    /// Stale timers are ignored: if timeID was replaced or cleared, or the cat is no longer in OP
    /// state on the toilet, nothing is reset.
    /// </summary>
    void DoShitOver(int timerID, object[] args)
    {
        if (timeID != timerID)
            return;

        if (aI.mainState != MainState.OP || cur_opName != OPName.拉屎)
            return;
        
        aI.curOPName = OPName.无;
        catProperity.DoShitOver();

        if(openMaTong.instance != null)
        {
            openMaTong.instance.showChouQi();
        }
        Map_xinshoucun_Manager.instance.initCatToOrige();

        cur_opName = OPName.无;

        timeID = 0;
        // LashiCB runs after cur_opName and timeID are cleared, so its handlers see no pending
        // toilet operation.
        LashiCB?.Invoke();

        aI.changeMainState(MainState.Idel);

        // Cancels the bubble's cooldown timer so a new need can be shown right away.
        wantDoSomthing.instance.initNeed();
    }


    // Update is called once per frame
    void Update () {
	
	}

    /// <summary>
    /// Calls init lazily because this can run before Start has fetched AI.
    /// </summary>
    internal void initOp()
    {
        if(aI == null)
        {
            init();
        }

        if (aI.curOPName == OPName.拉屎)
        {
            //如果在拉屎中要重置一下
            stopShit();
        }


        // The parent OPSetBase only gets CatLeaveOP while the cat is in OP state.
        if (transform.parent?.GetComponent<OPSetBase>() != null)
        {
            if (GetComponent<AI>().mainState == MainState.OP)
            {
                transform.parent?.GetComponent<OPSetBase>().CatLeaveOP();
            }
            
        }
    }
}
