using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Prize wheel: the first Click picks the result and spins at full speed, and a timed second Click
/// starts the slowdown.
/// </summary>
public class XinYunDaZhuanPan : MonoBehaviour
{
    private enum State
    {
        /// <summary>
        /// 空闲等待
        /// </summary>
        WaitForRoll,
        /// <summary>
        /// 高速旋转
        /// </summary>
        Rolling,
        /// <summary>
        /// 缓慢减速
        /// </summary>
        EndRolling
    }
    // Use this for initialization
    void Start ()
	{
	    RollingCallbackAction +=
	        (string n) =>
	        {
	            print(n);
	        };


	    
	    // A server "ZpWorking" event calls Click by name, so the method name must stay as it is.
	    KBEngine.Event.registerOut("ZpWorking",this,"Click");
	    
    }

    void OnDestroy()
    {
	    KBEngine.Event.deregisterOut(this);

    }
    public GameObject turntable;

    public Probability[] probabilities;

    public int EndRollRound = 0;

    public float rollSpeed = 10.0f;
  public event Action<string> RollingCallbackAction;


    private Probability result;

    public void Click()
    {
        switch (CurrentState)
        {
            case State.WaitForRoll:
	            TDGManager.GetInstance().AddEvent("转盘运行一次");
                //获取总权值之和
                var total = probabilities.Select(n => n.percentage).Sum();
                int temppercentage = 0;
                //创建一个百分比表 (a prize of 0 % has no range, and would repeat the key before it)
                var dic = probabilities.Where(n => n.percentage > 0).ToDictionary(n =>
                {
                    temppercentage += n.percentage;
                    return temppercentage;
                }, n => n);
                System.Random rd = new System.Random();
                // Next(total) throws if the weights add up to a negative total; a zero total
                // leaves no matching key.
                int value = rd.Next(total);
                //查询百分比表，找到
                result = dic.First(n => value < n.Key).Value;
                CurrentState = State.Rolling;
                //过段时间停下来
                var time = UnityEngine.Random.Range(2, 5);
                timerManager.GetInstance().addTimer(transform, time, (timerID, args) =>
                {
                    Click();
                }, new object[0]);
                break;
            case State.Rolling:
                //计算最终值的方向
                var currentZ = turntable.transform.rotation.eulerAngles.z;
                while (currentZ < 0)
                {
                    currentZ += 360;
                }
                // From v²=2ad: a deceleration chosen between the two bounds stops the wheel inside
                // the segment's angle range after EndRollRound extra turns. The frames turn v/2 more
                // than v²/2a (the first frame turns the full v), so that half step is taken off.
                var distanceStart = EndRollRound * 360 + result.startDegree - currentZ - rollSpeed / 2;
                var distanceEnd = EndRollRound * 360 + result.endDegree - currentZ - rollSpeed / 2;
                // A segment start already passed in the last turn is reached in the next one.
                while (distanceStart <= 0)
                {
                    distanceStart += 360;
                    distanceEnd += 360;
                }
                var StartAccelerate = (rollSpeed * rollSpeed) / 2 / distanceStart;
                var EndAccelerate = (rollSpeed * rollSpeed) / 2 / distanceEnd;
                rd = new System.Random();
                currentAccelerate = Convert.ToSingle(rd.NextDouble() * (StartAccelerate - EndAccelerate) + EndAccelerate);
                currentspeed = rollSpeed;
                CurrentState = State.EndRolling;
                break;
            case State.EndRolling:

                break;
        }
    }

    private float currentspeed;

    private float currentAccelerate;

    private State CurrentState = State.WaitForRoll;
    // Update is called once per frame
    void Update ()
	{
	    switch (CurrentState)
	    {
            case State.WaitForRoll:
                break;
            case State.Rolling:
                turntable.transform.Rotate(new Vector3(0, 0, rollSpeed));
                break;
            case State.EndRolling:

                turntable.transform.Rotate(new Vector3(0, 0, currentspeed));

                // Speed and deceleration are per frame, so the stopping angle does not depend on
                // frame rate.
                currentspeed = currentspeed - currentAccelerate;
                if (currentspeed <= 0)
                {
                    RollingCallbackAction?.Invoke(result.rewardName);
                    CurrentState = State.WaitForRoll;
                    
                    KBEngine.Event.fireOut("ZpWorkEnd",new object[]{result.rewardName});
                }
                break;
        }

    }

    [Serializable]
    public class Probability
    {
        /// <summary>
        /// 获得的物品名称
        /// </summary>
        public string rewardName;
        /// <summary>
        /// 角度区间起点
        /// </summary>
        public float startDegree;
        /// <summary>
        /// 角度区间终点
        /// </summary>
        public float endDegree;
        /// <summary>
        /// 百分比
        /// </summary>
        public int percentage;
    }
}
