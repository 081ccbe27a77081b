/// <summary>
/// 任务基类，由 timerManager 每帧更新，stop 之后移除
/// </summary>
public class Task
{
    // 任务id
    public int id;

    // 是否已停止
    public bool isStop { get; private set; }

    /// <summary>
    /// 停止任务
    /// </summary>
    public void stop()
    {
        isStop = true;
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    public void update()
    {
        if (!isStop)
        {
            onUpdate();
        }
    }

    protected virtual void onUpdate()
    {

    }
}
