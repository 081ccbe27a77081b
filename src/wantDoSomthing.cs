/*
 * Shows the cat's need bubble and a call marker on a UI canvas, keeps them over the player each
 * frame, and turns a bubble tap into a scene change or panel. showNeed and DirectDisplay set the
 * state and icon, play a matching idle animation and arm a cooldown timer. While timerID is
 * nonzero, further showNeed calls are ignored until endCooldown clears it. DirectDisplay and
 * initNeed cancel that timer so a bubble can show at once. instance lets other scripts reach the
 * component.
 */
using UnityEngine;
using UnityEngine.UI;


public class wantDoSomthing : MonoBehaviour
{

    public static wantDoSomthing instance;


    public Transform root;
    public Transform iconImage;
    public Transform callRoot;

    public Image showOP;

    /// <summary>
    /// The need shown in the bubble; Click switches on it to choose where to go.
    /// </summary>
    public Needs state;
    //偏移量
    public float xOffset;
    public float yOffset;
    public Vector3 offVect;
    public RectTransform recTransform;
    public RectTransform recTransform_call;
    GameObject player;

    Canvas canvas;

    /// <summary>
    /// showEffect returns early while this is false.
    /// </summary>
    private bool canShow = true;
    /// <summary>
    /// Cooldown timer id from timerManager, zero when none is running.
    /// </summary>
    private int timerID;

    //是否在显示内容->气泡
    bool isShow;
    bool isShowCall;

    /// <summary>
    /// The last need whose animation showAnim played, so a repeat call for the same need does not
    /// replay it.
    /// </summary>
    private Needs cur_need = Needs.无;

    // Use this for initialization
    void Start()
    {
        // Expects the bubble to sit two levels below the Canvas in the hierarchy.
        canvas = transform.parent.parent.GetComponent<Canvas>();
        EventInterface.AddOnEvent(root, Click);

        instance = this;
        getPlayer();

        Util.DoBtnLoopAnim(root, 0.15f);
    }


    /// <summary>
    /// 主要是用来做个初始化
    /// </summary>
    public void init()
    {
        // Hides the bubble without cancelling the cooldown timer.
        root.gameObject.SetActive(false);
        isShow = false;
    }

    void Click(Transform tr)
    {
        // Bubble taps are ignored during the new-player tip.
        if (GameManager.GetInstance().isNewPlayerTip)
            return;
        //点击切场景
        switch (state)
        {
            case Needs.饥饿:

                // For hunger openFridge runs right away when already in scene 2,
                // otherwise after the scene change.
                if(GameManager.Cur_scene != 2)
                {
                    Map_xinshoucun_Manager.instance.changeScene(2, 0, openFridge);
                }
                else
                {
                    openFridge();
                }
                
                break;
            // Toilet and bath both lead to scene 1 and sleep leads to scene 4. Play opens the mini
            // game panel when already in scene 3, or switches to scene 3 otherwise.
            case Needs.要拉屎:
            case Needs.洗澡:
                Map_xinshoucun_Manager.instance.changeScene(1);
                break;
            case Needs.睡觉:
                Map_xinshoucun_Manager.instance.changeScene(4);
                break;
            case Needs.玩游戏:
                if(GameManager.Cur_scene == 3)
                {
                    GameManager.GetInstance().showMiNiGamePanel();
                }
                else
                {
                    Map_xinshoucun_Manager.instance.changeScene(3);
                }
                break;
        }
    }

    void openFridge()
    {
        // Goes through bingxiang.instance, so a fridge's Start must have run. Its openDo can still
        // refuse while uiManager holds an operation object.
        bingxiang.instance.openDo();
    }

    void getPlayer()
    {
        if (player == null)
        {
            // Fetched lazily because the player entity may not exist yet; Update retries this
            // every frame until it does.
            player = GameManager.entityManager.Player.OBJ;
        }
    }

    public void showCall()
    {
        isShowCall = true;
        Util.SetActive(callRoot, true);
    }

    public void HeidCall()
    {
        isShowCall = false;
        Util.SetActive(callRoot,false);
    }

    /// <summary>
    /// 显示动画and需求气泡
    /// </summary>
    /// <param name="sub"></param>
    public void showNeed(Needs sub,bool playAni = true)
    {
        // Goes through the cooldown check in showEffect, unlike DirectDisplay.
        showEffect(sub,playAni);
    }

    public void initNeed()
    {
        if (timerID != 0)
        {
            timerManager.GetInstance().cancelTimer(transform,timerID);
            timerID = 0;
        }
    }

    /// <summary>
    /// 立即显示气泡
    /// </summary>
    public void DirectDisplay(Needs sub,bool playAni = true)
    {
        if (timerID != 0)
        {
            timerManager.GetInstance().cancelTimer(transform, timerID);
            timerID = 0;
        }
        // Resetting canShow and isShow and hiding root lets showEffect pass its guard and redraw
        // the bubble from scratch.
        canShow = true;
        isShow = false;
        root.gameObject.SetActive(false);

        showEffect(sub,playAni);
    }

    /// <summary>
    /// 仅播放动画
    /// </summary>
    /// <param name="sub"></param>
    private void showAnim(Needs sub, bool playAni = true)
    {
        // Unlike showEffect, this sets neither isShow nor a cooldown, so Update does not move the
        // bubble.
        state = sub;
        root.gameObject.SetActive(true);

        if (!playAni)
            return;

        if(sub == Needs.睡觉 && cur_need != Needs.睡觉)
        {
            cur_need = Needs.睡觉;
            player.GetComponent<AnimationCtrl>().showAnim("idle_kun");
            showOP.sprite = iconImage.Find(sub.ToString()).GetComponent<Image>().sprite;
        }
        else if(sub == Needs.要拉屎 && cur_need != Needs.要拉屎)
        {
            cur_need = Needs.要拉屎;
            player.GetComponent<AnimationCtrl>().showAnim("idle_lashi");
            showOP.sprite = iconImage.Find(sub.ToString()).GetComponent<Image>().sprite;

        }
        else if(sub == Needs.饥饿 && cur_need != Needs.饥饿)
        {
            cur_need = Needs.饥饿;
            player.GetComponent<AnimationCtrl>().showAnim("idle_er");
            showOP.sprite = iconImage.Find(sub.ToString()).GetComponent<Image>().sprite;
        }
    }

    private void showEffect(Needs sub,bool playAni = true)
    {
        // Needs.无 only hides the bubble and leaves the timer and isShow as they were.
        if(sub == Needs.无)
        {
            root.gameObject.SetActive(false);
            return;
        }
        
        if(timerID != 0 || !canShow)
        {
            return;
        }



        state = sub;
        root.gameObject.SetActive(true);
        isShow = true;

        // The icon comes from a child of iconImage named after the need's enum name, so each shown
        // need needs such a child.
        showOP.sprite = iconImage.Find(sub.ToString()).GetComponent<Image>().sprite;

        if (!playAni)
            return;

        // 如果猫咪动画是   待机困  不要在播放   待机-想拉粑粑动画了  
        string curAniName = player.GetComponent<AnimationCtrl>().getCurPlayName();
        // Each case plays its idle animation unless the current one already matches, then starts a
        // cooldown: 8 s for sleep and 3 s for toilet, hunger and play. Other needs get no timer.
        switch (sub)
        {
            case Needs.睡觉:
                if(curAniName != "待机困")
                {
                    player.GetComponent<AnimationCtrl>().showAnim("idle_kun");
                }
                timerID = timerManager.GetInstance().addTimer(transform, 8, endCooldown);
                break;
            case Needs.要拉屎:
                if(curAniName != "待机-想拉粑粑")
                {
                    player.GetComponent<AnimationCtrl>().showAnim("idle_lashi");
                }
                timerID = timerManager.GetInstance().addTimer(transform, 3, endCooldown);
                break;
            case Needs.饥饿:
                if(curAniName != "待机饿")
                {
                    player.GetComponent<AnimationCtrl>().showAnim("idle_er");
                }
                
                timerID = timerManager.GetInstance().addTimer(transform, 3, endCooldown);
                break;
            case Needs.玩游戏:
                if (curAniName != "无聊")
                {
                    player.GetComponent<AnimationCtrl>().showAnim("idle_wuliao");
                }
                timerID = timerManager.GetInstance().addTimer(transform, 3, endCooldown);
                break;


        }
    }

    /// <summary>
    /// Clears timerID so the next showNeed can pass, and stops Update from following the player;
    /// the bubble itself stays active.
    /// </summary>
    private void endCooldown(int _timerID, object[] args)
    {
        timerID = 0;
        isShow = false;
    }

    // Update is called once per frame
    void Update()
    {
        getPlayer();
        if (player == null)
        {
            return;
        }
        if (isShow)
        {
            Vector2 localPos;
            // Takes a point 0.9 right of and 1.7 above the player, converts it to screen space,
            // and then to canvas-local coordinates through the canvas camera.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Camera.main.WorldToScreenPoint(player.transform.position+new Vector3(0.9f, 1.7f)), canvas.worldCamera, out localPos);
            recTransform.anchoredPosition = localPos;

        }

        if (isShowCall)
        {
            Vector2 localPos;
            // The call marker uses the same offset, so it lands on the same spot as the bubble.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Camera.main.WorldToScreenPoint(player.transform.position + new Vector3(0.9f, 1.7f)), canvas.worldCamera, out localPos);
            recTransform_call.anchoredPosition = localPos;

        }
    }

}
