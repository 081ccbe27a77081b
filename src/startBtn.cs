using UnityEngine;

/// <summary>
/// 登录界面《wan字按钮》
/// </summary>
public class startBtn : MonoBehaviour
{
    public loginPanel lg;
    public Transform ExitBtn;
    public Transform ggPanel;
    public Transform oKBtn;

    // Start is called before the first frame update
    void Start()
    {
        // Enabling the loginPanel component is what starts login.
        EventInterface.AddOnEvent(transform, go => { audioManager.GetInstance().PlaySoundEffect("music/btnCommon"); lg.enabled = true; });
        EventInterface.AddOnEvent(ExitBtn, (go)=> { GetInstance<YunbuPay>.Instance().exit(); });
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
