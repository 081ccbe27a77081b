/*
 * Furniture spot that takes the player's cat. CatEnterOP parents the cat here, puts it in
 * MainState.OP with this spot's opName, and for 沉睡 or 躺床上 starts a one-second repeating timer that
 * raises sleep. CatLeaveOP undoes the state; if a sleep timer is running, it also cancels it,
 * clears sleeping, saves and hides the sleep effect. addSleep calls CatLeaveOP by itself once
 * sleep reaches catProperity.maxValue.
 */
using UnityEngine;

/// <summary>
/// 家具上放猫的地方（马桶、浴缸、沙发、床），猫被放上来就开始对应的操作
/// </summary>
public class OPSetBase : MonoBehaviour
{
    //猫在这里做的操作
    public OPName opName;
    //睡觉时每秒恢复的睡眠值
    public int sleepAdd = 1;

    /// <summary>
    /// Id of the running sleep timer; 0 means no sleep is in progress, and CatLeaveOP uses that to
    /// skip the sleep cleanup.
    /// </summary>
    int sleepTimerID;

    /// <summary>
    /// 猫被放到这里，开始操作
    /// </summary>
    public void CatEnterOP()
    {
        GameObject cat = GameManager.entityManager.Player.OBJ;
        // Parenting with worldPositionStays false and then zeroing localPosition puts the cat
        // exactly on this spot's origin.
        cat.transform.SetParent(transform, false);
        cat.transform.localPosition = Vector3.zero;

        AI aI = cat.GetComponent<AI>();
        aI.changeMainState(MainState.OP);
        aI.curOPName = opName;
        cat.GetComponent<OPContral>().changeOP(opName);

        // 在床上就睡觉了
        if (opName == OPName.沉睡 || opName == OPName.躺床上)
        {
            ((Avatar)GameManager.entityManager.Player).sleeping = true;
            Map_xinshoucun_Manager.instance.getCurScene().SetActiveSeleEffect(true);
            // The first tick comes after 1 second and then every second. The timer is owned by
            // this transform, so it also ends if the spot is destroyed.
            sleepTimerID = timerManager.GetInstance().addTimer(transform, 1, 1, addSleep);
        }
    }

    /// <summary>
    /// 猫被带走了，结束操作
    /// </summary>
    public void CatLeaveOP()
    {
        GameObject cat = GameManager.entityManager.Player.OBJ;
        cat.GetComponent<OPContral>().changeOP(OPName.无);
        AI aI = cat.GetComponent<AI>();
        aI.curOPName = OPName.无;
        aI.changeMainState(MainState.Idel);

        if (sleepTimerID != 0)
        {
            timerManager.GetInstance().cancelTimer(transform, sleepTimerID);
            sleepTimerID = 0;
            Avatar avatar = (Avatar)GameManager.entityManager.Player;
            avatar.sleeping = false;
            avatar.writeToDB();
            Map_xinshoucun_Manager.instance.getCurScene().SetActiveSeleEffect(false);
        }
    }

    /// <summary>
    /// 睡觉恢复睡眠值，睡饱了就起床
    /// </summary>
    void addSleep(int timerID, object[] args)
    {
        // Ticks from any timer other than the current sleep timer are ignored.
        if (timerID != sleepTimerID)
            return;
        Avatar avatar = (Avatar)GameManager.entityManager.Player;
        avatar.sleep += sleepAdd;
        // With sleepAdd 1 and sleep at 98, the next tick gives 99 and the one after gives 100,
        // which ends the operation and sends the cat back.
        if (avatar.sleep >= catProperity.maxValue)
        {
            CatLeaveOP();
            Map_xinshoucun_Manager.instance.initCatToOrige();
        }
    }
}
