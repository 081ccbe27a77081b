using UnityEngine;

/// <summary>
/// 转盘界面：转盘平分成几格，每格一个奖品和权重；点开始让转盘转起来（ZpWorking 事件），点关闭关掉
/// </summary>
public class zhuanpanPanel : MonoBehaviour
{
    public XinYunDaZhuanPan zhuanpan;
    public string[] rewardNames;//各格奖品，从0度开始
    public int[] percentages;//各格权重
    public Transform startBtn;
    public Transform closeBtn;

    void Start()
    {
        //每格的角度区间
        float w = 360f / rewardNames.Length;
        zhuanpan.probabilities = new XinYunDaZhuanPan.Probability[rewardNames.Length];
        for (int i = 0; i < rewardNames.Length; i++)
        {
            XinYunDaZhuanPan.Probability p = new XinYunDaZhuanPan.Probability();
            p.rewardName = rewardNames[i];
            p.startDegree = i * w;
            p.endDegree = (i + 1) * w;
            p.percentage = percentages[i];
            zhuanpan.probabilities[i] = p;
        }
        EventInterface.AddOnEvent(startBtn, StartClick);
        EventInterface.AddOnEvent(closeBtn, Close);
    }

    void StartClick(Transform tr)
    {
        audioManager.GetInstance().PlayButtonClick();
        KBEngine.Event.fireOut("ZpWorking");
    }

    void Close(Transform tr)
    {
        audioManager.GetInstance().PlayButtonClick();
        Destroy(gameObject);
    }
}
